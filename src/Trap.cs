/*
 * On contact, kills a player or makes an enemy explode, chosen by tag; an object with the Player,
 * Enemy or CoolEnemy tag must carry the matching component.
 */
using UnityEngine;

public class Trap : MonoBehaviour {

	void Start () {

	}

	void Update () {

	}

	void OnCollisionEnter( Collision collision ) {

        if (collision.gameObject.CompareTag("Player"))
            collision.gameObject.GetComponent<Player>().OnDeath();

        if (collision.gameObject.CompareTag("Enemy"))
            collision.gameObject.GetComponent<Enemy>().Explosion();

        if (collision.gameObject.CompareTag("CoolEnemy"))
            collision.gameObject.GetComponent<CoolEnemy>().Explosion();
    }
}
