/*
 * Stores one BlockMaterialType value on each object as inspector data.
 */
using UnityEngine;

public class BlockMaterial : MonoBehaviour
{
	public BlockMaterialType m_MaterialIndex;
}
