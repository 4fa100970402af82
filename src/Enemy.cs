/*
 * Walks an enemy along world x at a steady speed and turns it when its hand trigger calls FlipDir.
 * FixedUpdate counts down a turn cooldown, consumes any pending request, flips only when the
 * cooldown has run out, turns the body and sets the x velocity. Head hits destroy it, and touching
 * the player keeps calling OnHitFire.
 */
using UnityEngine;

// -----------------------------------------------------------------------
// 敵クラス。
public class Enemy : MonoBehaviour
{


	// オブジェクトの向き。
	float m_ObjDir = 0f;

	// 移動の向き。
	float m_MoveDir = 0f;

	// 方向転換使用可能フラグ。
	bool m_WillFlip = false;


	public float m_MoveSpeed = 10f;				// 移動速度。

	[Header("最初のオブジェクトの向き。1 or -1。")]
	public float m_InitObjDir = 1f;				// 最初のオブジェクトの向き。1 or -1。

	[Header("方向転換した後、方向転換できない時間（秒）。")]
	public float m_FlipIntervalMax = 1f;		// 方向転換した後、方向転換できない時間（秒）。

	[Header("デバッグ表示用。方向転換できるまでの時間（秒）。")]
	public float m_FlipInterval;				// デバッグ表示用。方向転換できるまでの時間（秒）。

	GameObject m_SE_Walk;
	Rigidbody m_Rigid;							// リジッドボディ。

	public void FlipDir()
	{
		m_WillFlip = true;
	}

	public void OnHitHead()
	{
		Explosion();
	}

	public void Explosion()
	{
		GameObject obj = Instantiate(ParticleTable.Instance.m_HotEnemy_Explosion);
		obj.transform.position = transform.position;

		// SE再生。
		SEManager.Instance.PlayOneShot3D(SETable.Instance.m_HotEnemy_Explosion, transform.position);

		Destroy(gameObject);
	}

	/// <summary>
	/// 生成された時に生成者から呼び出される関数。
	/// </summary>
	public void OnSpawnBySpawner(float initDir)
	{
		m_InitObjDir = initDir;
	}

	// 向きの更新。
	void UpdateRot()
	{
		// 移動方向が違っていたら、オブジェクトの向きを変更。
		if (m_MoveDir != 0)
		{
			// Writing the flipped move direction back into the facing makes a turn persist,
			// because FixedUpdate restarts each step from the facing.
			m_ObjDir = m_MoveDir;
		}

		var childPointLight = gameObject.transform.FindChild("Point light"); 

		// 向いている方向によって差分をつける。
		if (m_ObjDir == 1.0f)
		{
			gameObject.transform.rotation = Quaternion.Euler(Vector3.up * 0f);
			gameObject.transform.FindChild("Mesh").transform.rotation = Quaternion.Euler(Vector3.up * 120f);
			childPointLight.transform.localPosition = new Vector3(childPointLight.transform.localPosition.x, childPointLight.transform.localPosition.y, -2.0f);
		}
		else
		{
			gameObject.transform.rotation = Quaternion.Euler(Vector3.up * 180f);
			gameObject.transform.FindChild("Mesh").transform.rotation = Quaternion.Euler(Vector3.up * 240f);
			childPointLight.transform.localPosition = new Vector3(childPointLight.transform.localPosition.x, childPointLight.transform.localPosition.y, 2.0f);
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () 
	{
		// SE借りる。
		m_SE_Walk = SEManager.Instance.AllocLoop3D(SETable.Instance.m_HotEnemy_Walk, transform);

		// Rigidbody。
		m_Rigid = GetComponent<Rigidbody>();

		// オブジェクトの向きの初期化。
		m_ObjDir = m_InitObjDir;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () 
	{
		// The walk loop is enabled every frame, so it plays for as long as this component runs.
		m_SE_Walk.SetActive(true);
	}

	/// <summary>
	/// 物理処理
	/// </summary>
	void FixedUpdate()
	{
		// 移動方向の初期化。
		m_MoveDir = m_ObjDir;

		// 時間の更新。
		m_FlipInterval -= Time.fixedDeltaTime;
		// The cooldown is clamped at 0 so the equality test below can pass. A request that arrives
		// while it is above 0 is dropped rather than queued, but the hand trigger repeats it on
		// every step it still overlaps. With a 1 second maximum and a 0.02 second fixed step, one
		// turn blocks further turns for 50 steps.
		m_FlipInterval = Mathf.Max(0f, m_FlipInterval);

		// 方向転換できる。
		if (m_WillFlip)
		{
			// 方向転換。
			m_WillFlip = false;

			// 方向転換できるまでの時間が０になったら方向転換。
			if (m_FlipInterval == 0)
			{
				// 方向転換できるまでの時間。
				m_FlipInterval = m_FlipIntervalMax;

				// 実際の方向転換。
				m_MoveDir = -m_MoveDir;
			}
		}

		// 向きの更新。
		UpdateRot();

		// 移動。
		m_Rigid.velocity = new Vector3(m_MoveDir * m_MoveSpeed, m_Rigid.velocity.y, m_Rigid.velocity.z);
	}

	/// <summary>
	/// This runs on every physics step of contact, so a Player tagged body gets OnHitFire
	/// repeatedly.
	/// </summary>
	void OnCollisionStay(Collision collision)
	{
		// 接触対象がプレイヤーだったらダメージ。
		if (collision.gameObject.tag.CompareTo("Player") == 0)
		{
			// だめーじ
			collision.gameObject.GetComponent<Player>().OnHitFire();
		}
	}
}
