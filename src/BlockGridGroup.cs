/*
 * Inspector data: a unit size and a per-axis block count, both defaulting to one.
 */
using UnityEngine;

public class BlockGridGroup : MonoBehaviour
{
	public Vector3 m_UnitSize = Vector3.one;
	public Vector3 m_BlockSuu = Vector3.one;
}
