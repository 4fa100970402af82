/*
 * Spawns Hot or Cool enemies from a repeating coroutine. Every Interval seconds it skips the turn
 * if the current area differs from m_Area, if SpawnMaxSuu children already exist, or if the
 * sibling detector reports something in the way. Otherwise it creates the prefab as a child at
 * this position, passes the initial facing, and plays a spawn effect and sound.
 */
using UnityEngine;
using System.Collections;

// -----------------------------------------------------------------------
// エリアの敵の生成クラス。
public class EnemySpawner : MonoBehaviour
{

	[Header("生成するプレハブ。Hot/Cool。")]
	public GameObject m_HotPrefab;			// 生成するプレハブ。Hot。
	public GameObject m_CoolPrefab;			// 生成するプレハブ。Cool。

	[Header("敵の種類。")]
	public EnemyType m_EnemyType;			// 敵の種類。

	// EnemySpawnerDetect。
	EnemySpawnerDetect m_Detect;

	[Header("最大出現数")]
	[SerializeField]
	int SpawnMaxSuu = 100;					// 最大出現数
	[Header("出現間隔（秒）")]
	[SerializeField]
	float Interval = 0.5f;					// 出現間隔（秒）
	[Header("出現したオブジェクトにつける名前")]
	[SerializeField]
	string SpawnName = "オブジェクト";		// 出現したオブジェクトにつける名前
	[Header("出現したオブジェクトの向き。（見た目の向き）")]
	[SerializeField]
	float InitObjDir = 1f;					// 出現したオブジェクトの向き。（見た目の向き）

	[Header("所属エリア。")]
	public int m_Area = -1;					// 所属エリア。

	/// <summary>
	/// 起動。
	/// </summary>
	void Awake()
	{
		// 親に生成箇所用オブジェクトが存在している前提。生成箇所用オブジェクトに衝突判定を設定したオブジェクトを子に配置する。
		// 衝突判定のスクリプトを借りてくる。
		m_Detect = transform.parent.GetComponentInChildren<EnemySpawnerDetect>();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		// The coroutine is started by name, so renaming Spawn means updating this string too.
		StartCoroutine("Spawn");
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{

	}

	/// <summary>
	/// 実際の生成処理。
	/// </summary>
	IEnumerator Spawn()
	{
		while (true)
		{
			// Interval秒待つ
			yield return new WaitForSeconds( Interval );

			// エリア番号が違っていたら、生成を停止。
			if (AreaManager.Instance.m_AreaNow != m_Area)
			{
				// The wait sits at the top of the loop, so a skipped turn still waits a full
				// Interval before the next check.
				continue;
			}

			// 一定数生成してたらコンティニュー
			if(transform.childCount >= SpawnMaxSuu)	
			{
				// Spawned enemies are parented here, so each destroyed one frees a slot; any other
				// child also counts toward the limit.
				continue;
			}

			// With no detector found, overlap never blocks spawning.
			if (m_Detect && m_Detect.m_IsHitObject)
			{
				continue;
			}

			// 生成
			GameObject go = Instantiate((m_EnemyType == EnemyType.HotEnemy) ? m_HotPrefab : m_CoolPrefab);
			// 親はSpawnerにする
			go.transform.parent = transform;
			// 位置 はSpawnerと同じ
			go.transform.position = transform.position;
			// 名前の設定
			go.name = SpawnName;

			// 初期化。
			if (m_EnemyType == EnemyType.HotEnemy)
			{
				// This runs before the new enemy's Start, so the facing copied there is
				// InitObjDir.
				go.GetComponent<Enemy>().OnSpawnBySpawner(InitObjDir);
			}
			else
			{
				go.GetComponent<CoolEnemy>().OnSpawnBySpawner(InitObjDir);
			}

			// 出現エフェクト。
			switch(m_EnemyType)
			{
				case EnemyType.HotEnemy: {
					// エフェクト。
					GameObject particle = Instantiate(ParticleTable.Instance.m_HotEnemy_Spawn);
					particle.transform.position = transform.position;
					break;
				}
				// Any type other than HotEnemy gets the Cool effect, matching the prefab choice
				// above.
				default: {
					// エフェクト。
					GameObject particle = Instantiate(ParticleTable.Instance.m_CoolEnemy_Spawn);
					particle.transform.position = transform.position;
					break;
				}
			}			

			// SE再生。
			AudioEntry clip = (m_EnemyType == EnemyType.HotEnemy) ? SETable.Instance.m_HotEnemy_Spawn : SETable.Instance.m_CoolEnemy_Spawn;
			SEManager.Instance.PlayOneShot3D(clip, transform.position);
		}
	}
}
