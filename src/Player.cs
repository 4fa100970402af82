/*
 * Drives the player. Update reads input and updates HP, flames, facing and jump state, and
 * FixedUpdate turns the jump flag and horizontal direction into Rigidbody velocity. HP moves
 * between Fire, NoFire and Die. Damage flagged by OnDamage is applied once per frame, NoFire
 * recovers to Fire after a timer, and Die schedules destruction. Start looks up child objects
 * named PlayerHand, GroundCheck, Mesh and PointLight, so all four must exist.
 */
using UnityEngine;

//--------------------------------------------------
// ■プレイヤーのクラス。
// 　プレイヤーに直接付ける。
//--------------------------------------------------
public class Player : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	public float m_MoveSpeed = 10;                          // 移動速度。

	public float m_JumpSpeed = 10;                          // ジャンプの速度。

	private int  m_ObjDir = 1;                              // 向き（1:右、-1:左）。

	[Header("HP。")]
	public PlayerHP m_HP = PlayerHP.Fire;					// HP。
	private float   m_MoveDir;                              // 移動方向。
	private bool m_IsJump;									// ジャンプ中か。
	private bool m_IsDamage;                                // ダメージ中か。

	[Header("自然回復にかかる時間（秒）。")]
	public float m_HealTimeMax = 10.0f;                     // 自然回復にかかる時間（秒）。

	[Header("自然回復の経過時間（秒）。")]
	public float m_HealTimeNow = 0.0f;                      // 自然回復の経過時間（秒）。

	[Header("燃えているか。")]
	public bool m_IsFire = true;                            // 燃えているか。
	private bool m_IsGroundTrigger;                         // 接地の瞬間か。
	/// <summary>
	/// Starting true means the first frame can never count as a landing, so no landing sound plays
	/// at spawn.
	/// </summary>
	private bool m_IsGroundOld = true;                      // 前フレームに接地中だったか。

	[Header("死んでからDestroyするまでの時間（秒）。")]
	public float m_DestroyTimeMax = 3f;                     // 死んでからDestroyするまでの時間（秒）。

	// インスペクタから設定していないもの
	private Rigidbody m_RigidBody;                          // コンポーネントのキャッシュ。
	private PlayerHand m_PlayerHand;                        // コンポーネントのキャッシュ。
	private GroundCheck m_GroundCheck;                      // コンポーネントのキャッシュ。
	private GameObject m_Mesh;                              // コンポーネントのキャッシュ。
	private GameObject m_PointLight;                        // コンポーネントのキャッシュ。

	//--------------------
	// ●関数（ライフサイクル）
	//--------------------
	void Start ()
	{
		m_RigidBody = GetComponent<Rigidbody>();
		var playerHand  = gameObject.transform.FindChild("PlayerHand").gameObject;
		m_PlayerHand = playerHand.GetComponent<PlayerHand>();
		var groundCheck = gameObject.transform.FindChild("GroundCheck").gameObject;
		m_GroundCheck = groundCheck.GetComponent<GroundCheck>();
		m_Mesh      = gameObject.transform.FindChild( "Mesh" ).gameObject;
		m_PointLight = gameObject.transform.FindChild("PointLight").gameObject;
	}

	//--------------------
	// ●関数
	//--------------------
	public void OnDamage()
	{
		m_IsDamage = true;
	}

	public void OnDeath()
	{
		// 即死させる
		m_HP = PlayerHP.Die;
	}

	/// <summary>
	/// Burning Grass calls this on every physics step the player stays inside its trigger.
	/// </summary>
	public void OnHitFire()
	{
		// NoFire -> Fire
		// Fire   -> Fire
		// Die    -> Die
		if( m_HP != PlayerHP.Die )
		{
			m_HP = PlayerHP.Fire;
		}
	}

	// HPを自然回復する。
	private void HealHP()
	{
		// Any state other than NoFire resets the timer. Recovery therefore needs m_HealTimeMax
		// seconds of NoFire without a relight in between.
		if( m_HP != PlayerHP.NoFire )
		{
			m_HealTimeNow = 0.0f;
			return;
		}
		else
		{
			// Time.deltaTime accumulates per frame; at 60 frames per second, about 600 frames
			// reach the default 10 s.
			m_HealTimeNow += Time.deltaTime;
			if( m_HealTimeNow >= m_HealTimeMax )
			{
				m_HealTimeNow	= 0.0f;
				// 回復
				m_HP			= PlayerHP.Fire;
			}
		}
	}

	/// <summary>
	/// Several OnDamage calls in one frame count as a single hit, because only the flag is read and
	/// it is cleared afterwards.
	/// </summary>
	private void CalcDamage()
	{
		// ダメージコールバックが呼ばれたら、HPを減らす。
		if( m_IsDamage )
		{
			// Fire    -> NoFire
			// NoFire  -> Die
			if( m_HP == PlayerHP.Fire )
			{
				m_HP = PlayerHP.NoFire;
			}
			else
			{
				m_HP = PlayerHP.Die;
			}

			// ダメージモーションを再生する。
			GetComponentInChildren<Animator>().SetTrigger("TakeDamage");

			// ダメージSEを再生する。
			SEManager.Instance.PlayOneShot3D(SETable.Instance.m_Player_Damage, transform.position);
		}
		// 次フレームに進む。
		m_IsDamage = false;
	}

	/// <summary>
	/// The Animator's isDead bool records that the death animation has started. The trigger
	/// therefore fires once, although this check runs every frame while dead.
	/// </summary>
	private void CheckDie()
	{
		// 死亡していたら、オブジェクトを破棄する。
		if( m_HP == PlayerHP.Die )
		{
			// 指定時間（秒）経過後にオブジェクト破棄
			Destroy( gameObject, m_DestroyTimeMax );

			// 初見の「死」
			if(!GetComponentInChildren<Animator>().GetBool("isDead") )
			{
				//死亡モーションを再生する。
				GetComponentInChildren<Animator>().SetBool("isDead", true);
				GetComponentInChildren<Animator>().SetTrigger( "isKilled" );
			}
		}
	}

	/// <summary>
	/// Healing runs before damage, so a frame that both completes recovery and takes a hit ends at
	/// NoFire rather than Die. m_IsFire is derived after damage, so flames and Grass see this
	/// frame's HP.
	/// </summary>
	private void UpdateHP()
	{
		HealHP();
		CalcDamage();
		m_IsFire = m_HP == PlayerHP.Fire;
		CheckDie();
	}

	/// <summary>
	/// Every Fire and SmokeSpawner under the player is switched to match m_IsFire; they are found
	/// anew on each call.
	/// </summary>
	private void UpdateFire()
	{
		// 炎が付属しているオブジェクトの状態を更新する。
		var fires = gameObject.GetComponentsInChildren<Fire>();
		foreach(var fire in fires)
		{
			fire.enabled = m_IsFire;
		}

		// 煙の状態を更新する。
		var smokeSpawners = gameObject.GetComponentsInChildren<SmokeSpawner>();
		foreach (var smokeSpawner in smokeSpawners)
		{
			smokeSpawner.enabled = m_IsFire;
		}
	}

	private void UpdateMoveDir()
	{
		m_MoveDir = 0f;
		if( GameInput.GetKey( GameInput.Key.Left ) )
		{
			m_MoveDir = -1f;
		}
		
		// This check runs second, so holding both keys moves right.
		if( GameInput.GetKey( GameInput.Key.Right ) )
		{
			m_MoveDir = 1f;
		}
	}

	private void UpdateObjDir()
	{
		// While carrying, facing is frozen even if the player walks the other way.
		if( m_PlayerHand.m_IsHaving ) { return; }

		// 移動している時だけ方向を更新する。
		if( m_MoveDir != 0 )
		{
			m_ObjDir = (int)m_MoveDir;
		}
	}

	/// <summary>
	/// Facing right sets root yaw 0 and mesh yaw 120; facing left sets 180 and 240, so the mesh
	/// stays 120 degrees from the root either way. The light's local z is forced negative when
	/// facing right and positive when facing left.
	/// </summary>
	private void UpdatePartsDir()
	{
		// 向きが右のとき
		if( m_ObjDir == 1 )
		{
			// 回転ベクトルを上下方向へ限定する。
			gameObject.transform.rotation = Quaternion.Euler( Vector3.up * 0 );
			m_Mesh.transform.rotation     = Quaternion.Euler( Vector3.up * 120 );

			// ライトをプレイヤーの背後につける。
			m_PointLight.transform.SetLocalPositionZ(-Mathf.Abs(m_PointLight.transform.localPosition.z));
		}
		// 向きが左のとき
		else
		{
			// 回転ベクトルを上下方向へ限定する。
			gameObject.transform.rotation = Quaternion.Euler( Vector3.up * 180 );
			m_Mesh.transform.rotation     = Quaternion.Euler( Vector3.up * 240 );

			// ライトをプレイヤーの背後につける。
			m_PointLight.transform.SetLocalPositionZ(Mathf.Abs(m_PointLight.transform.localPosition.z));
		}
	}

	/// <summary>
	/// m_IsJump is recomputed every frame. It is true only on the frame the jump key goes down
	/// while GroundCheck reports ground.
	/// </summary>
	private void Jump()
	{
		// ジャンプ開始したかどうか
		m_IsJump = false;

		// 接地していないとジャンプできない
		if( !m_GroundCheck.m_IsGround ) { return; }

		if( GameInput.GetKeyDown( GameInput.Key.Jump ) )
		{
			m_IsJump = true;
			
			// ジャンプモーションを再生する。
			GetComponentInChildren<Animator>().SetTrigger("JumpTrigger");
		}
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateHP();
		UpdateFire();
		UpdateMoveDir();
		UpdateObjDir();
		UpdatePartsDir();
		Jump();

		// SEを再生する。
		if (m_IsJump)
		{
			SEManager.Instance.PlayOneShot2D(SETable.Instance.m_Player_Jump);
		}

		// 着地を検知する。
		m_IsGroundTrigger = !m_IsGroundOld && m_GroundCheck.m_IsGround;
		m_IsGroundOld     =  m_GroundCheck.m_IsGround;

		if (m_IsGroundTrigger)
		{
			SEManager.Instance.PlayOneShot3D(SETable.Instance.m_Player_Land, transform.position);
		}
	}

	void FixedUpdate()
	{
		// ジャンプ
		if( m_IsJump )
		{
			// A jump replaces the whole velocity with straight up at m_JumpSpeed / 50. For
			// example, 10 gives 0.2. The next line then overwrites the horizontal part.
			m_RigidBody.velocity = Vector3.up * m_JumpSpeed / 50;
		}

		// 移動
		float moveSpeedScale = m_PlayerHand.m_IsHaving ? 0.75f : 1f;
		// Horizontal speed is direction × m_MoveSpeed × scale, so 10 × 0.75 gives 7.5 while
		// carrying. Vertical and depth velocity are kept from physics or from the jump above.
		m_RigidBody.velocity = new Vector3(m_MoveDir * m_MoveSpeed * moveSpeedScale, m_RigidBody.velocity.y, m_RigidBody.velocity.z);
	}
}
