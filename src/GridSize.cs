/*
 * Size vector, defaulting to one, that AutoBlock keeps equal to local scale.
 */
using UnityEngine;

public class GridSize : MonoBehaviour
{
	public Vector3 m_Size = Vector3.one;
}
