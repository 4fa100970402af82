/*
 * Shows a flame of a chosen kind. Awake allocates a looping sound, instantiates the matching
 * particle prefab as a child and records its active particle systems and lights. OnEnable and
 * OnDisable then start and stop all of them together, so enabling or disabling this component
 * switches the flame on or off.
 */
using UnityEngine;
using System.Collections.Generic;

// -----------------------------------------------------------------------
// 炎。
public class Fire : MonoBehaviour
{
	[Header("炎の種類。")]
	public FireKind m_FireKind;					// 炎の種類。

	GameObject m_SE_Fire;						// SE。

	[Header("炎のパーティクルの相対座標")]
	public Vector3 m_Pos = Vector3.zero;		// 炎のパーティクルの相対座標

	List<ParticleSystem> m_Particle = new List<ParticleSystem>();	// 準備したパーティクル。
	List<Light> m_Light = new List<Light>();						// 準備したライト。

	// 種類ごとにパーティクルの種類を変える。
	GameObject GetFireParticle()
	{
		switch(m_FireKind)
		{
			// Player
			case FireKind.Player:
			{
				return ParticleTable.Instance.m_Player_Fire;
			}

			// HotEnemy
			case FireKind.HotEnemy:
			{
				return ParticleTable.Instance.m_HotEnemy_Fire;
			}

			// Grass
			case FireKind.Grass:
			{
				return ParticleTable.Instance.m_Grass_Fire;
			}

			// CheckPoint
			case FireKind.CheckPoint:
			{
				return ParticleTable.Instance.m_CheckPoint_Fire;
			}

			// Error
			default:
			{
				return null;
			}
		}
	}

	/// <summary>
	/// 起動。
	/// </summary>
	void Awake()
	{
		// SE貸し出し。
		m_SE_Fire = SEManager.Instance.AllocLoop3D(SETable.Instance.m_FireStay, transform);

		// パーティクルの生成。
		GameObject obj = Instantiate(GetFireParticle());
		obj.transform.parent = transform;
		// The offset is applied in world space and is not rotated by this object.
		obj.transform.position = transform.position + m_Pos;

		// パーティクルのシステムの取得と保存。
		foreach(var p in obj.GetComponentsInChildren<ParticleSystem>())
		{
			// Only systems active at Awake are recorded; any activated later are not controlled
			// here.
			if (p.gameObject.activeInHierarchy)
			{
				m_Particle.Add(p);
			}
		}

		// ライトの取得と保存。
		foreach(var l in obj.GetComponentsInChildren<Light>())
		{
			if (l.gameObject.activeInHierarchy)
			{
				m_Light.Add(l);
			}
		}
	}

	/// <summary>
	/// 有効化。
	/// </summary>
	void OnEnable()
	{
		// SE再生。
		m_SE_Fire.SetActive(true);
		// Awake runs before the first OnEnable, so the recorded lists are ready here; the enter
		// sound plays on every enable, including the first.
		SEManager.Instance.PlayOneShot3D(SETable.Instance.m_FireEnter, transform.position);

		// パーティクルの有効化。
		foreach (var p in m_Particle)
		{
			p.Play();
		}

		// ライトの有効化。
		foreach(var l in m_Light)
		{
			l.enabled = true;
		}
	}

	/// <summary>
	/// 無効化。
	/// </summary>
	void OnDisable()
	{
		// SE再生。
		m_SE_Fire.SetActive(false);

		// パーティクルの無効化。
		foreach (var p in m_Particle)
		{
			p.Stop();
		}

		// ライトの無効化。
		foreach(var l in m_Light)
		{
			l.enabled = false;
		}
	}
}
