/*
 * Copies the world position and grid size of tagged scene objects into plain data records so other
 * code can read them without touching components. Each list class finds its objects once in its
 * constructor and keeps index-aligned lists of Transform, GridSize and, for switches, SmokeSwitch,
 * with one record per index. Records stay zeroed until UpdateData copies current values in.
 * SmokeSwitchDataList also copies the hit flag in, and OnDispatchEnd writes it back out, so the
 * expected order is UpdateData, then edits to m_Data, then OnDispatchEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BlockData
{
	public Vector3 m_Pos = Vector3.zero;
	public Vector3 m_Size = Vector3.zero;

}

public class SmokeSwitchData
{
	public bool m_IsHitSmoke;
	public Vector3 m_Pos = Vector3.zero;
	public Vector3 m_Size = Vector3.zero;

}

public class BlockDataList
{
	public List<BlockData> m_Data;

	private List<Transform> m_Transform;
	private List<GridSize> m_GridSize;

	public BlockDataList()
	{
		InitComponentList();

		// One empty record per found object, at the same index as its Transform and GridSize, so
		// UpdateData can pair them by index.
		m_Data = m_Transform.Select(p => new BlockData()).ToList();
	}

	private void InitComponentList()
	{
		List<GameObject> gos = GameObject.FindGameObjectsWithTag("Block").ToList();
		foreach (var go in gos) {
			if (go.GetComponent<BlockGridGroup>() != null) {
				// Overwrites the object's GridSize with the component-wise product of m_BlockSuu
				// and m_UnitSize, e.g. (3,1,2) scaled by (0.5,0.5,0.5) gives (1.5,0.5,1); this
				// happens only here, at construction.
				go.GetComponent<GridSize>().m_Size = Vector3.Scale(go.GetComponent<BlockGridGroup>().m_BlockSuu, go.GetComponent<BlockGridGroup>().m_UnitSize);
			}
		}

		// Only MoveBlock objects carrying IsRoot are added, and they follow all Block objects in
		// index order.
		gos.AddRange(GameObject.FindGameObjectsWithTag("MoveBlock").Where(p => p.GetComponent<IsRoot>() != null));

		m_Transform = gos.Select(p => p.transform).ToList();
		m_GridSize = gos.Select(p => p.GetComponent<GridSize>()).ToList();
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void UpdateData()
	{
		// The loop runs over m_Transform.Count, which equals m_Data.Count because both lists come
		// from the same object list.
		for (int i = 0; i < m_Transform.Count; i++) {
			ToData(m_Data[i], m_Transform[i], m_GridSize[i]);
		}
	}

	private void ToData(BlockData block, Transform arg_transform, GridSize gridSize)
	{
		block.m_Pos = arg_transform.position;
		block.m_Size = gridSize.m_Size;
	}
}


public class SmokeSwitchDataList
{
	public List<SmokeSwitchData> m_Data;

	private List<Transform> m_Transform;
	private List<GridSize> m_GridSize;
	private List<SmokeSwitch> m_SmokeSwitch;

	public SmokeSwitchDataList()
	{
		InitComponentList();

		m_Data = m_Transform.Select(p => new SmokeSwitchData()).ToList();
	}

	private void InitComponentList()
	{
		List<GameObject> gos = GameObject.FindGameObjectsWithTag("SmokeSwitch").ToList();
		m_Transform = gos.Select(p => p.transform).ToList();
		m_GridSize = gos.Select(p => p.GetComponent<GridSize>()).ToList();
		m_SmokeSwitch = gos.Select(p => p.GetComponent<SmokeSwitch>()).ToList();
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void UpdateData()
	{
		for (int i = 0; i < m_Transform.Count; i++) {
			ToData(m_Data[i], m_Transform[i], m_GridSize[i], m_SmokeSwitch[i]);
		}
	}

	private void ToData(SmokeSwitchData data, Transform arg_transform, GridSize gridSize, SmokeSwitch smokeSwitch)
	{
		data.m_Pos = arg_transform.position;
		data.m_Size = gridSize.m_Size;

		data.m_IsHitSmoke = smokeSwitch.m_IsHitSmoke;
	}

	public void OnDispatchEnd()
	{
		for(int i = 0; i < m_Data.Count; i++){
			// Only the hit flag is pushed back to the components; edits to position or size in
			// m_Data are not applied to the scene.
			m_SmokeSwitch[i].m_IsHitSmoke = m_Data[i].m_IsHitSmoke;
		}
	}
}
