/*
 * Shows this gem icon only if its gem in the current area has been collected, rechecked every
 * frame during gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tex_GemUI_CurrentArea : MonoBehaviour
{
    [Header("宝石のMeshIndex。")]
    public int m_MeshIndex;

    RawImage m_RawImage;

    void Start()
    {
        m_RawImage = GetComponent<RawImage>();
    }

    void Update()
    {
        if( InGame.Instance.m_State != InGame.State.GamePlay)
        {
            return;
        }

        // Save slots are flat per area, so with three gems per area, area 2 and index 1 read slot
        // 7.
        int gemIndex = AreaManager.Instance.m_AreaNow * GameConst.c_GemSuu_PerArea + m_MeshIndex;

        m_RawImage.enabled = SaveData.Instance.m_GemState[ gemIndex ];
    }
}
