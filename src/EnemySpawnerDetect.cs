/*
 * Reports whether a Player, Enemy, CoolEnemy or MoveBlock tagged collider overlaps this trigger.
 * The flag is cleared every FixedUpdate and set again by OnTriggerStay, so it reflects only the
 * latest physics step.
 */
using UnityEngine;

public class EnemySpawnerDetect : MonoBehaviour {

	[Header("デバッグ表示用。オブジェクトに衝突しているか。")]
	public bool m_IsHitObject = false;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () 
	{
	}

	/// <summary>
	/// 物理処理
	/// </summary>
	void FixedUpdate()
	{
		m_IsHitObject = false;
	}

	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag.CompareTo("Player") == 0
			|| collider.gameObject.tag.CompareTo("Enemy") == 0
			|| collider.gameObject.tag.CompareTo("CoolEnemy") == 0
			|| collider.gameObject.tag.CompareTo("MoveBlock") == 0)
		{
			m_IsHitObject = true;
		}
	}
}
