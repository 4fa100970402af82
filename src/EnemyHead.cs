/*
 * Destroys the parent Enemy through OnHitHead when a Player, Enemy or MoveBlock tagged collider
 * enters this trigger; only OnTriggerEnter is handled, so staying inside does not repeat it.
 */
using UnityEngine;

public class EnemyHead : MonoBehaviour {

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () 
	{
	
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag.CompareTo("Player") == 0)
		{
			GetComponentInParent<Enemy >().OnHitHead();
		}

		if (collider.gameObject.tag.CompareTo("Enemy") == 0)
		{
			GetComponentInParent<Enemy >().OnHitHead();
		}

		if (collider.gameObject.tag.CompareTo("MoveBlock") == 0)
		{
			GetComponentInParent<Enemy >().OnHitHead();
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () 
	{
	}
}
