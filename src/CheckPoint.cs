/*
 * Checkpoint that activates the first time the player enters its trigger. On activation it makes
 * its area the current one, tells the save data, destroys every Enemy- and CoolEnemy-tagged
 * object, starts the wall under the same parent, and plays a particle and a sound. While active,
 * its Fire component is enabled every frame, and a player staying inside gets OnHitFire.
 * OnGamePlayEnter sets the active flag from the current area and snaps the wall for areas already
 * reached.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
	[Header("有効かどうか。（到達したチェックポイントか）")]
	public bool m_IsActive;
	Fire m_Fire;
	Wall m_Wall;
	[Header("所属するエリア。")]
	public int m_Area = -1;
	[Header("カメラのオフセット。（ステージセレクト用）")]
	public Vector3 m_CameraOffset = Vector3.zero;
	[Header("Spawnオフセット。")]
	public Vector3 m_SpawnOffset = Vector3.zero;

	void Awake()
	{
		m_Fire = GetComponent<Fire>();
		// Requires a parent. The wall is searched for among the parent's children and may be
		// absent, so later uses check it.
		m_Wall = transform.parent.GetComponentInChildren<Wall>();
	}

	void Update()
	{
		m_Fire.enabled = m_IsActive;
	}

	public void OnGamePlayEnter()
	{
		// Example: with m_AreaNow at 2, checkpoints of areas 0 to 2 become active and area 3 stays
		// inactive.
		if(m_Area <= AreaManager.Instance.m_AreaNow) {
			m_IsActive = true;
			if(m_Wall) {
				m_Wall.CloseImm();
			}
		}
		else {
			m_IsActive = false;
		}
	}

	//--------------------------------
	void OnTriggerEnter(Collider collider)
	{
		// Only the first entry counts. Re-entering an active checkpoint changes nothing here.
		if(m_IsActive) {
			return;
		}
	
		if(collider.gameObject.CompareTag("Player")) {
			m_IsActive = true;
			AreaManager.Instance.m_AreaNow = m_Area;
			SaveData.Instance.OnAreaReached();

			//Enemyを削除する
			GameObject[] enemyList = GameObject.FindGameObjectsWithTag("Enemy");
			foreach( var enemy in enemyList ) {
				Destroy(enemy);
			}
			GameObject[] coolEnemyList = GameObject.FindGameObjectsWithTag("CoolEnemy");
			foreach( var enemy in coolEnemyList ) {
				Destroy(enemy);
			}

			// 壁を動かす。
			if(m_Wall) {
				m_Wall.OnCheckPointEnter();
			}

			// チェックポイント到達パーティクル。
			GameObject obj = GameObject.Instantiate(ParticleTable.Instance.m_CheckPoint_Enter);
			obj.transform.position = transform.position;

			// チェックポイント到達SE。
			SEManager.Instance.PlayOneShot3D(SETable.Instance.m_CheckPoint, transform.position);
		}
	}

	void OnTriggerStay(Collider collider)
	{
		if(m_IsActive) {
			if(collider.gameObject.CompareTag("Player")) {
				collider.gameObject.GetComponent<Player>().OnHitFire();
			}
		}
	}
}
