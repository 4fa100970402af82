/*
 * Stores the current area index and returns the AreaManager found in the scene, looking it up
 * again whenever the cached reference is missing.
 */
using UnityEngine;

public class AreaManager : MonoBehaviour
{
	[Header("現在のエリア。")]
	public int m_AreaNow;

	static AreaManager m_Instance = null;

	public static AreaManager Instance {
		get {
			if( !m_Instance ) {
				m_Instance =  FindObjectOfType( typeof(AreaManager) ) as AreaManager;
			}
			return m_Instance;
		}
	}
}
