// The example host's scenes: Title, InGame and Ending, built in code from the game's own components
// (Unity would load them from its scene files, which are not written here). Art and sound are blank,
// named placeholders: clips with a length, textures, materials, particle and mesh prefabs.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder adds components to new objects; Engine.LoadScene runs it while lifecycle messages
/// are held back, so no Awake, OnEnable or Start reaches a component until its whole scene exists.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The names must match the strings given to LoadScene; registering a name again replaces its
	/// builder.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Title", BuildTitle);
		Engine.RegisterScene("InGame", BuildInGame);
		Engine.RegisterScene("Ending", BuildEnding);
	}

	//----------------------------------------
	// Placeholder art and small helpers

	static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 100), 1, 100, false); }
	static Texture Tex(string name) { return new Texture { name = name }; }
	/// <summary>
	/// Each material gets its own new shader named "Placeholder".
	/// </summary>
	static Material Mat(string name) { return new Material(new Shader { name = "Placeholder" }) { name = name }; }

	static GameObject Make(string name, Transform parent, Vector3 localPos, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		// Parenting comes first, so that localPos is taken relative to the parent and not as a
		// world position.
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = localPos;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger, Vector3 center = default(Vector3))
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>Sets a private [SerializeField] field, as a scene file would.</summary>
	public static void Set(object target, string field, object value)
	{
		// The field must be a private or protected instance field declared on target's own type:
		// GetField here does not find private fields of a base class, and a name it cannot find
		// ends in a NullReferenceException; value must also fit the field's type, so an int field
		// needs a boxed int, not a float.
		target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
	}

	/// <summary>
	/// Because scenes are built while messages are held back, a component switched off here never
	/// gets OnEnable when the scene starts.
	/// </summary>
	static T Off<T>(T behaviour) where T : Behaviour { behaviour.enabled = false; return behaviour; }

	/// <summary>A level block: its scale is its size, which AutoBlock copies into GridSize.</summary>
	static GameObject Block(string name, Transform parent, Vector3 pos, Vector3 size)
	{
		var go = Make(name, parent, pos, "Block");
		// The collider is a unit box, so the scale alone makes it the block's size: the ground at
		// y -0.5 with scale (40, 1, 6) spans x -20 to 20 and has its top at y 0.
		go.transform.localScale = size;
		Box(go, Vector3.one, false);
		go.AddComponent<GridSize>().m_Size = size;
		go.AddComponent<AutoBlock>();
		return go;
	}

	static GameObject Particle(string name, bool autoDestroy, bool light)
	{
		var go = Make(name, null, Vector3.zero);
		go.AddComponent<ParticleSystem>();
		// Only effects made with autoDestroy get ParticleAutoDestroy, with a duration of 2; the
		// others stay until something removes them.
		if (autoDestroy) go.AddComponent<ParticleAutoDestroy>().m_Duration = 2;
		if (light) Make("Light", go.transform, Vector3.zero).AddComponent<Light>();
		// Prefab takes the object and its children out of the scene, so it never updates and
		// serves only as a template for Instantiate.
		return Engine.Prefab(go);
	}

	static GameObject MeshPrefab(string name)
	{
		var go = Make(name, null, Vector3.zero);
		go.AddComponent<Renderer>().sharedMaterial = Mat(name);
		return Engine.Prefab(go);
	}

	//----------------------------------------
	// What every scene with play in it looks up

	static void Managers()
	{
		new GameObject("VKeyUpdater").AddComponent<VKeyUpdater>();

		var se = new GameObject("SEManager").AddComponent<SEManager>();
		se.m_SEOneShot2D_Prefab = SoundPrefab("SEOneShot2D", false);
		se.m_SEOneShot3D_Prefab = SoundPrefab("SEOneShot3D", false);
		se.m_SELoop3D_Prefab = SoundPrefab("SELoop3D", true);
		var seTable = new GameObject("SETable").AddComponent<SETable>();
		foreach (var f in typeof(SETable).GetFields().Where(f => f.FieldType == typeof(AudioEntry))) {
			// Substring(1) drops the field name's first character; each clip lasts 0.5 s, which
			// Clip turns into 50 samples at 100 Hz.
			f.SetValue(seTable, new AudioEntry { m_Clip = Clip("SE" + f.Name.Substring(1), 0.5f), m_Volume = 1f });
		}

		// Shared with the Ending scene, which needs music but none of the other managers.
		BgmManagers();

		var particles = new GameObject("ParticleTable").AddComponent<ParticleTable>();
		foreach (var f in typeof(ParticleTable).GetFields().Where(f => f.FieldType == typeof(GameObject))) {
			// Effects whose field name contains "Fire" or "GemHint" are kept alive instead of
			// destroying themselves, and only the "Fire" ones also carry a light.
			bool stays = f.Name.Contains("Fire") || f.Name.Contains("GemHint");
			f.SetValue(particles, Particle("Particle" + f.Name.Substring(1), !stays, f.Name.Contains("Fire")));
		}
		// A gem's m_MeshIndex picks from this array, so it must stay below its length of three.
		new GameObject("GemMeshTable").AddComponent<GemMeshTable>().m_MeshTable = new[] { MeshPrefab("Gem_A"), MeshPrefab("Gem_B"), MeshPrefab("Gem_C") };
		new GameObject("ObjectManager").AddComponent<ObjectManager>();
		new GameObject("AreaManager").AddComponent<AreaManager>();
		Smoke();

		var fps = new GameObject("Fps");
		fps.AddComponent<DebugGraph>();
		fps.AddComponent<FpsMeasure>();
		new GameObject("Text_Fps").AddComponent<Text>().gameObject.AddComponent<Text_Fps>();
	}

	static GameObject SoundPrefab(string name, bool loop)
	{
		var go = new GameObject(name);
		go.AddComponent<AudioSource>().loop = loop;
		// The looping prefab gets SELoop and the one-shot prefabs get SEOneShot, matching the
		// AudioSource's loop flag set just before.
		if (loop) go.AddComponent<SELoop>(); else go.AddComponent<SEOneShot>();
		return Engine.Prefab(go);
	}

	static void BgmManagers()
	{
		var bgmTable = new GameObject("BGMTable").AddComponent<BGMTable>();
		foreach (var f in typeof(BGMTable).GetFields().Where(f => f.FieldType == typeof(AudioClip))) {
			// Each music clip is 120 s long, which is 12000 samples at Clip's 100 Hz.
			f.SetValue(bgmTable, Clip("BGM" + f.Name.Substring(1), 120f));
		}
		var bgm = new GameObject("BGM");
		bgm.AddComponent<AudioSource>().loop = true;
		bgm.AddComponent<BGM>();
		// The BGM object becomes a prefab here, so music plays only through copies made from it.
		new GameObject("BGMManager").AddComponent<BGMManager>().m_BGM_Prefab = Engine.Prefab(bgm);
	}

	static void Smoke()
	{
		var go = new GameObject("SmokeSystem");
		var manager = go.AddComponent<SmokeManager>();
		// Hot smoke moves faster (1.5 to 2.5) than cool smoke (1.0 to 2.0); both start at alpha
		// 0.8.
		manager.m_HotSmokeParam = SmokeParam(1.5f, 2.5f, new Color(1f, 0.6f, 0.3f, 0.8f));
		manager.m_CoolSmokeParam = SmokeParam(1.0f, 2.0f, new Color(0.5f, 0.8f, 1f, 0.8f));
		var compute = go.AddComponent<SmokeCompute>();
		compute.m_CS = new ComputeShader(typeof(SmokeComputeShader));
		// Hot and cool smoke have 1000 slots each in both the compute and render buffers, which is
		// why the pool below holds 2000 = 1000 + 1000.
		compute.m_HotSmoke = new CSBuffer_Smoke { m_Max = 1000 };
		compute.m_CoolSmoke = new CSBuffer_Smoke { m_Max = 1000 };
		compute.m_Block = new CSBuffer_Block { m_Max = 100 };
		compute.m_SmokeSwitch = new CSBuffer_SmokeSwitch { m_Max = 10 };
		compute.m_HotObj = new CSBuffer_Object { m_Max = 100 };
		compute.m_CoolObj = new CSBuffer_Object { m_Max = 100 };
		compute.m_Gem = new CSBuffer_Gem { m_Max = 100 };
		var renderer = go.AddComponent<SmokeRenderer>();
		renderer.m_Shader = new Shader { name = "Smoke" };
		renderer.m_HotSmoke = new SRBuffer { m_Max = 1000, m_Tex = Tex("Smoke_Hot") };
		renderer.m_CoolSmoke = new SRBuffer { m_Max = 1000, m_Tex = Tex("Smoke_Cool") };
		go.AddComponent<SmokePool>().m_InstanceMax = 2000;
	}

	static SmokeParam SmokeParam(float speedMin, float speedMax, Color color)
	{
		return new SmokeParam {
			m_SpeedMin = speedMin, m_SpeedMax = speedMax,
			m_DrawSizeFactor_CurveMin = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(1, 1.5f)),
			m_DrawSizeFactor_CurveMax = new AnimationCurve(new Keyframe(0, 1f), new Keyframe(1, 2.5f)),
			m_RotMax = 360, m_RotSpeedMin = -30, m_RotSpeedMax = 30,
			m_ColorOverLifeTime = new Gradient { colorKeys = new[] { new GradientColorKey(color, 0), new GradientColorKey(new Color(color.r, color.g, color.b, 0), 1) } },
			m_TexGridSuu = 4,
		};
	}

	/// <summary>The hero: body, hand, ground check, mesh with its animator, light, flame and smoke.</summary>
	static GameObject PlayerPrefab()
	{
		var go = Make("Player", null, Vector3.zero, "Player");
		go.AddComponent<Rigidbody>();
		// The 1 × 2 × 1 body matches the GridSize below; centred on the origin, it spans y -1 to
		// 1.
		Box(go, new Vector3(1, 2, 1), false);
		go.AddComponent<Player>().m_JumpSpeed = 400;
		go.AddComponent<Entry_Player>();
		go.AddComponent<GridSize>().m_Size = new Vector3(1, 2, 1);
		var fire = go.AddComponent<Fire>();
		fire.m_FireKind = FireKind.Player;
		// The flame sits at y 1, the top of the 2-high body.
		fire.m_Pos = new Vector3(0, 1, 0);
		var hand = Make("PlayerHand", go.transform, Vector3.zero);
		hand.AddComponent<PlayerHand>();
		// The hand box spans x 0.4 to 1.0, just overlapping the body's right edge at 0.5, and
		// starts disabled.
		Box(hand, new Vector3(0.6f, 1.4f, 1), true, new Vector3(0.7f, 0, 0)).enabled = false;
		var ground = Make("GroundCheck", go.transform, new Vector3(0, -1, 0));
		// Centred at y -1 and 0.2 high, the check spans -1.1 to -0.9, reaching 0.1 below the
		// body's bottom.
		Box(ground, new Vector3(0.8f, 0.2f, 0.8f), true);
		ground.AddComponent<GroundCheck>();
		Make("Mesh", go.transform, Vector3.zero).AddComponent<PlayerAnim>();
		Make("PointLight", go.transform, new Vector3(0, 1, -1)).AddComponent<Light>();
		Make("Smoke", go.transform, new Vector3(0, 1.5f, 0)).AddComponent<SmokeSpawner>().m_SmokeType = SmokeType.Hot;
		// The same prefab is copied once into the title and handed to RespawnManager in the game.
		return Engine.Prefab(go);
	}

	/// <summary>A grass tuft that can burn, with its smoke spawner; kinematic, so touching grass meets.</summary>
	static GameObject Grass(Transform parent, float x, int area)
	{
		// At y 0.5 a 1-high tuft stands on the ground's top at 0.
		var go = Make("Grass", parent, new Vector3(x, 0.5f, 0), "Grass");
		// 1.1 wide, so tufts placed 1 apart overlap: |6 - 7| = 1 < (1.1 + 1.1) / 2 = 1.1.
		Box(go, new Vector3(1.1f, 1, 1), true);
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<Grass>().m_Area = area;
		// Fire and smoke start switched off.
		Off(go.AddComponent<Fire>()).m_FireKind = FireKind.Grass;
		Off(Make("Smoke", go.transform, Vector3.zero).AddComponent<SmokeSpawner>()).m_SmokeType = SmokeType.Hot;
		return go;
	}

	//----------------------------------------
	// Title

	static void BuildTitle()
	{
		// Startup is added only to the Title scene.
		new GameObject("Startup").AddComponent<Startup>();
		new GameObject("GameInputUpdater").AddComponent<GameInputUpdater>();
		Managers();
		var level = new GameObject("Level").transform;
		Block("Ground", level, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 6));
		// At y 1 the 2-high body rests on the ground's top at 0.
		var player = UnityEngine.Object.Instantiate(PlayerPrefab());
		player.transform.position = new Vector3(0, 1, 0);

		var title = new GameObject("Title").AddComponent<Title>();
		// Select's index gives the times: grass at x 3, 5 and 7 is set at times 2, 3 and 4.
		title.m_GrassEvent = new[] { 3, 5, 7 }.Select((x, i) => new GrassEvent { m_Target = Grass(level, x, 0), m_Time = 2 + i }).ToArray();
		title.m_TitleMesh = new GameObject("TitleMesh");
		// The title mesh is timed at 5, after the last grass event at 4.
		title.m_Time_TitleMesh = 5;
		for (int i = 0; i < 5; i++) {
			// Five letters at x -4, -2, 0, 2 and 4, 6 units up.
			var letter = Make("Letter" + i, title.m_TitleMesh.transform, new Vector3(i * 2 - 4, 6, 0));
			letter.AddComponent<Renderer>().sharedMaterial = Mat("TitleLetter");
			var grow = letter.AddComponent<Tween>();
			grow.m_TargetType = Tween.TargetType.LocalScale;
			grow.m_VectorEnd = Vector3.one;
			grow.m_EaseType = EaseType.OutQuad;
			// Growth lasts 0.5, 0.7, 0.9, 1.1 and 1.3 s, so each letter finishes 0.2 s after the
			// one before.
			grow.m_TimeMax = 0.5f + i * 0.2f;
			var bob = letter.AddComponent<Tween>();
			bob.m_TargetType = Tween.TargetType.LocalPos;
			bob.m_VectorStart = letter.transform.localPosition;
			// The bob swings between the letter's own spot and 0.3 higher.
			bob.m_VectorEnd = letter.transform.localPosition + Vector3.up * 0.3f;
			bob.m_EaseType = EaseType.InOutSine;
			bob.m_LoopType = Tween.LoopType.PingPong;
		}
		new GameObject("TitleMenu").AddComponent<TitleMenu>();

		var ui = new GameObject("TitleUI");
		ui.AddComponent<TitleUI>();
		var menu = Make("TitleMenuUI", ui.transform, Vector3.zero);
		// The menu items are made in this order and each takes its normal and "_Selected" texture
		// names from its command.
		foreach (TitleMenu.Command command in new[] { TitleMenu.Command.PlayGame, TitleMenu.Command.ToStageSelect, TitleMenu.Command.Exit }) {
			var item = Make(command.ToString(), menu.transform, Vector3.zero);
			item.AddComponent<RawImage>();
			var tex = item.AddComponent<Tex_TitleMenuCommand>();
			tex.m_Command = command;
			tex.m_Normal = Tex("Title_" + command);
			tex.m_Selected = Tex("Title_" + command + "_Selected");
		}
		var pressA = Make("PressA_UI", ui.transform, Vector3.zero);
		// The "Press A" image carries both its texture and the blink component on one object.
		pressA.AddComponent<RawImage>().texture = Tex("PressA");
		pressA.AddComponent<PressA_Blink>();
	}

	//----------------------------------------
	// InGame: one ground with a checkpoint for each area 0 to 6

	public static readonly float[] CheckPointX = { 0, 35, 75, 100, 125, 145, 165 };

	static void BuildInGame()
	{
		new GameObject("GameInputUpdater").AddComponent<GameInputUpdater>();
		Managers();
		new GameObject("InGame").AddComponent<InGame>();
		new GameObject("PauseMenu").AddComponent<PauseMenu>();
		// The player prefab is made here but kept out of the scene, so no player exists until one
		// is spawned from it.
		new GameObject("RespawnManager").AddComponent<RespawnManager>().m_PlayerPrefab = PlayerPrefab();
		new GameObject("SaveDataViewer").AddComponent<SaveDataViewer>();

		// The camera starts at the same (0, 3, -15) offset that game play and every checkpoint
		// use.
		var camera = Make("Main Camera", null, new Vector3(0, 3, -15), "MainCamera").AddComponent<CameraMove>();
		camera.m_StageSelectParam = new CameraSmoothParam { m_SmoothTime = 0.5f };
		camera.m_GamePlayParam = new CameraSmoothParam { m_Offset = new Vector3(0, 3, -15) };
		new GameObject("Listener_InGame").AddComponent<Listener_InGame>();
		InGameUI();

		var level = new GameObject("Level").transform;
		Block("Ground", level, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 6));
		// The second ground spans x 20 to 180 and meets the first at 20, so the floor runs
		// unbroken from -20 to 180, past the last checkpoint at 165.
		Block("Ground", level, new Vector3(100, -0.5f, 0), new Vector3(160, 1, 6));
		// One checkpoint per entry of CheckPointX, so areas run from 0 to 6.
		for (int area = 0; area < CheckPointX.Length; area++) CheckPoint(level, area, CheckPointX[area]);

		// Area 0: grass that burns under a block, a gem with its hints, a smoke switch, cool smoke, a MoveBlock.
		Grass(level, 6, 0);
		Grass(level, 7, 0);
		var group = Make("BlockGroup", level, new Vector3(6.5f, 4, 0), "Block");
		// Centred at x 6.5 and 3 wide, the group spans 5 to 8, above both tufts at 6 and 7.
		Box(group, new Vector3(3, 1, 1), false);
		group.AddComponent<GridSize>();
		// m_BlockSuu (3, 1, 1) matches the 3 × 1 × 1 box; the GridSize above is left at its
		// default size.
		group.AddComponent<BlockGridGroup>().m_BlockSuu = new Vector3(3, 1, 1);
		Grass(level, 12, 0);
		// Area 0 with mesh index 0 gives gem id 0; the gem floats over the grass at x 12.
		Gem(level, new Vector3(12, 2.5f, 0), 0, 0);
		Grass(level, 18, 0);
		// The switch hangs 4 up, above the grass at 18.
		SmokeSwitch(level, new Vector3(18, 4, 0));
		// This spawner gives cool smoke at x 24.
		var cool = Make("CoolSmokeSpawner", level, new Vector3(24, 4, 0)).AddComponent<SmokeSpawner>();
		cool.m_SmokeType = SmokeType.Cool;
		Grass(level, 28, 0);
		// MoveBlocks are kept under their own root, outside Level.
		var moveBlocks = new GameObject("MoveBlockList").transform;
		// The block stands at x 28, the same x as the last grass of area 0.
		MoveBlock(moveBlocks, new Vector3(28, 0.5f, 0));

		// Area 1: a trap, grass on the hot enemies' way, and a ledge with their spawner and a MoveBlock
		// that they turn at (and that can be dropped on them).
		var trap = Make("Trap", level, new Vector3(49, 0.25f, 0));
		// 0.5 high at y 0.25, the trap lies on the ground from 0 to 0.5.
		Box(trap, new Vector3(1, 0.5f, 2), false);
		trap.AddComponent<Trap>();
		Grass(level, 53, 1);
		// Ledges span y 2.2 to 2.7 and six units in x, here 56 to 62.
		Block("Ledge", level, new Vector3(59, 2.45f, 0), new Vector3(6, 0.5f, 6));
		// Direction 1 sends this spawner's hot enemies towards +x.
		EnemySpawner(level, new Vector3(59, 3.5f, 0), 1, EnemyType.HotEnemy, 1);
		// A 1-high block on a root at y 3.2 spans 2.7 to 3.7, resting on the ledge's top; at x 61
		// to 62 it is at the ledge's right edge.
		MoveBlock(moveBlocks, new Vector3(61.5f, 3.2f, 0));

		// Area 2: grass; a ledge with the cool enemies' spawner and a MoveBlock; hot enemies that come
		// to meet them.
		Grass(level, 81, 2);
		Block("Ledge", level, new Vector3(91, 2.45f, 0), new Vector3(6, 0.5f, 6));
		EnemySpawner(level, new Vector3(91, 3.5f, 0), 2, EnemyType.Cool, -1);
		MoveBlock(moveBlocks, new Vector3(93.5f, 3.2f, 0));
		// This hot spawner stands on the ground at x 96 facing -1, towards the cool enemies' ledge
		// at 91.
		EnemySpawner(level, new Vector3(96, 1, 0), 2, EnemyType.HotEnemy, -1);
	}

	/// <summary>A block the player can carry: a falling root with the block and its ground check.</summary>
	static void MoveBlock(Transform list, Vector3 pos)
	{
		var root = Make("MoveBlockRoot", list, pos);
		// Only the root has a Rigidbody, so the block and its ground check fall together with it.
		root.AddComponent<Rigidbody>();
		var block = Make("MoveBlock", root.transform, Vector3.zero, "MoveBlock");
		Box(block, Vector3.one, false);
		// IsRoot marks the block child that is tagged "MoveBlock", not the root carrying the
		// Rigidbody.
		block.AddComponent<IsRoot>();
		block.AddComponent<GridSize>();
		var ground = Make("GroundCheck", root.transform, new Vector3(0, -0.6f, 0));
		// Centred at -0.6 and 0.2 high, the check spans -0.7 to -0.5, just under the block's
		// bottom.
		Box(ground, new Vector3(0.8f, 0.2f, 0.8f), true);
		ground.AddComponent<GroundCheck>();
	}

	static void InGameUI()
	{
		var ui = new GameObject("InGameUI");
		ui.AddComponent<InGameUI>();
		var stageSelect = Make("StageSelectUI", ui.transform, Vector3.zero);
		// The tens digit is made before the ones digit.
		foreach (var keta in new[] { Tex_StageSelect_Number.Keta.Ten, Tex_StageSelect_Number.Keta.One }) {
			var number = Make("GemTotal_" + keta, stageSelect.transform, Vector3.zero);
			number.AddComponent<RawImage>();
			var tex = number.AddComponent<Tex_StageSelect_Number>();
			tex.m_Keta = keta;
			// Textures "Number_0" to "Number_9" sit at the index of the digit they show.
			tex.m_Num = Enumerable.Range(0, 10).Select(i => Tex("Number_" + i)).ToArray();
		}
		var gamePlay = Make("GamePlayUI", ui.transform, Vector3.zero);
		// One gem icon per gem of an area, each told its mesh index.
		for (int i = 0; i < GameConst.c_GemSuu_PerArea; i++) {
			var gem = Make("Gem_" + i, gamePlay.transform, Vector3.zero);
			gem.AddComponent<RawImage>().texture = Tex("GemIcon_" + i);
			gem.AddComponent<Tex_GemUI_CurrentArea>().m_MeshIndex = i;
		}
		var pause = Make("PauseMenuUI", ui.transform, Vector3.zero);
		var header = Make("Header", pause.transform, Vector3.zero);
		header.AddComponent<RawImage>();
		var movie = header.AddComponent<MovieTex_PauseMenuHeader>();
		movie.m_Enter = Mat("PauseHeader_Enter");
		// The header's enter and stay movies last 1 and 2 s.
		movie.m_Enter.mainTexture = new MovieTexture { name = "PauseHeader_Enter", duration = 1f };
		movie.m_Stay = Mat("PauseHeader_Stay");
		movie.m_Stay.mainTexture = new MovieTexture { name = "PauseHeader_Stay", duration = 2f };
		// Every command from Resume up to, but not including, Suu gets an item.
		for (var command = PauseMenu.Command.Resume; command < PauseMenu.Command.Suu; command++) {
			var item = Make(command.ToString(), pause.transform, Vector3.zero);
			item.AddComponent<RawImage>();
			var tex = item.AddComponent<Tex_PauseMenuCommand>();
			tex.m_Command = command;
			tex.m_Normal = Tex("Pause_" + command);
			tex.m_Selected = Tex("Pause_" + command + "_Selected");
			// Each item carries both a texture and a text label.
			item.AddComponent<Text>().text = command.ToString();
			item.AddComponent<Text_PauseMenuCommand>().m_Command = command;
		}
	}

	/// <summary>A checkpoint with its flame, gem UI, and the wall behind it that rises when it is reached.</summary>
	static void CheckPoint(Transform level, int area, float x)
	{
		// The area's children are placed relative to this group at the checkpoint's x.
		var group = Make("Area" + area, level, new Vector3(x, 0, 0));
		var go = Make("CheckPoint", group.transform, Vector3.zero);
		// The trigger is 4 high and centred 2 up, so it reaches from the ground at 0 to 4.
		Box(go, new Vector3(2, 4, 2), true, new Vector3(0, 2, 0));
		var checkPoint = go.AddComponent<CheckPoint>();
		checkPoint.m_Area = area;
		checkPoint.m_CameraOffset = new Vector3(0, 3, -15);
		checkPoint.m_SpawnOffset = new Vector3(0, 1, 0);
		// The checkpoint's flame starts switched off.
		Off(go.AddComponent<Fire>()).m_FireKind = FireKind.CheckPoint;
		go.AddComponent<Entry_CheckPoint>();
		for (int i = 0; i < GameConst.c_GemSuu_PerArea; i++) {
			// x = i - 1 puts the icon with index 1 at the centre.
			var gem = Make("GemUI_" + i, go.transform, new Vector3(i - 1, 4.5f, 0));
			gem.AddComponent<Renderer>().sharedMaterial = Mat("GemUI_" + i);
			gem.AddComponent<Tex_GemUI_CheckPoint>().m_MeshIndex = i;
		}
		// The back plate sits 0.1 behind the icons.
		var back = Make("GemUI_Back", go.transform, new Vector3(0, 4.5f, 0.1f));
		back.AddComponent<Tex_GemUI_CheckPoint_Back>();
		Make("Back", back.transform, Vector3.zero).AddComponent<Renderer>().sharedMaterial = Mat("GemUI_Back");

		var wall = Make("Wall", group.transform, new Vector3(-3, -4, 0));
		var tween = wall.AddComponent<Tween>();
		tween.m_TargetType = Tween.TargetType.Pos;
		// The tween works in world position, so it starts at x - 3, which is where the local (-3,
		// -4) under the group already puts it: for area 1 at 35, x 32.
		tween.m_VectorStart = new Vector3(x - 3, -4, 0);
		tween.m_VectorEnd = new Vector3(x - 3, 3, 0);
		tween.m_EaseType = EaseType.OutCubic;
		wall.AddComponent<Wall>();
		var mesh = Make("Mesh", wall.transform, Vector3.zero, "Block");
		// The 6-high wall spans y -7 to -1 at the tween's start, below the ground, and 0 to 6 when
		// it has risen to 3.
		Box(mesh, new Vector3(1, 6, 2), false);
		mesh.AddComponent<GridSize>().m_Size = new Vector3(1, 6, 2);
	}

	/// <summary>A gem, with a centre and a fringe hint above it, under one parent.</summary>
	static void Gem(Transform level, Vector3 pos, int area, int meshIndex)
	{
		var group = Make("GemGroup", level, pos);
		var gem = Make("Gem", group.transform, Vector3.zero);
		Box(gem, Vector3.one, true);
		var g = gem.AddComponent<Gem>();
		g.m_MeshIndex = meshIndex;
		g.m_Area = area;
		// Ids are area × c_GemSuu_PerArea + meshIndex, so gems of different areas never share an
		// id while meshIndex stays below c_GemSuu_PerArea.
		g.m_GemId = area * GameConst.c_GemSuu_PerArea + meshIndex;
		gem.AddComponent<GridSize>();
		gem.AddComponent<Entry_Gem>();
		foreach (var kind in new[] { GemHintKind.Center, GemHintKind.Fringe }) {
			// The centre hint floats 1.5 above the gem and the fringe hint 3.
			var hint = Make("GemHint_" + kind, group.transform, new Vector3(0, kind == GemHintKind.Center ? 1.5f : 3f, 0));
			hint.AddComponent<GridSize>();
			// The hint particle starts switched off.
			Off(hint.AddComponent<GemHintParticle>()).m_Kind = kind;
			hint.AddComponent<GemHint>();
			hint.AddComponent<Entry_GemHint>();
		}
	}

	/// <summary>A switch that smoke turns on, its Target that turns, and a lamp that glows with it.</summary>
	static void SmokeSwitch(Transform level, Vector3 pos)
	{
		var group = Make("SmokeSwitchGroup", level, pos);
		// Tagged "SmokeSwitch"; its 2 × 0.5 × 1 box matches its GridSize.
		var go = Make("SmokeSwitch", group.transform, Vector3.zero, "SmokeSwitch");
		Box(go, new Vector3(2, 0.5f, 1), false);
		go.AddComponent<GridSize>().m_Size = new Vector3(2, 0.5f, 1);
		go.AddComponent<SmokeSwitch>();
		var lamp = Make("Lamp", go.transform, new Vector3(0, 0.5f, 0));
		lamp.AddComponent<Renderer>().sharedMaterial = Mat("SwitchLamp");
		var glow = lamp.AddComponent<Tween>();
		glow.m_TargetType = Tween.TargetType.Emissive;
		glow.m_VectorEnd = Vector3.one;
		glow.m_NoActiveSpeed = -1;
		lamp.AddComponent<SmokeSwitchReaction>();
		// The turning target sits 3 units right of and 2 below the switch.
		var target = Make("Target", group.transform, new Vector3(3, -2, 0));
		target.AddComponent<Renderer>().sharedMaterial = Mat("SwitchTarget");
		var turn = target.AddComponent<Tween>();
		turn.m_TargetType = Tween.TargetType.Rot;
		turn.m_VectorEnd = new Vector3(0, 0, 180);
		// It turns 180° over 2 s, as a looping tween.
		turn.m_TimeMax = 2;
		turn.m_LoopType = Tween.LoopType.Loop;
		target.AddComponent<SmokeSwitchSE>();
	}

	static void EnemySpawner(Transform level, Vector3 pos, int area, EnemyType type, float dir)
	{
		var group = Make(type == EnemyType.Cool ? "CoolSpawnPoint" : "HotSpawnPoint", level, pos);
		var spawner = Make("Spawner", group.transform, Vector3.zero).AddComponent<EnemySpawner>();
		spawner.m_EnemyType = type;
		spawner.m_Area = area;
		// Each spawner gets both a hot and a cool prefab, whatever its m_EnemyType.
		spawner.m_HotPrefab = EnemyPrefab(true);
		spawner.m_CoolPrefab = EnemyPrefab(false);
		var detect = Make("Detect", group.transform, Vector3.zero);
		Box(detect, new Vector3(1, 1, 1), true);
		detect.AddComponent<EnemySpawnerDetect>();
		// The names must match the spawner's private fields exactly, and the values their types: a
		// float direction, a float interval, an int count.
		Set(spawner, "InitObjDir", dir);
		Set(spawner, "Interval", 3f);
		Set(spawner, "SpawnMaxSuu", 2);
	}

	static GameObject EnemyPrefab(bool hot)
	{
		// Hot enemies are tagged "Enemy", cool ones "CoolEnemy".
		var go = Make(hot ? "HotEnemy" : "CoolEnemy", null, Vector3.zero, hot ? "Enemy" : "CoolEnemy");
		go.AddComponent<Rigidbody>();
		Box(go, Vector3.one, false);
		go.AddComponent<GridSize>();
		Make("Mesh", go.transform, Vector3.zero).AddComponent<Renderer>().sharedMaterial = Mat(go.name);
		Make("Point light", go.transform, new Vector3(0, 0.5f, -2)).AddComponent<Light>();
		var head = Make("Head", go.transform, new Vector3(0, 0.6f, 0));
		// The head trigger spans 0.45 to 0.75, over the body's top at 0.5.
		Box(head, new Vector3(0.8f, 0.3f, 0.8f), true);
		if (hot) {
			var enemy = go.AddComponent<Enemy>();
			enemy.m_MoveSpeed = 3;
			go.AddComponent<Entry_HotEnemy>();
			go.AddComponent<Fire>().m_FireKind = FireKind.HotEnemy;
			var hand = Make("Hand", go.transform, new Vector3(0.65f, 0, 0));
			// The hand box spans x 0.5 to 0.8, just in front of the body.
			Box(hand, new Vector3(0.3f, 0.6f, 0.6f), true);
			hand.AddComponent<EnemyHand>();
			head.AddComponent<EnemyHead>();
		}
		else {
			go.AddComponent<CoolEnemy>().m_MoveSpeed = 2;
			go.AddComponent<Entry_CoolEnemy>();
			foreach (var side in new[] { "Detect_Forward", "Detect_Back" }) {
				// The detect boxes cover x 0.5 to 6.5 ahead and -6.5 to -0.5 behind, and y -4 to
				// 2.
				var detect = Make(side, go.transform, new Vector3(side == "Detect_Forward" ? 3.5f : -3.5f, -1, 0));
				Box(detect, new Vector3(6, 6, 1), true);
				detect.AddComponent<CoolEnemyDetect>();
			}
			head.AddComponent<CoolEnemyHead>();
		}
		return Engine.Prefab(go);
	}

	//----------------------------------------
	// Ending

	static void BuildEnding()
	{
		new GameObject("VKeyUpdater").AddComponent<VKeyUpdater>();
		BgmManagers();
		// Ending has no SEManager, particle, object or smoke managers, only input and music.
		new GameObject("Ending").AddComponent<Ending>();
	}
}
