/*
 * Asks the parent Enemy to turn on every physics step in which a Block, MoveBlock, Player or Enemy
 * tagged collider overlaps this trigger; the Enemy's cooldown limits how often it actually turns.
 */
using UnityEngine;

public class EnemyHand : MonoBehaviour {

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () 
	{
	
	}

	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag.CompareTo("Block") == 0 
			|| collider.gameObject.tag.CompareTo("MoveBlock") == 0
			|| collider.gameObject.tag.CompareTo("Player") == 0
			|| collider.gameObject.tag.CompareTo("Enemy") == 0)
		{
			GetComponentInParent<Enemy >().FlipDir();
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () 
	{
	}
}
