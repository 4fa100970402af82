/*
 * Exposes an Inspector-filled array of gem mesh objects through a scene singleton, so other code
 * reads gem meshes from one place.
 */
using UnityEngine;

//--------------------------------------------------
// ■宝石のメッシュのテーブル。
//--------------------------------------------------
public class GemMeshTable : MonoBehaviour
{
    //--------------------
    // ●シングルトン
    //
    // ●注意
    // シーン上に必ず1つだけ存在している前提。
    //--------------------
    private static GemMeshTable m_Instance = null;                     // インスタンス。
    public static GemMeshTable Instance
    {
        get
        {
            // A missing or destroyed cached instance triggers a fresh scene search; if no table
            // exists the property returns null.
            if(!m_Instance)
            {
                m_Instance = FindObjectOfType<GemMeshTable>();
            }
            return m_Instance;
        }
    }

    //--------------------
    // ●メンバ
    //--------------------

    [Header("簡単に差し替えられるように、宝石のメッシュはこのテーブルから取得する。")]
    public GameObject[] m_MeshTable;    // 宝石のメッシュ（の元祖）。
}
