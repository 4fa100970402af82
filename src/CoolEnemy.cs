/*
 * Moves an enemy along world x toward anything hot that its two child detectors see, and keeps it
 * still otherwise. Each FixedUpdate reads both detector flags, picks a direction relative to the
 * current facing, turns the body, toggles the walk loop sound, sets the velocity and then clears
 * the flags. Contact with a Player or Enemy tagged body, or a head hit, ends in Explosion.
 */
using UnityEngine;

public class CoolEnemy : MonoBehaviour {

	// オブジェクトの向き。
	float m_ObjDir = 0f;

	// 移動の向き。
	float m_MoveDir = 0f;


	[Header("移動速度。")]
	public float m_MoveSpeed = 10f;						// 移動速度。

	[Header("最初のオブジェクトの向き。1 or -1。")]
	public float m_InitObjDir = 1f;						// 最初のオブジェクトの向き。1 or -1。
	

	GameObject m_SE_Walk;
	Rigidbody m_Rigid;									// Rigidbody.
	CoolEnemyDetect m_Detect_Forward;					// 前方の探索判定。
	CoolEnemyDetect m_Detect_Back;						// 後方の探索判定。

	public void OnHitHead()
	{
		Explosion();
	}

	/// <summary>
	/// 生成された時に生成者から呼び出される関数。
	/// </summary>
	public void OnSpawnBySpawner(float initDir)
	{
		// This only takes effect if called before Start, which copies the value into the facing;
		// the spawner calls it right after Instantiate.
		m_InitObjDir = initDir;
	}

	// 向きの更新。
	void UpdateRot()
	{
		// 移動方向が違っていたら、オブジェクトの向きを変更。
		if (m_MoveDir != 0)
		{
			m_ObjDir = m_MoveDir;
		}

		var childPointLight = gameObject.transform.FindChild("Point light"); 

		// 向いている方向によって差分をつける。
		if (m_ObjDir == 1.0f)
		{
			gameObject.transform.rotation = Quaternion.Euler(Vector3.up * 0f);
			gameObject.transform.FindChild("Mesh").transform.rotation = Quaternion.Euler(Vector3.up * 120f);
			// The root turns 180 degrees in the other branch, so local z of -2 here and +2 there
			// both leave the light on the same world z side of the enemy.
			childPointLight.transform.localPosition = new Vector3(childPointLight.transform.localPosition.x, childPointLight.transform.localPosition.y, -2.0f);
		}
		else
		{
			// Any facing other than exactly 1 lands here, including 0.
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
		// SE貸し出し。
		m_SE_Walk = SEManager.Instance.AllocLoop3D(SETable.Instance.m_CoolEnemy_Walk, transform);

		// Rigidbody。
		m_Rigid = GetComponent<Rigidbody>();

		m_Detect_Forward = transform.FindChild("Detect_Forward").GetComponent<CoolEnemyDetect>();
		m_Detect_Back = transform.FindChild("Detect_Back").GetComponent<CoolEnemyDetect>();

		// オブジェクトの向きの初期化。
		m_ObjDir = m_InitObjDir;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () 
	{
	}

	/// <summary>
	/// 物理処理
	/// </summary>
	void FixedUpdate()
	{
		// 移動方向の初期化。
		m_MoveDir = 0f;

		// 探索範囲に熱いものがあったら、その方向へ移動。
		if (m_Detect_Back.m_IsHitHot)
		{
			m_MoveDir = -m_ObjDir;
		}

		if (m_Detect_Forward.m_IsHitHot)
		{
			// The forward flag is checked after the back flag, so it wins when both see heat;
			// facing -1 with both hit gives a move direction of -1 and an x velocity of
			// -m_MoveSpeed.
			m_MoveDir = +m_ObjDir;
		}

		// 向きの更新。
		UpdateRot();

		// SE有効化。
		m_SE_Walk.SetActive(m_MoveDir != 0);

		// 移動。
		m_Rigid.velocity = new Vector3(m_MoveDir * m_MoveSpeed, m_Rigid.velocity.y, m_Rigid.velocity.z);

		// The flags are cleared after use so the next step acts only on hits reported since this
		// one; the detectors never clear themselves.
		m_Detect_Forward.ResetFlag();
		m_Detect_Back.ResetFlag();
	}

	public void Explosion()
	{
		GameObject obj = Instantiate(ParticleTable.Instance.m_CoolEnemy_Explosion);
		obj.transform.position = transform.position + new Vector3(0.0f, -0.7f, 0.0f);

		// SE再生。
		SEManager.Instance.PlayOneShot3D(SETable.Instance.m_CoolEnemy_Explosion, transform.position);

		Destroy(gameObject);
	}

	void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.tag.CompareTo("Player") == 0)
		{
			// だめーじ
			collision.gameObject.GetComponent<Player>().OnDamage();

			// 爆発。
			Explosion();
		}

		if (collision.gameObject.tag.CompareTo("Enemy") == 0)
		{
			collision.gameObject.GetComponent<Enemy>().Explosion();

			// 爆発。
			Explosion();
		}
	}
}
