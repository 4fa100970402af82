using System.Linq;
using UnityEngine;
using Xunit;

public class SmokeTests : Play
{
	/// <summary>The smoke as the compute shader last saw it.</summary>
	static CSData_Smoke[] Smoke(bool hot)
	{
		var compute = Object.FindObjectOfType<SmokeCompute>();
		var buffer = hot ? compute.m_HotSmoke : compute.m_CoolSmoke;
		var data = new CSData_Smoke[buffer.m_Now];
		buffer.m_Buffer.GetData(data);
		return data;
	}

	// Job 9: hot smoke rises from burning grass and splits sideways under the block; cool smoke sinks
	// and spreads on the ground; both are drawn.
	[Fact]
	public void SmokeRisesSinksAndSplitsAtBlocks()
	{
		NewGame();
		GrassAt(6).Fire();
		Run("none 90");
		var hot = Smoke(true).Where(p => Mathf.Abs(p.m_Pos.x - 6) < 5).ToArray();
		Assert.Contains(hot, p => p.m_Pos.y > 1.5f && p.m_Pos.x == 6);
		Assert.Contains(hot, p => p.m_Pos.x < 5.5f);
		Assert.Contains(hot, p => p.m_Pos.x > 6.5f);
		Assert.All(hot.Where(p => Mathf.Abs(p.m_Pos.x - 6.5f) < 2), p => Assert.True(p.m_Pos.y < 3.1f));
		var cool = Smoke(false);
		Assert.Contains(cool, p => p.m_Pos.y < 3.5f && p.m_Pos.x == 24);
		Assert.Contains(cool, p => p.m_Pos.y < 0.6f && p.m_Pos.x != 24);
		Assert.Equal(new[] { Smoke(true).Length, Smoke(false).Length }, Graphics.Drawn);
	}

	// Hot and cool smoke cancel; smoke meeting a creature of the other kind goes. A compute switched
	// off and on again keeps its buffers.
	[Fact]
	public void SmokeCancelsAndCreaturesClearIt()
	{
		NewGame();
		var compute = Object.FindObjectOfType<SmokeCompute>();
		compute.enabled = false;
		compute.enabled = true;
		Run("none 2");
		int hot = Smoke(true).Length, cool = Smoke(false).Length;
		SmokeManager.Instance.Spawn(new Vector3(40, 3, 0), SmokeType.Hot);
		SmokeManager.Instance.Spawn(new Vector3(40, 3.5f, 0), SmokeType.Cool);
		SmokeManager.Instance.Spawn(ThePlayer.transform.position, SmokeType.Cool);
		Run("none 1");
		Assert.Equal(hot + 1, Smoke(true).Length);
		Assert.Equal(cool + 2, Smoke(false).Length);
		Run("none 1");
		Assert.Equal(hot, Smoke(true).Count(p => p.m_IsDelete == 0));
		Assert.DoesNotContain(Smoke(false), p => p.m_Pos.x == 40 || p.m_Pos.x == 0);
	}

	// Smoke grows and fades over its life.
	[Fact]
	public void SmokeGrowsAndFades()
	{
		NewGame();
		var param = SmokeManager.Instance.m_HotSmokeParam;
		var smoke = new SmokeData();
		smoke.OnAlloc();
		smoke.InitParticleParam(param);
		smoke.UpdateParticleParam(param);
		float size = smoke.m_DrawSizeFactor, alpha = smoke.m_Color.a;
		smoke.m_LiveTimeNow = param.LiveTime / 4;
		smoke.UpdateParticleParam(param);
		Assert.True(smoke.m_DrawSizeFactor > size);
		Assert.True(smoke.m_Color.a < alpha);
	}

	// Job 10: smoke on the switch turns its target, with the turning sound while it moves.
	[Fact]
	public void SmokeTurnsTheSwitchTarget()
	{
		NewGame();
		var target = GameObject.Find("SmokeSwitchGroup").transform.FindChild("Target");
		Run("none 30");
		Assert.Equal(Quaternion.identity, target.localRotation);
		GrassAt(18).Fire();
		Run("none 50");
		Assert.Equal(Quaternion.identity, target.localRotation);
		Run("none 40");
		Assert.NotEqual(0f, target.localEulerAngles.z);
		Assert.Contains("SE_SmokeSwitch_Rotate", Engine.Played);
		var lamp = Object.FindObjectOfType<SmokeSwitchReaction>().GetComponent<Renderer>().material;
		Assert.True(lamp.IsKeywordEnabled("_EMISSION") && lamp.GetColor("_EmissionColor").r > 0);
	}

	// Job 11: the gem and its hints show while smoke touches them; the player takes the visible gem.
	[Fact]
	public void SmokeRevealsTheGemAndThePlayerTakesIt()
	{
		NewGame();
		var gem = Object.FindObjectOfType<Gem>();
		Teleport(12);
		Run("none 2");
		Teleport(9);
		Run("none 2");
		Assert.False(gem.transform.GetChild(0).gameObject.activeSelf);
		Run("none 45");
		Assert.True(gem.m_IsHitSmoke && gem.transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains("gems seen 1", Host.Status());
		var hints = Object.FindObjectOfType<GemHint>().transform.parent.GetComponentsInChildren<GemHint>();
		Assert.Contains(hints, h => h.GetComponent<GemHintParticle>().enabled);

		Teleport(12);
		Run("none 1", "A 1", "none 10");
		Assert.False(gem);
		Assert.True(SaveData.Instance.m_GemState[0]);
		Assert.Equal(new string('1', 1) + new string('0', 20), PlayerPrefs.GetString("GemState"));
		Assert.Contains("SE_Gem_Get", Engine.Played);
		Assert.NotNull(GameObject.Find("Particle_Gem_Get_A(Clone)"));
		Assert.All(hints, h => Assert.False(h.m_IsLiveGem || h.GetComponent<GemHintParticle>().enabled));
		var icons = Object.FindObjectOfType<InGameUI>().GetComponentsInChildren<Tex_GemUI_CurrentArea>();
		Assert.Equal(new[] { true, false, false }, icons.Select(i => i.GetComponent<UnityEngine.UI.RawImage>().enabled));
	}

	// The kernels read only the entries below their counts, and boxes that only touch do not meet.
	[Fact]
	public void KernelsHonourCountsAndTouchingIsNotMeeting()
	{
		var smoke = new CSData_Smoke[3];
		for (int i = 0; i < 3; i++) smoke[i] = new CSData_Smoke { m_Pos = new Vector3(0, 0, 0), m_Size = Vector3.one };
		var block = new[] {
			new CSData_Block { m_Pos = new Vector3(1, 0, 0), m_Size = Vector3.one },
			new CSData_Block { m_Pos = new Vector3(0.5f, 0.5f, 0), m_Size = Vector3.one },
		};
		SmokeComputeShader.HotSmokeToBlock(smoke, block, 2, 1);
		Assert.All(smoke, s => Assert.Equal(0, s.m_IsHitBlock));
		SmokeComputeShader.HotSmokeToBlock(smoke, block, 2, 2);
		Assert.Equal(new[] { 1, 1, 0 }, smoke.Select(s => s.m_IsHitBlock));

		var gem = new[] { new CSData_Gem { m_Pos = new Vector3(0, 0.99f, 0), m_Size = Vector3.one } };
		SmokeComputeShader.CoolSmokeToGem(smoke, gem, 0, 1);
		Assert.Equal(0, gem[0].m_IsHitSmoke);
		SmokeComputeShader.CoolSmokeToGem(smoke, gem, 1, 1);
		Assert.Equal(1, gem[0].m_IsHitSmoke);
	}
}
