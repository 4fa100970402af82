/*
 * Drives the player's Animator in FixedUpdate from gameplay input and from state found under the
 * parent object. It sets run speed and arrow press, whether the hand is holding something, whether
 * input opposes facing, grounded and falling flags, an idle trigger after long standing, and
 * distance to the ground. Horizontal input becomes -1, 0 or 1. PlayStep plays the walk sound at
 * this position.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]

public class PlayerAnim : MonoBehaviour {

	// 各パラメータのAnimator上のハッシュ値化
	static int idleState = Animator.StringToHash("Base.Idle");

	[System.NonSerialized]
	private Animator anim;							// アニメーターコンポーネントへの参照
	
	// アニメーター用変数
	int nTime;
	float speedHrz;
	RaycastHit hit;
	float distanceToGround;
	AnimatorStateInfo currentBaseState;		// 現在のステート状態を保存する参照

	// Use this for initialization
	void Start () 
	{
		// 各参照の初期化
		anim = GetComponent<Animator> ();

		// 放置タイマー
		nTime = 0;

		hit = new RaycastHit ();
	}
	
	void FixedUpdate () 
	{
		// キー入力取得
		{
			// Left is checked first, so holding both directions gives -1.
			if (GameInput.GetKey (GameInput.Key.Left) == true) {
				speedHrz = -1.0f;
			} else if (GameInput.GetKey (GameInput.Key.Right) == true) {
				speedHrz = 1.0f;
			} else {
				speedHrz = 0.0f;
			}
		}

		// 現在のステートをセット
		currentBaseState = anim.GetCurrentAnimatorStateInfo (0);

		// Animator更新
		UpdateRun ();
		UpdateGrab ();
		UpdateJump ();
		UpdateLookAround ();
		UpdateDistToGround ();
	}

	void UpdateRun()
	{
		// Speed is only ever 0 or 1, since speedHrz is -1, 0 or 1.
		anim.SetFloat("Speed", Mathf.Abs(speedHrz));

		// 方向キー入力で運動
		if (GameInput.GetKey (GameInput.Key.Left) == true || GameInput.GetKey (GameInput.Key.Right) == true) {
			anim.SetBool ("isArrowPress", true);
		} else {
			anim.SetBool("isArrowPress", false);
		}
	}

	void UpdateGrab()
	{
		anim.SetBool("isGrab", transform.parent.GetComponentInChildren<PlayerHand>().m_IsHaving);

		// Compares the parent's quaternion y exactly to 1 (turned 180° about Y) or 0 (not turned
		// about Y). Example: y of 1 while pressing right sets isOpposite. With no horizontal
		// input, neither branch runs and the flag keeps its value.
		if(speedHrz > 0.0f && transform.parent.rotation.y == 1.0f || speedHrz < 0.0f && transform.parent.rotation.y == 0.0f)
			anim.SetBool("isOpposite", true);
		else if(speedHrz < 0.0f && transform.parent.rotation.y == 1.0f || speedHrz > 0.0f && transform.parent.rotation.y == 0.0f)
			anim.SetBool("isOpposite", false);
			
		anim.SetFloat("Debug", transform.parent.rotation.y);
	}

	void UpdateJump()
	{
		anim.SetBool("isGround", transform.parent.GetComponentInChildren<GroundCheck>().m_IsGround);

		// Downward speed faster than 0.1 counts as falling.
		if (transform.parent.GetComponentInChildren<Rigidbody>().velocity.y < -0.1f)
			anim.SetBool("isFalling", true);	// 落下中フラグオン
		else
			anim.SetBool("isFalling", false);	// 落下中フラグオフ
	}

	void UpdateLookAround()
	{
		if (currentBaseState.IsName("Idle"))
		{
			++nTime;		// 待機中なら回数加算
		}
		else
		{
			nTime = 0;		// 待機中でないならリセット
		}

		// Fires after more than 300 consecutive physics steps in Idle, about 6 seconds at Unity's
		// default 0.02 s step, then restarts the count.
		if (nTime > 300)
		{
			anim.SetTrigger("isIdle");		// トリガーセット
			nTime = 0;		// リセット
		}
	}

	void UpdateDistToGround()
	{
		// Raycastで足元の地面までの距離を測る
		if (Physics.Raycast(this.transform.position, Vector3.down, out hit))
		{
			anim.SetFloat("DistGround", hit.distance);
		}
	}

	void PlayStep()
	{
		SEManager.Instance.PlayOneShot3D (SETable.Instance.m_Player_Walk, transform.position);
	}
}
