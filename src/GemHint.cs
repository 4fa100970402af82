/*
 * Plays a hint particle and a looping sound while smoke touches this object and its gem is still
 * uncollected.
 */
using UnityEngine;

public class GemHint : MonoBehaviour
{
	[HideInInspector]
	public Gem m_Gem;							// 宝石。

	[Header("デバッグ表示用。けむりと当たったか。")]
	public bool m_IsHitSmoke = false;			// デバッグ表示用。けむりと当たったか。

	GemHintParticle m_GemHintParticle;			// 自身のパーティクル。

	GameObject m_SE_GemHint;					// 自身のSE。

	[Header("デバッグ表示用。対応する宝石が生きているか。")]
	public bool m_IsLiveGem = true;				// デバッグ表示用。対応する宝石が生きているか。
    
    /// <summary>
	/// 初期化
	/// </summary>
	void Start ()
    {
		// 宝石の取得。
		m_Gem = transform.parent.GetComponentInChildren<Gem>();

		// 自身のパーティクルの取得。
		m_GemHintParticle = GetComponent<GemHintParticle>();

		// 自身のSEの取得。
		m_SE_GemHint = SEManager.Instance.AllocLoop3D(SETable.Instance.m_Gem_GemHint, transform);
    }

    /// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
    {
		// m_IsHitSmoke is cleared at the end of every Update, so whatever sets it must do so each
		// frame to keep the hint on; Gem clears m_IsLiveGem when it is collected.
		m_GemHintParticle.enabled = m_IsHitSmoke && m_IsLiveGem;

		// SE再生。
		m_SE_GemHint.SetActive(m_GemHintParticle.enabled);

		// 初期化。
		m_IsHitSmoke = false;
	}
}
