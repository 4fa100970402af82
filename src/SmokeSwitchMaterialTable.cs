/*
 * Provides a scene-wide list of materials, found lazily through Instance, which other objects
 * index by number to swap their materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmokeSwitchMaterialTable : MonoBehaviour {

    static SmokeSwitchMaterialTable m_Instance = null;
    public static SmokeSwitchMaterialTable Instance{
        get{
            if( !m_Instance ){
                m_Instance = FindObjectOfType<SmokeSwitchMaterialTable>();
            }
            return m_Instance;
        }
    }

    //このテーブル番号を差し替えて使うようにする。
    public List<Material> m_Material = new List<Material>();
}
