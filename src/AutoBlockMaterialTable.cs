/*
 * Holds a list of materials. Instance searches the scene with FindObjectOfType on first use, and
 * again whenever the cached reference is null or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoBlockMaterialTable : MonoBehaviour
{
	public List<Material> m_Material = new List<Material>();
	static AutoBlockMaterialTable m_Instance = null;

	public static AutoBlockMaterialTable Instance {
		get {
			if( !m_Instance ) {
				m_Instance = FindObjectOfType( typeof(AutoBlockMaterialTable) ) as AutoBlockMaterialTable;
			}
			return m_Instance;
		}
	}
}
