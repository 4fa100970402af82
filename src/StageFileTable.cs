/*
 * Holds the block and grass prefabs used by stage-file import, found in the scene and cached on
 * first access like SETable.
 */
using UnityEngine;

public class StageFileTable : MonoBehaviour {

    static StageFileTable m_Instance = null;
    public static StageFileTable Instance
    {
        get
        {
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType<StageFileTable>();
            }
            return m_Instance;
        }
    }


    [Header("StageFile/Importで使うプレハブ。")]
    public GameObject m_BlockPrefab;
    public GameObject m_GrassPrefab;
}
