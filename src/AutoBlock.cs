/*
 * Copies this object's local scale into its GridSize every frame, so the grid size follows the
 * scale.
 */
using UnityEngine;

public class AutoBlock : MonoBehaviour
{
	GridSize m_GridSize;

	void Start()
	{
		m_GridSize = GetComponent<GridSize> ();
	}

	void Update()
	{
		m_GridSize.m_Size = transform.localScale;
	}
}
