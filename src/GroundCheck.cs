/*
 * Counts overlapping colliders tagged Block, MoveBlock or SmokeSwitch through enter and exit
 * triggers. Once per physics step it turns that count into m_IsGround. Player and PlayerHand read
 * this flag.
 */
using UnityEngine;

//--------------------------------------------------
// ■地面に接触しているかを判定するクラス。
// 　当たり判定を持つオブジェクトの子に配置する。
//--------------------------------------------------
public class GroundCheck : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	public bool m_IsGround;                        // 地面に接触しているか。
	/// <summary>
	/// A counter rather than a bool keeps the flag true while the object spans two blocks and
	/// leaves only one of them.
	/// </summary>
	public int m_EnterCount;                       // 地面に触れているオブジェクトの数。

	//--------------------
	// ●関数
	//--------------------

	void Start () {
		m_IsGround = false;
		m_EnterCount = 0;
	}

	private void FixedUpdate()
	{
		if (m_EnterCount == 0)
		{
			m_IsGround = false;
		}
		else if (m_EnterCount > 0)
		{
			m_IsGround = true;
		}
		else
		{
			// A negative count only logs and leaves m_IsGround unchanged from the previous step.
			Debug.Log("GroundCheck EnterCount is invalid.");
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		// 地面の一部なら、地面に接触中。
		if (collider.gameObject.CompareTag("Block")
			|| collider.gameObject.CompareTag("MoveBlock")
			|| collider.gameObject.CompareTag("SmokeSwitch"))
		{
			m_EnterCount++;
		}
	}

	void OnTriggerExit(Collider collider)
	{
		// 地面の一部なら、接触数を減らす。
		if (collider.gameObject.CompareTag("Block")
			|| collider.gameObject.CompareTag("MoveBlock")
			|| collider.gameObject.CompareTag("SmokeSwitch"))
		{
			m_EnterCount--;
		}
	}
}
