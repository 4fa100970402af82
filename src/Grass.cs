/*
 * Tracks whether a grass tile is burning and spreads fire through trigger contacts. A burning
 * player or an Enemy ignites it, a CoolEnemy puts it out, and a burning tile relights the player.
 * After 30 frames alight it also ignites touching grass. FixedUpdate shows smoke and fire only
 * while the tile's area is the current one, the tile burns, and no MoveBlock touched it in the
 * last physics step.
 */
using UnityEngine;

//--------------------------------------------------
// ■草のクラス。
//--------------------------------------------------
public class Grass : MonoBehaviour
{
	//--------------------
	// ●メンバ
	//--------------------
	public  bool     m_IsStepOn;
	private bool     m_IsFire;
	private int      m_FireTimer;
	public  bool     m_IsHitMoveBlock;
	// Scene上のオブジェクト
	private SmokeSpawner[] m_SmokeSpawner;
	private Fire           m_Fire;

	[Header("所属するエリア。")]
	public int m_Area = -1;

	//--------------------
	// ●関数
	//--------------------
	public bool IsFire()
	{
		return m_IsFire;
	}

	// Use this for initialization
	void Start () {
		m_IsHitMoveBlock = false;

		m_SmokeSpawner = GetComponentsInChildren<SmokeSpawner>();
		m_Fire = GetComponent<Fire>();
		
	}

	/// <summary>
	/// Any entering collider not tagged Grass or Block marks the tile as stepped on; nothing in
	/// this class clears the flag.
	/// </summary>
	void OnTriggerEnter( Collider collider )
	{
		// RayGround対策
		if( ( collider.tag != "Grass" ) && ( collider.tag != "Block" ) )
		{
			m_IsStepOn = true;
		}
	}

	void OnTriggerStay(Collider collider)
	{
		// 草が燃えている時に、プレイヤーに飛び火した時
		if ( m_IsFire )
		{
			if ( collider.gameObject.CompareTag("Player") )
			{
				//プレイヤーに飛び火
				collider.gameObject.GetComponent<Player>().OnHitFire();
			}
		}
		// プレイヤーが火に当たった時か、ホットエネミーが触れた時
		else
		{
			// This branch runs only when the tile is not burning. Once lit, the tile relights the
			// player on each later stay instead.
			if ( collider.gameObject.CompareTag("Player") && collider.gameObject.GetComponent<Player>().m_IsFire )
			{
				Fire();
			}

			if ( collider.gameObject.CompareTag("Enemy") )
			{
				Fire();
			}

		}

		// 草が燃えているかつクールエネミーが触れた時
		if ( m_IsFire && ( collider.gameObject.CompareTag("CoolEnemy") ) )
		{
			UnFire();
		}

		// 草が30フレーム燃えたら
		// かつ Tagが草なら
		if ( m_IsFire && ( m_FireTimer >= 30 )
			&& ( collider.gameObject.CompareTag("Grass")) )
		{
			// m_FireTimer counts rendered frames in Update, so the 30-frame delay depends on frame
			// rate. A neighbour that is already burning is left alone.
			var grass = collider.GetComponent<Grass>();
			if ( !grass.IsFire() ) grass.Fire();
		}


		if ( collider.gameObject.CompareTag("MoveBlock") )
		{
			// Trigger callbacks run after FixedUpdate within a physics step, so the next
			// FixedUpdate reads this flag and then clears it.
			m_IsHitMoveBlock = true;
		}
		
	}

	void FixedUpdate()
	{
		if (AreaManager.Instance.m_AreaNow != m_Area)
		{
			foreach (var smokeSpawner in m_SmokeSpawner) smokeSpawner.enabled = false;
			
			m_Fire.enabled = false;
			// Returning early keeps m_IsHitMoveBlock as it is. The burning state itself continues
			// while its smoke and fire are hidden.
			return;
		}
		else
		{
			foreach (var smokeSpawner in m_SmokeSpawner) smokeSpawner.enabled = m_IsFire && !m_IsHitMoveBlock;

			// Fire follows the first spawner's state, so at least one SmokeSpawner child is
			// required.
			m_Fire.enabled = m_SmokeSpawner[0].enabled;
		}

		m_IsHitMoveBlock = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// 燃えているとき
		if ( m_IsFire ) m_FireTimer++;

		// 消火された時
		else            m_FireTimer = 0;

	}

	public void Fire()
	{
		m_IsFire = true;
	}

	public void UnFire()
	{
		m_IsFire = false;
	}

}
