/*
 * Holds a list of materials. Instance finds the scene's BlockMaterialTable lazily and searches
 * again if the cache is lost.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockMaterialTable : MonoBehaviour
{
	public List<Material> m_Material = new List<Material>();
	static BlockMaterialTable m_Instance = null;

	public static BlockMaterialTable Instance {
		get {
			if( !m_Instance ) {
				m_Instance = FindObjectOfType( typeof(BlockMaterialTable) ) as BlockMaterialTable;
			}
			return m_Instance;
		}
	}
}
