/*
 * A collectible gem that stays hidden and cannot be taken unless m_IsHitSmoke is set from outside.
 * Start builds its mesh from the table by m_MeshIndex and finds the hints under the same parent.
 * On player contact it records the gem, switches those hints off, spawns a pickup effect chosen by
 * mesh index and destroys itself.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
	[Header("デバッグ表示用。けむりと当たったか。")]
	public bool m_IsHitSmoke = false;			// デバッグ表示用。けむりと当たったか。

	[Header("メッシュのインデックス。")]
	public int m_MeshIndex = 0;					// メッシュのインデックス。
	GameObject m_Mesh;							// メッシュ。
	GemHint[] m_GemHint;						// ヒント。

	[Header("宝石ID。")]
	public int m_GemId = -1;					// 宝石ID。
	[Header("所属するエリア。")]
	public int m_Area = -1;						// 所属するエリア。

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
    {
        // 宝石種別Noに従ったメッシュを読み込み
		m_Mesh = Instantiate(GemMeshTable.Instance.m_MeshTable[m_MeshIndex]);
		m_Mesh.transform.parent = transform;
		m_Mesh.transform.position = transform.position;

		// ヒントの取得。
		m_GemHint = transform.parent.GetComponentsInChildren<GemHint>();
    }

    /// <summary>
	/// 更新処理
	/// </summary>
	void Update ()
    {
		// Nothing in this class clears m_IsHitSmoke, so once set the mesh stays visible until
		// something else resets the flag.
		m_Mesh.SetActive(m_IsHitSmoke);
	}

	// メッシュインデックスによってパーティクルを変化させる。
	GameObject GetTakeParticle()
	{
		switch(m_MeshIndex)
		{
			// A
			case 0:
			{
				return ParticleTable.Instance.m_Gem_Get_A;
			}

			// B
			case 1:
			{
				return ParticleTable.Instance.m_Gem_Get_B;
			}

			// C
			case 2:
			{
				return ParticleTable.Instance.m_Gem_Get_C;
			}

			// Error.
			default:
			{
				return null;
			}
		}
	}

	// 当たったら獲得。
    void OnTriggerEnter(Collider collider)
    {
		// 煙(効果範囲)に触れていないものは取得できない。
		if (!m_IsHitSmoke)
		{
			// The smoke is checked only on entry, so a player already inside when the smoke
			// arrives must leave and come back in.
			return;
		}

		// プレイヤーが触れたら取得。
        if (collider.gameObject.tag.CompareTo("Player") == 0)
        {
			// セーブデータに記録。
			SaveData.Instance.OnGemGet(m_GemId);

			// ヒント無効化。
			foreach(var hint in m_GemHint)
			{
				hint.m_IsLiveGem = false;
			}

			// パーティクル。
			GameObject obj = Instantiate(GetTakeParticle());
			obj.transform.position = transform.position;

			// SE再生。
			SEManager.Instance.PlayOneShot3D(SETable.Instance.m_Gem_Get, transform.position);

			// 消滅。
            Destroy(this.gameObject);
        }
    }

}
