/*
 * On a checkpoint, shows a gem icon outside gameplay only when the save data marks that gem as
 * collected.
 */
using UnityEngine;

public class Tex_GemUI_CheckPoint : MonoBehaviour {

    [Header("宝石のMeshIndex。")]
    public int m_MeshIndex;

    // 自身のレンダラー
    Renderer m_Renderer;

    // 親のチェックポイント
    CheckPoint m_CheckPoint;



	void Start () {
        m_Renderer = GetComponent<Renderer>();
        m_CheckPoint = GetComponentInParent<CheckPoint>();
    }
	void Update () {

        if (InGame.Instance.m_State == InGame.State.GamePlay)
        {
            m_Renderer.enabled = false;
            return;
        }

        // Gems are numbered per area: if c_GemSuu_PerArea were 5, area 2 with mesh index 3 gives
        // index 13.
        int finalIndex = m_CheckPoint.m_Area * GameConst.c_GemSuu_PerArea + m_MeshIndex;
        m_Renderer.enabled = SaveData.Instance.m_GemState[finalIndex];
    }
}
