/*
 * Latches whether a Player, Enemy or burning Grass collider overlaps this trigger; the flag stays
 * set until the owning CoolEnemy calls ResetFlag after each physics step.
 */
using UnityEngine;

public class CoolEnemyDetect : MonoBehaviour {

	[Header("索敵範囲にあついものが入ったか。")]
	public bool m_IsHitHot = false;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () 
	{
	}

	/// <summary>
	/// フラグのリセット。
	/// </summary>
	public void ResetFlag()
	{
		m_IsHitHot = false;
	}

	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag.CompareTo("Player") == 0
			|| collider.gameObject.tag.CompareTo("Enemy") == 0
			|| (collider.gameObject.tag.CompareTo("Grass") == 0 && collider.GetComponent<Grass>().IsFire()))
		{
			m_IsHitHot = true;
		}
	}
}
