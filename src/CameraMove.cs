/*
 * Moves the camera in LateUpdate, picking its target from InGame's state. In stage select it eases
 * toward the checkpoint of the selected area plus that checkpoint's camera offset. In game play it
 * follows the first player plus an offset, either eased or snapped. In any other state the camera
 * stays where it is. Both modes share one SmoothDamp velocity, so motion carries over when the
 * state changes.
 */
using UnityEngine;

[System.Serializable]
public class CameraSmoothParam
{
	public Vector3	m_Offset		= Vector3.zero;		// 補間追従時のオフセット。
	public float	m_SmoothTime	= 0.3f;				// カメラ補間時間。
	public bool		m_IsSmooth		= true;				// カメラ追従に補間を使うかどうか。
}

public class CameraMove : MonoBehaviour
{
	[Header("補間パラメータ。（シーンごと）")]
	public CameraSmoothParam m_StageSelectParam;
	public CameraSmoothParam m_GamePlayParam;

	/// <summary>
	/// Velocity that SmoothDamp keeps between frames; it must persist across calls for the easing
	/// to work.
	/// </summary>
	Vector3 m_Velocity = Vector3.zero;

	void Start()
	{
	}
	
	void LateUpdate()
	{
		switch(InGame.Instance.m_State)
		{
		case InGame.State.StageSelect:
			LateUpdate_StageSelect();
			break;
		case InGame.State.GamePlay:
			LateUpdate_GamePlay();
			break;
		}
	}
	void LateUpdate_StageSelect()
	{
		// When several checkpoints share the selected area, the first one in the list is the
		// target.
		Entry_CheckPoint findEntry = ObjectManager.Instance.m_CheckPoint.Find(
			p => p.m_CheckPoint.m_Area == InGame.Instance.m_SelectedArea
		);

		if(findEntry == null)
		{
			Debug.LogErrorFormat("CameraMove::LateUpdate_StageSelect() SelectedArea {0} is not found.",InGame.Instance.m_SelectedArea);
			return;
		}

		var param = m_StageSelectParam;
		var vTgt = findEntry.transform.position + findEntry.m_CheckPoint.m_CameraOffset;
		transform.position = Vector3.SmoothDamp(transform.position, vTgt, ref m_Velocity, param.m_SmoothTime); 
	}

	void LateUpdate_GamePlay()
	{
		// With no player registered, the camera holds its position.
		if(ObjectManager.Instance.m_Player.Count == 0)
			return;

		var param = m_GamePlayParam;
		GameObject objPlayer = ObjectManager.Instance.m_Player[0].gameObject;
		var vTgt = objPlayer.transform.position + param.m_Offset;

		// SmoothDamp reaches the target in roughly m_SmoothTime seconds (0.3 by default). Without
		// it, the camera jumps to the target each frame.
		if(param.m_IsSmooth) {
			transform.position = Vector3.SmoothDamp(
				transform.position, vTgt, ref m_Velocity, param.m_SmoothTime);
		}
		else {
			transform.position = vTgt;
		}
	}
}
