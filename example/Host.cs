// The example host's frame driver: starts the game at the Title scene, turns key commands into
// Unity's input for each frame, and says in one line what a player would see and hear.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// "none" is accepted as a key, but no input line below tests it, so "none 30" runs 30 frames
	/// with both axes at 0 and every button and key released.
	/// </summary>
	static readonly string[] s_Keys = { "Left", "Right", "Up", "Down", "A", "B", "Start", "1", "none" };

	/// <summary>Starts afresh (the save folder comes from UNITY_PREFS_DIR) and loads the title.</summary>
	public static void Start()
	{
		// Reset destroys every object and clears time, input and PlayerPrefs; Register has to run
		// before LoadScene, which looks the builder up by the scene's name.
		Engine.Reset();
		RestartData.Instance.Reset();
		Scenes.Register();
		Engine.LoadScene("Title");
	}

	/// <summary>One command: keys joined by '+' and a frame count, e.g. "Right+A 10" or "none 30".</summary>
	public static void Run(string command)
	{
		// Tabs and runs of spaces both split, so "Right+A   10" gives "Right+A" and "10"; without
		// a count the command runs one frame.
		var parts = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		var keys = parts[0].Split('+');
		var unknown = keys.FirstOrDefault(k => !s_Keys.Contains(k));
		// An unknown key ends the command before any input is set, so nothing is changed and no
		// frame runs.
		if (unknown != null) throw new ArgumentException("Unknown key '" + unknown + "'; keys are " + string.Join(", ", s_Keys) + ".");
		int frames = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		// Holding both opposite keys cancels: "Left+Right" gives 1 - 1 = 0.
		Input.SetAxis("Horizontal", (keys.Contains("Right") ? 1 : 0) - (keys.Contains("Left") ? 1 : 0));
		Input.SetAxis("Vertical", (keys.Contains("Up") ? 1 : 0) - (keys.Contains("Down") ? 1 : 0));
		// Buttons not named are set to false, so each command replaces everything the previous one
		// held.
		foreach (var button in new[] { "A", "B", "Start" }) Input.SetButton(button, keys.Contains(button));
		Input.SetKey(KeyCode.Alpha1, keys.Contains("1"));
		// IsQuit is checked before each frame, so a quit during "none 100" skips the frames that
		// are left.
		for (int i = 0; i < frames && !Engine.IsQuit; i++) Engine.Frame();
	}

	public static string Status()
	{
		var line = "frame " + Time.frameCount + " | " + Engine.SceneName;
		if (Engine.IsQuit) return line + " | quit";
		if (Engine.SceneName == "Title") {
			line += " | menu " + TitleMenu.Instance.m_State + (TitleMenu.Instance.m_State == TitleMenu.State.Open ? ":" + TitleMenu.Instance.m_SelectedCommand : "");
		}
		if (Engine.SceneName == "InGame") {
			line += " | " + InGame.Instance.m_State + " select " + InGame.Instance.m_SelectedArea + " area " + AreaManager.Instance.m_AreaNow;
			if (InGame.Instance.m_State == InGame.State.StageSelect) {
				var digits = UnityEngine.Object.FindObjectOfType<InGameUI>().GetComponentsInChildren<Tex_StageSelect_Number>();
				// Texture names "Number_0" to "Number_9" lose their prefix, so digits showing 0
				// and 7 print as "07"; a digit with no texture adds nothing.
				line += " gem total " + string.Concat(digits.Select(d => d.GetComponent<UnityEngine.UI.RawImage>().texture?.name.Replace("Number_", "")));
			}
			var players = ObjectManager.Instance.m_Player;
			if (players.Count > 0) {
				var player = players[0].m_Player;
				line += " | player " + player.transform.position + " " + player.m_HP
					+ (player.GetComponentInChildren<GroundCheck>().m_IsGround ? " grounded" : " airborne")
					+ (player.GetComponentInChildren<PlayerHand>().m_IsHaving ? " carrying" : "");
			}
			line += " | pause " + PauseMenu.Instance.m_State + (PauseMenu.Instance.m_State == PauseMenu.State.Open ? ":" + PauseMenu.Instance.m_SelectedCommand : "");
			line += " | gems seen " + ObjectManager.Instance.m_Gem.Count(g => g.m_Gem.m_IsHitSmoke);
		}
		// One character per saved flag: three flags with only the first set print "100".
		line += " | save area " + SaveData.Instance.m_Area + " gems " + string.Concat(SaveData.Instance.m_GemState.Select(g => g ? '1' : '0'));
		var bgm = UnityEngine.Object.FindObjectOfType<BGM>();
		// FindObjectOfType searches only objects in the scene, so the BGM prefab kept out of every
		// scene is never found; "-" means no BGM instance exists.
		line += " | bgm " + (bgm ? bgm.GetComponent<AudioSource>().clip.name : "-");
		line += " | sounds " + (Engine.Played.Count > 0 ? string.Join(",", Engine.Played) : "-");
		// Clearing here makes each status line list only the clips played since the previous one.
		Engine.Played.Clear();
		// Drawn is cleared each frame just before OnRenderObject, so these are the first two draws
		// of the last frame run.
		if (Graphics.Drawn.Count >= 2) line += " | smoke hot " + Graphics.Drawn[0] + " cool " + Graphics.Drawn[1];
		return line;
	}
}
