/*
 * Holds an Inspector-filled set of particle prefabs for the player, enemies, grass, checkpoints
 * and three gem kinds. It is reached through a lazily found singleton, so callers fetch effects by
 * field instead of holding their own references. GemHintParticle picks the Center or Fringe hint
 * field whose letter matches the gem's mesh index 0, 1 or 2.
 */
using UnityEngine;

//--------------------------------------------------
// ■パーティクルのテーブル。
//--------------------------------------------------
public class ParticleTable : MonoBehaviour
{
    //--------------------
    // ●シングルトン
    //
    // ●注意
    // シーン上に必ず1つだけ存在している前提。
    //--------------------
    private static ParticleTable m_Instance = null;                     // インスタンス。
    /// <summary>
    /// The cached instance is replaced by a scene search whenever it is missing or destroyed. With
    /// no table present the property yields null, and any field access on it throws.
    /// </summary>
    public static ParticleTable Instance
    {
        get
        {
            if(!m_Instance)
            {
                m_Instance = FindObjectOfType<ParticleTable>();
            }
            return m_Instance;
        }
    }

    //--------------------
    // ●メンバ
    //--------------------

    [Header("プレイヤー")]
    [Header("簡単に差し替えられるように、他のクラスはこのクラス経由でパーティクルを取得する。")]
    public GameObject   m_Player_Fire;                  // パーティクル。

    public GameObject   m_Player_Damage;                // パーティクル。

    [Header("あつい敵")]
    public GameObject   m_HotEnemy_Fire;                // パーティクル。

    public GameObject   m_HotEnemy_Spawn;               // パーティクル。

    public GameObject   m_HotEnemy_Explosion;           // パーティクル。

    [Header("つめたい敵")]
    public GameObject   m_CoolEnemy_Spawn;              // パーティクル。

    public GameObject   m_CoolEnemy_Explosion;          // パーティクル。

    [Header("草")]
    public GameObject   m_Grass_Fire;                   // パーティクル。

    [Header("チェックポイント")]
    public GameObject   m_CheckPoint_Fire;              // パーティクル。

    public GameObject   m_CheckPoint_Enter;             // パーティクル。

    [Header("宝石A")]
    public GameObject   m_Gem_Get_A;                    // パーティクル。

    /// <summary>
    /// Letters A, B and C line up with gem mesh indices 0, 1 and 2 in GemHintParticle. A new gem
    /// kind needs new fields here and a new case there.
    /// </summary>
    public GameObject   m_GemHint_Center_A;             // パーティクル。

    public GameObject   m_GemHint_Fringe_A;             // パーティクル。

    [Header("宝石B")]
    public GameObject   m_Gem_Get_B;                    // パーティクル。

    public GameObject   m_GemHint_Center_B;             // パーティクル。

    public GameObject   m_GemHint_Fringe_B;             // パーティクル。

    [Header("宝石C")]
    public GameObject   m_Gem_Get_C;                    // パーティクル。

    public GameObject   m_GemHint_Center_C;             // パーティクル。

    public GameObject   m_GemHint_Fringe_C;             // パーティクル。
}
