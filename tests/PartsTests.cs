/*
 * Checks the sound managers, tweens, easing curves and smaller game parts by driving the running
 * game with command strings through Run and then reading component state. Each test starts at the
 * title (set up by the Play base class), and most call NewGame to reach play first. Tween cases
 * are built by MakeTween, and loop sounds are found by LoopOf. Object.Instance singletons and
 * scene lookups by name tie each check to the live scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PartsTests : Play
{
	// Job 15: the music restarts only for a new clip, one-shots go when they end, loops sit under
	// their owners and sound once switched on, and one SEManager lives through scene loads.
	[Fact]
	public void SoundsPlayEndAndFollowTheirOwners()
	{
		Run("none 2");
		var bgm = BGMManager.Instance.transform.GetChild(0).gameObject;
		Run("none 30");
		// The music child is kept while the same clip keeps playing; going back to the title
		// replaces it with a new child, and there is still only one.
		Assert.Same(bgm, BGMManager.Instance.transform.GetChild(0).gameObject);
		Assert.Equal(1, BGMManager.Instance.transform.childCount);
		Title.Instance.ToTitle();
		Run("none 2");
		Assert.Equal(1, BGMManager.Instance.transform.childCount);
		Assert.NotSame(bgm, BGMManager.Instance.transform.GetChild(0).gameObject);

		var se = SEManager.Instance;
		se.PlayOneShot2D(SETable.Instance.m_UI_Decide);
		se.PlayOneShot3D(SETable.Instance.m_Gem_Get, new Vector3(5, 0, 0));
		// The two newest children of the manager are taken as the shots just played, 2D first and
		// 3D second.
		var shot2D = se.transform.GetChild(se.transform.childCount - 2).gameObject;
		var shot3D = se.transform.GetChild(se.transform.childCount - 1).gameObject;
		Assert.Equal(new Vector3(5, 0, 0), shot3D.transform.position);
		Run("none 10");
		Assert.True(shot2D && shot3D);
		Run("none 10");
		// A destroyed Unity object converts to false, so this checks that both shots have removed
		// themselves within 20 steps.
		Assert.False(shot2D || shot3D);

		var owner = new GameObject("Owner");
		var loop = se.AllocLoop3D(SETable.Instance.m_FireStay, owner.transform, false);
		// The last argument false leaves the loop inactive and silent until it is switched on.
		Assert.False(loop.GetComponent<AudioSource>().isPlaying);
		loop.SetActive(true);
		Assert.True(loop.GetComponent<AudioSource>().isPlaying);
		owner.transform.position = new Vector3(3, 4, 5);
		Assert.Equal(owner.transform.position, loop.transform.position);

		NewGame();
		Assert.Equal("InGame", Engine.SceneName);
		// The manager instance from before the scene load must be the same one and the only one in
		// the new scene.
		Assert.Same(se, SEManager.Instance);
		Assert.True(se);
		Assert.Same(se, Object.FindObjectOfType<SEManager>());
		Assert.True(LoopOf(ThePlayer.gameObject, SETable.Instance.m_FireStay).isPlaying);
		var enemy = Object.Instantiate(GameObject.Find("HotSpawnPoint").GetComponentInChildren<EnemySpawner>().m_HotPrefab);
		enemy.transform.position = new Vector3(21, 0.5f, 0);
		Run("none 2");
		Assert.True(LoopOf(enemy, SETable.Instance.m_HotEnemy_Walk).isPlaying);
	}

	static AudioSource LoopOf(GameObject owner, AudioEntry entry)
	{
		// Single throws unless exactly one source under the owner plays the entry's clip, so this
		// also checks that no loop is doubled.
		return owner.GetComponentsInChildren<AudioSource>().Single(a => a.clip == entry.m_Clip);
	}

	static Tween MakeTween(Tween.TargetType target, Tween.LoopType loop, EaseType ease = EaseType.Linear)
	{
		var go = new GameObject("Tweened");
		// The Emissive target writes its colour to this renderer's material, which the glow check
		// reads back.
		go.AddComponent<Renderer>().sharedMaterial = new Material((Shader)null);
		var tween = go.AddComponent<Tween>();
		tween.m_TargetType = target;
		tween.m_LoopType = loop;
		tween.m_EaseType = ease;
		tween.m_VectorEnd = new Vector3(2, 4, 6);
		tween.m_IsActive = true;
		return tween;
	}

	// Job 16: Tween moves, turns, scales and lights, once, looping or back and forth, with its easing
	// and its active and idle speeds; MyTween runs each of its kinds through iTween.
	[Fact]
	public void TweensRunTheirTargetsLoopsAndSpeeds()
	{
		NewGame();
		var move = MakeTween(Tween.TargetType.Pos, Tween.LoopType.NoLoop);
		var turn = MakeTween(Tween.TargetType.LocalRot, Tween.LoopType.Loop, EaseType.InQuad);
		var scale = MakeTween(Tween.TargetType.LocalScale, Tween.LoopType.PingPong);
		var glow = MakeTween(Tween.TargetType.Emissive, Tween.LoopType.NoLoop);
		var idle = MakeTween(Tween.TargetType.LocalPos, Tween.LoopType.NoLoop);
		idle.m_IsActive = false;
		idle.m_NoActiveSpeed = 0.5f;
		Run("none 15");
		// The move is halfway to (2,4,6) here, so InQuad gives 0.5 squared = 0.25 of the turn, and
		// z = 6 × 0.25 = 1.5; the idle tween at half speed covers a quarter, (0.5,1,1.5).
		Assert.Equal(new Vector3(1, 2, 3), move.transform.position);
		Assert.Equal(6 * 0.25f, turn.transform.localEulerAngles.z, 2);
		Assert.Equal(new Vector3(0.5f, 1, 1.5f), idle.transform.localPosition);
		Run("none 20");
		Assert.Equal(new Vector3(2, 4, 6), move.transform.position);
		Assert.Equal(Tween.TimeDir.Minus, scale.m_TimeDir);
		// The looping turn has wrapped back to near the start of its time.
		Assert.True(turn.m_TimeNow < 0.2f);
		Assert.Equal(new Color(2, 4, 6), glow.GetComponent<Renderer>().material.GetColor("_EmissionColor"));

		// One object for each TweenType value, in enum order, so kinds[i] matches the i-th kind in
		// the checks below.
		var kinds = Enum.GetValues(typeof(TweenType)).Cast<TweenType>().Select(kind => {
			var go = new GameObject(kind.ToString());
			var my = go.AddComponent<MyTween>();
			my.m_TweenType = kind;
			my.m_EaseType = iTween.EaseType.linear;
			my.m_Vector = new Vector3(0, 0.5f, 0);
			return go.transform;
		}).ToArray();
		Run("none 40");
		Assert.Equal(new Vector3(0, 0.5f, 0), kinds[0].position);
		Assert.Equal(0.5f, kinds[1].eulerAngles.y, 2);
		Assert.Equal(new Vector3(0, 0.5f, 0), kinds[2].localScale);
		Assert.Equal(new Vector3(0, 0.5f, 0), kinds[3].position);
		Assert.Equal(180f, kinds[4].eulerAngles.y, 1);
		Assert.Equal(new Vector3(0, 0.5f, 0), kinds[5].localScale);
	}

	// Ping-pong turns back at both ends, and a Loop run backwards wraps to the end.
	[Fact]
	public void PingPongTurnsAtBothEnds()
	{
		NewGame();
		var tween = MakeTween(Tween.TargetType.LocalScale, Tween.LoopType.PingPong);
		Run("none 31");
		Assert.Equal(Tween.TimeDir.Minus, tween.m_TimeDir);
		// After 31 steps the ping-pong has reached the end and turned; 30 more bring it back to 0,
		// where it turns again.
		Assert.Equal(1f, tween.m_TimeNow, 1);
		Run("none 30");
		Assert.Equal(Tween.TimeDir.Plus, tween.m_TimeDir);
		Assert.Equal(0f, tween.m_TimeNow, 1);

		var back = MakeTween(Tween.TargetType.LocalScale, Tween.LoopType.Loop);
		back.m_ActiveSpeed = -1;
		Run("none 2");
		// Running a Loop backwards from 0 wraps its time to just below 1.
		Assert.True(back.m_TimeNow > 0.9f);
	}

	// Every easing curve starts at 0 and ends at 1; InExpo and OutExpo miss by about 0.001.
	[Fact]
	public void EasingCurvesMeetTheirEnds()
	{
		// foreach casts each int to EaseType, so every value below Suu is checked.
		foreach (EaseType ease in Enumerable.Range(0, (int)EaseType.Suu)) {
			Assert.Equal(ease == EaseType.InExpo ? 0.001f : 0f, Easing.Ease(ease, 0), 3);
			Assert.Equal(ease == EaseType.OutExpo ? 0.999f : 1f, Easing.Ease(ease, 1), 3);
		}
	}

	// Job 17: the FPS display, timers that remove objects, MySpawner, AutoBlock, grouped blocks,
	// TraceBone, SaveDataViewer and ManyMeshesRenderer.
	[Fact]
	public void SmallPartsDoTheirWork()
	{
		NewGame();
		var fps = Object.FindObjectOfType<FpsMeasure>();
		var text = Object.FindObjectOfType<Text_Fps>().GetComponent<UnityEngine.UI.Text>();
		Run("none 62");
		// After 62 steps the history holds two readings, each between 30 and 32, and the graph and
		// text show the same values.
		Assert.Equal(2, fps.m_FpsHistory.Count);
		Assert.All(fps.m_FpsHistory, n => Assert.InRange(n, 30, 32));
		Assert.Equal(fps.m_FpsHistory.Select(n => (float)n), fps.GetComponent<DebugGraph>().m_Data);
		Assert.Equal("FPS:" + fps.m_FpsHistory[1], text.text);
		Assert.False(text.enabled);
		Run("1 1");
		Assert.True(text.enabled);
		// One press shows the text; a second press, after a step with no key, hides it again.
		Run("none 1", "1 1");
		Assert.False(text.enabled);

		var timed = new GameObject("Timed");
		timed.AddComponent<LiveTimer>().LiveTime = 1;
		// The effect already in the scene is used if there is one; otherwise a new one is made.
		var effect = GameObject.Find("Particle_CheckPoint_Enter") ?? Object.Instantiate(ParticleTable.Instance.m_CheckPoint_Enter);
		var spawner = new GameObject("Spawner").AddComponent<MySpawner>();
		Scenes.Set(spawner, "Prefab", ParticleTable.Instance.m_Player_Fire);
		var holder = new GameObject("Holder");
		Scenes.Set(spawner, "AddDist", holder);
		Scenes.Set(spawner, "SpawnMaxSuu", 2);
		Run("none 29");
		Assert.True(timed && effect);
		Run("none 32");
		Assert.False(timed);
		Assert.False(effect);
		// The spawner stops at its maximum of two objects under the holder.
		Assert.Equal(2, holder.transform.childCount);

		var ground = GameObject.Find("Ground");
		ground.transform.localScale = new Vector3(40, 2, 6);
		Run("none 1");
		// GridSize takes the ground's changed scale after a single step.
		Assert.Equal(new Vector3(40, 2, 6), ground.GetComponent<GridSize>().m_Size);
		Assert.Equal(new Vector3(3, 1, 1), GameObject.Find("BlockGroup").GetComponent<GridSize>().m_Size);

		var body = new GameObject("Body");
		var bone = new GameObject("Bone_Head");
		bone.transform.SetParent(new GameObject("Armature").transform);
		bone.transform.parent.SetParent(body.transform);
		var follower = new GameObject("Follower");
		follower.transform.SetParent(body.transform);
		follower.AddComponent<TraceBone>().m_TargetName = "Bone_Head";
		// The follower gets one step to find the bone before the bone moves.
		Run("none 1");
		bone.transform.position = new Vector3(1, 2, 3);
		Run("none 1");
		Assert.Equal(bone.transform.position, follower.transform.position);

		SaveData.Instance.OnGemGet(5);
		Run("none 1");
		var viewer = Object.FindObjectOfType<SaveDataViewer>();
		Assert.True(viewer.m_GemState[5]);
		Assert.Equal(SaveData.Instance.m_Area, viewer.m_Area);

		var many = new GameObject("ManyMeshes").AddComponent<ManyMeshesRenderer>();
		many.InstanceMax = 50;
		Run("none 1");
		// Graphics.Drawn records the instance counts drawn, so 50 here means every instance was
		// drawn in one call.
		Assert.Contains(50, Graphics.Drawn);
	}

	// The pool hands out free particles from where it last found one, wraps to the start, and
	// throws when all are in use.
	[Fact]
	public void SmokePoolWrapsAndThrowsWhenFull()
	{
		var go = new GameObject("Pool");
		var pool = go.AddComponent<SmokePool>();
		pool.m_InstanceMax = 3;
		Run("none 1");
		var a = pool.Alloc();
		var b = pool.Alloc();
		var c = pool.Alloc();
		// Three allocations from three slots leave the cache on the last index, 2.
		Assert.Equal(2, pool.m_IndexCache);
		pool.Release(a);
		// The search wraps past the end back to slot 0, the only free one, and the cache follows
		// it there.
		Assert.Same(a, pool.Alloc());
		Assert.Equal(0, pool.m_IndexCache);
		// With every slot in use, Alloc throws rather than returning nothing.
		Assert.Throws<UnityException>(() => pool.Alloc());
		pool.Release(c);
		Assert.Same(c, pool.Alloc());
	}
}
