/*
 * Finds the table in the scene on first access and caches it, then gives access to a list of
 * materials that is empty until filled in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialQuadMaterialTable : MonoBehaviour {

    static TutorialQuadMaterialTable m_Instance = null;
    public static TutorialQuadMaterialTable Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<TutorialQuadMaterialTable>();
            }
            return m_Instance;
        }
    }

    public List<Material> m_Material = new List<Material>();
}
