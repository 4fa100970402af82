/*
 * Spawns and plays the hint particle for a gem. In Awake it picks a prefab from ParticleTable by
 * the gem's mesh index and by whether this hint is the centre one. It instantiates that prefab as
 * a child, collects its active particle systems and scales them by m_Power. Enabling and disabling
 * the component then plays and stops those systems.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------------
// ■宝石のヒント。パーティクル再生関連。
//--------------------------------------------------
public class GemHintParticle : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	[Header("種類。中央か、それ以外か。")]
	public GemHintKind m_Kind;						// 種類。中央か、それ以外か。

	[Header("パーティクルの強さ。")]
	public float m_Power = 1.0f;					// パーティクルの強さ。

	private List<ParticleSystem> m_Particle = new List<ParticleSystem>();	// パーティクルシステムの配列。

	//--------------------
	// ●関数
	//--------------------

	GameObject GetParticle()
	{
        // The Gem is searched among the parent's children, so this hint must share a parent with a
        // Gem. Mesh index 0, 1 or 2 selects table entry A, B or C; any other index yields null.
        int index = transform.parent.GetComponentInChildren<Gem>().m_MeshIndex;

		switch(m_Kind)
		{
			case GemHintKind.Center:
				switch(index)
				{
					case 0: return ParticleTable.Instance.m_GemHint_Center_A;
					case 1: return ParticleTable.Instance.m_GemHint_Center_B;
					case 2: return ParticleTable.Instance.m_GemHint_Center_C;
					default:
					  return null;
				}
			// Every kind other than Center uses the fringe prefabs.
			default:
				switch(index)
				{
					case 0: return ParticleTable.Instance.m_GemHint_Fringe_A;
					case 1: return ParticleTable.Instance.m_GemHint_Fringe_B;
					case 2: return ParticleTable.Instance.m_GemHint_Fringe_C;
					default:
						return null;
				}
		}
	}

	//--------------------
	// ●関数（ライフサイクル）
	//--------------------

	void Awake()
	{
		var obj = Instantiate(GetParticle());

		// 作り直したオブジェクトをこのオブジェクトの子にして、座標をこのオブジェクトと一致させる。
		obj.transform.parent = transform;
		obj.transform.position = transform.position;

		// パーティクルの配列に登録する。
		foreach( var particle in obj.GetComponentsInChildren<ParticleSystem>() )
		{
			// Systems that are inactive in the hierarchy at this point are neither scaled nor
			// played later.
			if( particle.gameObject.activeInHierarchy )
			{
				m_Particle.Add(particle);
			}
		}

		// パーティクルのパラメータを調整する。
		foreach( var particle in m_Particle )
		{
			// 大きさと速度をベースデータから変化させます。
			particle.startSize  *= m_Power;
			particle.startSpeed *= m_Power;

			// 寿命： lerp() を使って、弱い場合でも生存時間が短くならないように調整します。
			var t = 0.5f;	// 変化の大きさ。
			// With t = 0.5 the lifetime factor is the midpoint of m_Power and 1. For example,
			// power 0.5 gives size and speed ×0.5 but lifetime ×0.75, and power 2 gives lifetime
			// ×1.5.
			particle.startLifetime *= Mathf.Lerp(m_Power, 1.0f, t);
		}

		// サブエミッタを有効化する。
		foreach( var particle in m_Particle)
		{
			var subEmitters  = particle.subEmitters;
			subEmitters.enabled = true;
		}
	}

	/// <summary>
	/// Awake runs before the first OnEnable, so the list is already filled when playback starts.
	/// </summary>
	void OnEnable()
	{
		// パーティクルを再生する。
		foreach( var particle in m_Particle )
		{
			particle.Play();
		}
	}

	void OnDisable()
	{
		// パーティクルを停止する。
		foreach( var particle in m_Particle )
		{
			particle.Stop();
		}
	}
}
