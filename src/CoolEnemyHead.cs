/*
 * Destroys the parent CoolEnemy through OnHitHead when a CoolEnemy or MoveBlock tagged collider
 * enters this trigger.
 */
using UnityEngine;

public class CoolEnemyHead : MonoBehaviour {

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () 
	{
	
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag.CompareTo("CoolEnemy") == 0)
		{
			// GetComponentInParent checks this object itself before walking up the hierarchy.
			GetComponentInParent<CoolEnemy>().OnHitHead();
		}

		if (collider.gameObject.tag.CompareTo("MoveBlock") == 0)
		{
			GetComponentInParent<CoolEnemy>().OnHitHead();
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () 
	{
	}
}
