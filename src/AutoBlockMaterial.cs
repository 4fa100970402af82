/*
 * Stores one integer material index on each object as inspector data.
 */
using UnityEngine;

public class AutoBlockMaterial : MonoBehaviour
{
	public int m_MaterialIndex;
}
