/*
 * Lets the player pick up and carry blocks tagged MoveBlock. While the hand key is held the hand's
 * trigger is on, and the first block it touches is reparented under the hand with physics switched
 * off. Releasing the key, or the player or the block leaving the ground, puts the block back. A
 * held block is a collider child plus its parent, and the parent must carry a Rigidbody and a
 * child named GroundCheck. Player reads m_IsHaving to slow movement and freeze facing.
 */
using UnityEngine;


public class PlayerHand : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	private Player m_Player;						// コンポーネントのキャッシュ。
	private BoxCollider   m_Collider;					// コンポーネントのキャッシュ。
	private GroundCheck   m_PlayerGroundCheck;			// コンポーネントのキャッシュ。
	private GroundCheck   m_MoveBlockGroundCheck;		// コンポーネントのキャッシュ。

	private GameObject m_MoveBlockList;					// 持ち下ろしたオブジェクトを戻す親。
	private GameObject m_MoveBlockParent;               // 子として引っぺがしているオブジェクト。
	private GameObject m_MoveBlockChild;                // 子として引っぺがしているオブジェクト。

	public  bool       m_InputHand;						// 判定を有効にしているか。
	public  bool       m_IsHaving;						// 物を持ち上げているか。

	//--------------------
	// ●関数
	//--------------------

	// Use this for initialization
	void Start ()
	{
		m_InputHand = false;
		m_IsHaving = false;
		m_Player         = transform.parent.gameObject.GetComponent<Player>();
		m_Collider        = gameObject.GetComponent<BoxCollider>();
		var parent	    = transform.parent.gameObject;
		var playerGroundCheck = parent.transform.FindChild("GroundCheck").gameObject;
		m_PlayerGroundCheck  = playerGroundCheck.GetComponent<GroundCheck>();
		m_MoveBlockGroundCheck = null;
		m_MoveBlockList = GameObject.Find("MoveBlockList");
		m_MoveBlockParent  = m_MoveBlockChild = null;
	}

	// Update is called once per frame
	void Update ()
	{
		// 持った状態の入力を取得する。
		m_InputHand = GameInput.GetKey( GameInput.Key.Hand );
		// The trigger exists only while the key is held, so blocks touched at other times are
		// ignored.
		m_Collider.enabled = m_InputHand;

		// 持つのを止めた。
		if( m_IsHaving && !m_InputHand )
		{
			OnEndHaving();
		}

		// 物が落ちた。
		if ( m_IsHaving )
		{
			// Both the player's and the block's GroundCheck must report ground, and either one
			// losing contact drops the block. m_MoveBlockGroundCheck is always set whenever
			// m_IsHaving is true.
			bool isFall = !m_PlayerGroundCheck.m_IsGround || !m_MoveBlockGroundCheck.m_IsGround;

			if( isFall )
			{
				OnEndHaving();
			}
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		// 当たり判定はMoveBlockのみ受け付ける。
		if (!collider.gameObject.CompareTag("MoveBlock") ) { return; }

		// 当たり判定でアイテムを持つ。
		OnStartHaving(collider);
	}

	// 持ち上げる。
	void OnStartHaving( Collider collider )
	{
		// 既に持っていれば持ち上げない。
		if( m_IsHaving ) { return; }

		// 持ち上げた。
		m_IsHaving   = true;

		// 持ち上げるオブジェクトをメンバに登録する。
		m_MoveBlockChild  = collider.gameObject;
		// The touched collider's parent is the block's root, and both are moved under the hand.
		m_MoveBlockParent = m_MoveBlockChild.transform.parent.gameObject;

		// 持ち上げたオブジェクトの親子関係を付け替える。
		m_MoveBlockParent.transform.parent = transform;
		m_MoveBlockChild.transform.parent  = transform;

		// 操作に追随させる為、物理演算をしないようにする。
		m_MoveBlockParent.GetComponent<Rigidbody>().isKinematic = true;

		// 地上判定を登録する。
		var moveBlockGroundCheck = m_MoveBlockParent.transform.FindChild("GroundCheck").gameObject;
		m_MoveBlockGroundCheck  = moveBlockGroundCheck.GetComponent<GroundCheck>();
	}

	// 持ち上げるのを止める。
	void OnEndHaving()
	{
		// 持ち下ろした。
		m_IsHaving    = false;

		// 物理演算を復帰する。
		m_MoveBlockParent.transform.parent = m_MoveBlockList.transform;
		// The parent is first returned under the MoveBlockList object, then the child is
		// reattached under it. This rebuilds the block's own hierarchy before physics resumes.
		m_MoveBlockChild.transform.parent  = m_MoveBlockParent.transform;
		m_MoveBlockParent.GetComponent<Rigidbody>().isKinematic = false;

		// 地上判定を初期化する。
		m_MoveBlockParent    = null;
		m_MoveBlockChild     = null;
		m_MoveBlockGroundCheck = null;
	}
}
