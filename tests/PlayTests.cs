using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Play
{
	static GameObject EnemyPrefab(bool hot)
	{
		var spawner = GameObject.Find(hot ? "HotSpawnPoint" : "CoolSpawnPoint").GetComponentInChildren<EnemySpawner>();
		return hot ? spawner.m_HotPrefab : spawner.m_CoolPrefab;
	}

	/// <summary>An enemy from its spawner's prefab, facing left unless told otherwise.</summary>
	static GameObject Spawn(bool hot, float x, float y = 0.5f, float dir = -1)
	{
		var enemy = Object.Instantiate(EnemyPrefab(hot));
		enemy.transform.position = new Vector3(x, y, 0);
		if (hot) enemy.GetComponent<Enemy>().OnSpawnBySpawner(dir); else enemy.GetComponent<CoolEnemy>().OnSpawnBySpawner(dir);
		return enemy;
	}

	// Job 3: walking both ways, the facing, jumping only from the ground, and what follows the player.
	[Fact]
	public void PlayerWalksTurnsAndJumpsOnlyFromTheGround()
	{
		NewGame();
		Run("Right 15");
		Assert.True(ThePlayer.transform.position.x > 4);
		Assert.Equal(0f, ThePlayer.transform.rotation.y);
		var animator = ThePlayer.GetComponentInChildren<Animator>();
		Assert.True(animator.GetBool("isArrowPress") && animator.GetBool("isGround"));
		Assert.Equal(1f, animator.GetFloat("Speed"));
		Assert.Equal(ThePlayer.transform.position, Object.FindObjectOfType<Listener_InGame>().transform.position);
		float x = ThePlayer.transform.position.x;
		Run("Left 10");
		Assert.True(ThePlayer.transform.position.x < x - 2);
		Assert.Equal(1f, ThePlayer.transform.rotation.y);
		Run("none 30");
		Assert.Equal(ThePlayer.transform.position.x, GameObject.FindGameObjectWithTag("MainCamera").transform.position.x, 1);

		Run("A 1", "none 10");
		Assert.Contains("SE_Player_Jump", Engine.Played);
		Assert.False(ThePlayer.GetComponentInChildren<GroundCheck>().m_IsGround);
		float y = ThePlayer.transform.position.y;
		Assert.True(y > 2);
		Run("A 1", "none 1");
		Assert.DoesNotContain("SE_Player_Jump", Engine.Played);
		Run("none 60");
		Assert.Contains("SE_Player_Land", Engine.Played);
		Assert.Equal(1f, ThePlayer.transform.position.y, 3);
	}

	// Job 4: B at the MoveBlock lifts it; the walk is slower and the facing kept; letting go, or the
	// block leaving the ground, puts it down.
	[Fact]
	public void PlayerCarriesTheMoveBlock()
	{
		NewGame();
		Teleport(25);
		Run("Right 20");
		Assert.Equal(27f, ThePlayer.transform.position.x, 2);
		var root = GameObject.Find("MoveBlockRoot");
		Run("Right+B 2");
		Assert.True(ThePlayer.GetComponentInChildren<PlayerHand>().m_IsHaving);
		Assert.Same(ThePlayer.transform.FindChild("PlayerHand"), root.transform.parent);
		Run("Left+B 12");
		Assert.Equal(27f - 7.5f * 10 / 30, ThePlayer.transform.position.x, 1);
		Assert.Equal(0f, ThePlayer.transform.rotation.y);
		Assert.Equal(ThePlayer.transform.position.x + 1, root.transform.position.x, 2);
		Run("none 10");
		Assert.False(ThePlayer.GetComponentInChildren<PlayerHand>().m_IsHaving);
		Assert.Same(GameObject.Find("MoveBlockList").transform, root.transform.parent);
		Assert.False(root.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0.5f, root.transform.position.y, 2);

		Run("Right+B 4", "B+A 1", "B 2");
		Assert.False(ThePlayer.GetComponentInChildren<PlayerHand>().m_IsHaving);

		// Carried out past the ledge's end, the block is put down and falls; the player stays on the ledge.
		var block = GameObject.FindGameObjectsWithTag("MoveBlock").Single(b => b.transform.position.x == 61.5f).transform;
		Run("none 30");
		Teleport(59.5f, 3.7f);
		Run("Right 10", "Right+B 2");
		Assert.True(ThePlayer.GetComponentInChildren<PlayerHand>().m_IsHaving);
		Run("Right+B 6");
		Assert.False(ThePlayer.GetComponentInChildren<PlayerHand>().m_IsHaving);
		Run("none 30");
		Assert.Equal(0.5f, block.position.y, 2);
		Assert.Equal(3.7f, ThePlayer.transform.position.y, 2);
	}

	// Job 5: a hit puts the flame out and a second kills; the flame comes back after 10 s; the dead
	// player goes after 3 s and play starts again in that area.
	[Fact]
	public void FlameGoesOutComesBackAndDeathRestartsTheArea()
	{
		NewGame();
		Teleport(3);
		ThePlayer.OnDamage();
		Run("none 1");
		Assert.Equal(PlayerHP.NoFire, ThePlayer.m_HP);
		Assert.Contains("SE_Player_Damage", Engine.Played);
		Assert.False(ThePlayer.GetComponent<Fire>().enabled);
		Assert.False(ThePlayer.GetComponentInChildren<SmokeSpawner>().enabled);
		Assert.All(ThePlayer.GetComponentsInChildren<Light>().Where(l => l.gameObject.name == "Light"), l => Assert.False(l.enabled));
		Run("none 290");
		Assert.Equal(PlayerHP.NoFire, ThePlayer.m_HP);
		Run("none 20");
		Assert.Equal(PlayerHP.Fire, ThePlayer.m_HP);
		Assert.True(ThePlayer.GetComponent<Fire>().enabled && ThePlayer.GetComponentInChildren<SmokeSpawner>().enabled);

		ThePlayer.OnDamage();
		Run("none 1");
		ThePlayer.OnDamage();
		Run("Right 2");
		Assert.Equal(PlayerHP.Die, ThePlayer.m_HP);
		Assert.True(ThePlayer.GetComponentInChildren<Animator>().GetBool("isDead"));
		Assert.False(GameInput.GetKey(GameInput.Key.Right));
		Run("none 84");
		Assert.Single(ObjectManager.Instance.m_Player);
		Run("none 10");
		Assert.Equal(InGame.State.GamePlay, InGame.Instance.m_State);
		Assert.Equal(new Vector3(0, 1, 0), ThePlayer.transform.position);
		Assert.Equal(PlayerHP.Fire, ThePlayer.m_HP);
	}

	// Damage wins over a heal in the same frame; healing starts only from NoFire; a lit checkpoint heals.
	[Fact]
	public void DamageBeatsHealAndCheckPointsHeal()
	{
		NewGame();
		Teleport(3);
		ThePlayer.OnHitFire();
		ThePlayer.OnDamage();
		Run("none 1");
		Assert.Equal(PlayerHP.NoFire, ThePlayer.m_HP);
		ThePlayer.m_HealTimeNow = 9.99f;
		ThePlayer.OnDamage();
		Run("none 1");
		Assert.Equal(PlayerHP.NoFire, ThePlayer.m_HP);
		ThePlayer.OnDamage();
		Run("none 1");
		ThePlayer.m_HealTimeNow = 9.99f;
		Run("none 1");
		Assert.Equal(PlayerHP.Die, ThePlayer.m_HP);
		Assert.Equal(0f, ThePlayer.m_HealTimeNow);

		Run("none 100");
		Assert.Equal(new Vector3(0, 1, 0), ThePlayer.transform.position);
		ThePlayer.OnDamage();
		Run("none 1");
		Assert.Equal(PlayerHP.NoFire, ThePlayer.m_HP);
		Run("none 1");
		Assert.Equal(PlayerHP.Fire, ThePlayer.m_HP);
	}

	// Job 6: a checkpoint lights, sets and saves the area, removes the enemies, closes its wall and
	// plays its effect and sound; the music follows the area.
	[Fact]
	public void CheckPointSetsTheAreaAndTheMusicFollows()
	{
		NewGame();
		Assert.Contains("bgm BGM_Field_Hot", Host.Status());
		Teleport(33);
		Run("Right 10");
		Assert.Equal(1, AreaManager.Instance.m_AreaNow);
		Assert.Equal(1, PlayerPrefs.GetInt("Area", 0));
		Assert.Contains("SE_CheckPoint", Engine.Played);
		Assert.NotNull(GameObject.Find("Particle_CheckPoint_Enter(Clone)"));
		var checkPoint = ObjectManager.Instance.m_CheckPoint[1].m_CheckPoint;
		Assert.True(checkPoint.m_IsActive && checkPoint.GetComponent<Fire>().enabled);
		Run("none 30");
		Assert.Equal(3f, GameObject.Find("Area1").transform.FindChild("Wall").localPosition.y, 2);
		Assert.Contains("bgm BGM_Field_Normal", Host.Status());

		Run("none 100");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
		Teleport(73.5f);
		Run("Right 10");
		Assert.Equal(2, AreaManager.Instance.m_AreaNow);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Contains("bgm BGM_Field_Cold", Host.Status());
	}

	// Job 7: the hot spawner's enemies, their turns, the stomp; the cool enemy walks to heat and
	// explodes on the player, who is rekindled walking into a hot enemy's back; the trap kills.
	[Fact]
	public void EnemiesSpawnWalkAndExplode()
	{
		NewGame();
		Teleport(36);
		Run("none 2");
		Teleport(59, 3.7f);
		Run("none 100");
		var spawner = GameObject.Find("HotSpawnPoint").GetComponentInChildren<EnemySpawner>();
		Assert.Equal(0, spawner.transform.childCount);
		Teleport(51.5f);
		Run("none 100");
		Assert.Equal(1, spawner.transform.childCount);
		Assert.Contains("SE_HotEnemy_Spawn", Engine.Played);
		Run("none 200");
		Assert.Equal(2, spawner.transform.childCount);
		Run("none 100");
		Assert.Equal(2, spawner.transform.childCount);
		var enemy = Enumerable.Range(0, 2).Select(spawner.transform.GetChild).First(e => e.position.x < 55 || e.position.x > 63);

		var turner = Spawn(true, 34.5f);
		Run("none 20");
		Assert.Equal(0f, turner.transform.rotation.y);
		Assert.True(turner.transform.position.x > 33.5f);

		Teleport(enemy.position.x, 2.1f);
		Run("none 2");
		Assert.Equal(1, spawner.transform.childCount);
		Assert.Contains("SE_HotEnemy_Explosion", Engine.Played);

		Teleport(76);
		Run("none 2");
		Teleport(85);
		Run("none 120");
		Assert.Equal(PlayerHP.NoFire, ThePlayer.m_HP);
		Assert.Contains("SE_CoolEnemy_Explosion", Engine.Played);
		Teleport(105);
		Spawn(true, 107, 0.5f, 1);
		Run("Right 20");
		Assert.Equal(PlayerHP.Fire, ThePlayer.m_HP);

		Teleport(47.5f);
		Run("Right 10");
		Assert.Equal(PlayerHP.Die, ThePlayer.m_HP);
	}

	// A hot enemy rekindles the player; a cool enemy blows up a hot one; blocks and enemies landing
	// on heads explode them; the trap explodes enemies.
	[Fact]
	public void EnemiesMeetThePlayerEachOtherBlocksAndTheTrap()
	{
		NewGame();
		Teleport(15);
		ThePlayer.OnDamage();
		Run("none 1");
		var hot = Spawn(true, 17);
		Run("Right 20");
		Assert.Equal(PlayerHP.Fire, ThePlayer.m_HP);

		var cool = Spawn(false, hot.transform.position.x + 3, 0.5f, -1);
		Run("none 60");
		Assert.False(hot);
		Assert.False(cool);

		Teleport(3);
		hot = Spawn(true, 105, 3);
		Spawn(true, 105);
		cool = Spawn(false, 112, 3);
		Spawn(false, 112);
		Run("none 20");
		Assert.Equal(new[] { hot }, GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal(new[] { cool }, GameObject.FindGameObjectsWithTag("CoolEnemy"));

		GameObject.Find("MoveBlockRoot").transform.position = new Vector3(112, 3, 0);
		Run("none 20");
		Assert.Empty(GameObject.FindGameObjectsWithTag("CoolEnemy"));

		Spawn(false, 49, 2);
		Run("none 20");
		Assert.Empty(GameObject.FindGameObjectsWithTag("CoolEnemy"));
	}

	// A hot enemy turns at once, then not again until its cooldown has passed.
	[Fact]
	public void HotEnemyTurnWaitsForItsCooldown()
	{
		NewGame();
		var enemy = Spawn(true, 21, 0.5f, 1).GetComponent<Enemy>();
		Run("none 2");
		enemy.FlipDir();
		Run("none 2");
		Assert.Equal(1f, enemy.transform.rotation.y);
		Assert.True(enemy.m_FlipInterval > 0.8f);
		enemy.FlipDir();
		Run("none 2");
		Assert.Equal(1f, enemy.transform.rotation.y);
		Run("none 30");
		enemy.FlipDir();
		Run("none 2");
		Assert.Equal(0f, enemy.transform.rotation.y);
	}

	// GroundCheck counts the ground blocks it touches, so leaving one of two keeps it grounded.
	[Fact]
	public void GroundCheckCountsTwoBlocks()
	{
		NewGame();
		Teleport(19.8f);
		Run("none 2");
		var check = ThePlayer.GetComponentInChildren<GroundCheck>();
		Assert.Equal(2, check.m_EnterCount);
		Run("Right 4");
		Assert.Equal(1, check.m_EnterCount);
		Assert.True(check.m_IsGround);
	}

	// Job 8: the burning player lights grass, fire spreads to touching grass after 30 frames, a cool
	// enemy puts it out; it smokes only in the current area and not under the MoveBlock.
	[Fact]
	public void GrassLightsSpreadsSmokesAndGoesOut()
	{
		NewGame();
		var grass = GameObject.FindGameObjectsWithTag("Grass").Select(g => g.GetComponent<Grass>()).ToArray();
		Teleport(5);
		Run("none 2");
		Assert.True(grass[0].IsFire());
		Assert.False(grass[1].IsFire());
		Run("none 30");
		Assert.True(grass[1].IsFire());
		Assert.True(grass[0].GetComponentInChildren<SmokeSpawner>().enabled && grass[0].GetComponent<Fire>().enabled);

		AreaManager.Instance.m_AreaNow = 1;
		Run("none 2");
		Assert.False(grass[0].GetComponentInChildren<SmokeSpawner>().enabled || grass[0].GetComponent<Fire>().enabled);
		AreaManager.Instance.m_AreaNow = 0;

		ThePlayer.OnDamage();
		Run("none 1");
		Assert.Equal(PlayerHP.NoFire, ThePlayer.m_HP);
		Teleport(6);
		Run("none 2");
		Assert.Equal(PlayerHP.Fire, ThePlayer.m_HP);

		Teleport(3);
		Spawn(false, 7, 2);
		Run("none 20");
		Assert.False(grass[1].IsFire());

		Spawn(true, 13);
		Run("none 10");
		Assert.True(grass[2].IsFire());

		var underBlock = grass[4];
		underBlock.Fire();
		Run("none 2");
		Assert.False(underBlock.GetComponentInChildren<SmokeSpawner>().enabled);
	}
}
