/*
 * Drives the game through scripted runs of input and checks its menus: the title screen and its
 * menu, the stage select reached through Continue, the pause menu during play, and the way from
 * the ending back to the title. Each test hands Run strings that name a key and a count. It then
 * asserts on the scene name, menu states, sounds in Engine.Played, the Host.Status text and object
 * transforms. Continue writes the save keys before it presses through the title, so its argument
 * decides which areas and gems the stage select shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	// Job 1: the title's music, burning grass and letters, its menu and New Game.
	[Fact]
	public void TitleMenuOpensAndNewGameWipesTheSave()
	{
		// A saved area is written first, so the last check proves New Game wiped the save rather
		// than that no save ever existed.
		PlayerPrefs.SetInt("Area", 4);
		Run("none 100");
		Assert.Contains("bgm BGM_Title", Host.Status());
		var grass = Title.Instance.m_GrassEvent.Select(e => e.m_Target.GetComponent<Grass>().IsFire()).ToArray();
		// After 100 frames only the first two of the three grass events have set their grass
		// alight.
		Assert.Equal(new[] { true, true, false }, grass);
		Run("none 60");
		Assert.All(Title.Instance.m_TitleMesh.GetComponentsInChildren<Tween>(), t => Assert.True(t.m_IsActive && t.transform.localScale.x > 0));

		Run("A 1");
		Assert.Equal(TitleMenu.State.Open, TitleMenu.Instance.m_State);
		Assert.Contains("SE_UI_PauseEnter", Engine.Played);
		Assert.True(Object.FindObjectOfType<Player>().GetComponentInChildren<Animator>().GetBool("standUp"));
		Assert.Equal(TitleMenu.Command.ToStageSelect, TitleMenu.Instance.m_SelectedCommand);

		// With a save present the cursor opened on ToStageSelect, and one Up moves it to PlayGame.
		Run("none 3", "Up 1", "none 1");
		Assert.Equal(TitleMenu.Command.PlayGame, TitleMenu.Instance.m_SelectedCommand);
		Assert.Contains("SE_UI_MoveCursor", Engine.Played);
		Run("A 1", "none 12");
		// The status line gives the scene, the play state, select and area 0, and the player
		// standing at (0, 1, 0).
		Assert.Contains("InGame | GamePlay select 0 area 0 | player (0.00, 1.00, 0.00) Fire", Host.Status());
		Assert.False(SaveData.Instance.IsExist());
	}

	// The cursor wraps both ways; Exit quits.
	[Fact]
	public void TitleCursorWrapsAndExitQuits()
	{
		Run("A 1", "none 3", "Up 1");
		// Up from the opening command reaches Exit and Down wraps back to PlayGame. Together with
		// the test above, this fits the order PlayGame, ToStageSelect, Exit, wrapping at both
		// ends.
		Assert.Equal(TitleMenu.Command.Exit, TitleMenu.Instance.m_SelectedCommand);
		Run("none 1", "Down 1");
		Assert.Equal(TitleMenu.Command.PlayGame, TitleMenu.Instance.m_SelectedCommand);
		Run("none 1", "Up 1", "none 1", "A 1");
		Assert.True(Engine.IsQuit);
	}

	// Forty seconds without a key reload the title, and its timeline starts again.
	[Fact]
	public void IdleTitleReloads()
	{
		// Per these assertions, 1195 idle frames put the clock above 39 seconds, about a thirtieth
		// of a second per frame. Ten more frames pass forty seconds, and the reloaded title's
		// clock is back under one.
		Run("none 1195");
		Assert.True(Title.Instance.m_Time > 39);
		Run("none 10");
		Assert.True(Title.Instance.m_Time < 1);
		Assert.Equal("Title", Engine.SceneName);
	}

	/// <summary>Title with a save of the given area and gems: Continue opens the stage select.</summary>
	static void Continue(int area, params int[] gems)
	{
		PlayerPrefs.SetInt("Area", area);
		// Twenty-one gem flags: flag i is set when i is among the given gems.
		PlayerPrefsX.SetBoolArray("GemState", Enumerable.Range(0, 21).Select(i => gems.Contains(i)).ToArray());
		Run("A 1", "none 3", "A 1", "none 2");
	}

	// Job 2: the stage select offers the areas reached, lights and shows the chosen checkpoint and the gems.
	[Fact]
	public void StageSelectChoosesAnAreaAndStartsThere()
	{
		Continue(2, 3, 4, 12);
		Assert.Equal(InGame.State.StageSelect, InGame.Instance.m_State);
		// The choice starts at area 0, so two Right presses select area 2. The 60 frames pass
		// before the camera is checked against that checkpoint.
		Run("Right 1", "none 1", "Right 1", "none 60");
		var checkPoints = ObjectManager.Instance.m_CheckPoint.Select(e => e.m_CheckPoint).ToList();
		Assert.Equal(new[] { 2 }, checkPoints.Where(c => c.m_IsActive).Select(c => c.m_Area));
		var target = checkPoints[2].transform.position + checkPoints[2].m_CameraOffset;
		Assert.True(Vector3.Distance(GameObject.FindGameObjectWithTag("MainCamera").transform.position, target) < 1);
		var area1Gems = checkPoints[1].GetComponentsInChildren<Tex_GemUI_CheckPoint>().Select(g => g.GetComponent<Renderer>().enabled);
		// The save holds gems 3 and 4, which show here as checkpoint 1's first two of three gem
		// marks. Gem 12 lies outside that checkpoint.
		Assert.Equal(new[] { true, true, false }, area1Gems);
		Assert.True(checkPoints[1].GetComponentInChildren<Tex_GemUI_CheckPoint_Back>().transform.FindChild("Back").GetComponent<Renderer>().enabled);
		var digits = Object.FindObjectOfType<InGameUI>().GetComponentsInChildren<Tex_StageSelect_Number>().Select(n => n.GetComponent<UnityEngine.UI.RawImage>().texture.name);
		// The two digits read 0 and 3, matching the three gems in the save.
		Assert.Equal(new[] { "Number_0", "Number_3" }, digits);

		Run("A 1", "none 2");
		Assert.Equal(InGame.State.GamePlay, InGame.Instance.m_State);
		Assert.Equal(2, AreaManager.Instance.m_AreaNow);
		Assert.Equal(new[] { 0, 1, 2 }, checkPoints.Where(c => c.m_IsActive).Select(c => c.m_Area));
		Assert.Equal(3f, GameObject.Find("Area1").transform.FindChild("Wall").localPosition.y, 3);
		Assert.Equal(new Vector3(Scenes.CheckPointX[2], 1, 0), ObjectManager.Instance.m_Player[0].transform.position);
	}

	// The choice wraps at the area saved, both ways.
	[Fact]
	public void StageSelectWrapsAtTheSavedArea()
	{
		Continue(1);
		Run("Left 1");
		Assert.Equal(1, InGame.Instance.m_SelectedArea);
		Run("none 1", "Right 1");
		// With area 1 saved the choice starts at 0. Left wraps to 1, and Right from 1 wraps to 0.
		// Two more Right presses go to 1 and back to 0.
		Assert.Equal(0, InGame.Instance.m_SelectedArea);
		Run("none 1", "Right 1", "none 1", "Right 1");
		Assert.Equal(0, InGame.Instance.m_SelectedArea);
	}

	// Job 12: the pause menu during play.
	[Fact]
	public void PauseMenuOpensMovesAndRunsItsCommands()
	{
		NewGame();
		Run("Start 1");
		Assert.Equal(PauseMenu.State.Open, PauseMenu.Instance.m_State);
		Assert.Contains("SE_UI_PauseEnter", Engine.Played);
		var header = Object.FindObjectOfType<MovieTex_PauseMenuHeader>();
		Assert.Same(header.m_Enter, header.GetComponent<UnityEngine.UI.RawImage>().material);
		Run("none 40");
		Assert.Same(header.m_Stay, header.GetComponent<UnityEngine.UI.RawImage>().material);
		Run("Right 10");
		// Ten frames of Right while paused leave the player at x 0, so play input is held off
		// during the pause.
		Assert.Equal(0f, ObjectManager.Instance.m_Player[0].transform.position.x);

		Run("Up 1");
		Assert.Equal(PauseMenu.Command.ToTitle, PauseMenu.Instance.m_SelectedCommand);
		Run("none 2");
		Assert.Equal(Color.red, Object.FindObjectOfType<InGameUI>().transform.FindChild("PauseMenuUI").FindChild("ToTitle").GetComponent<UnityEngine.UI.Text>().color);
		// Down then Up cancel out and leave ToTitle; the next Up reaches ToStageSelect.
		Run("Down 1", "none 1", "Up 1", "none 1", "Up 1", "none 1");
		Assert.Equal(PauseMenu.Command.ToStageSelect, PauseMenu.Instance.m_SelectedCommand);
		Run("B 1");
		Assert.Equal(PauseMenu.State.Close, PauseMenu.Instance.m_State);
		// In the next test A at once resumes, but here it leads to the stage select, so the cursor
		// kept ToStageSelect through the close with B.
		Run("Start 1", "none 1", "A 1", "none 1");
		Assert.Equal("InGame", Engine.SceneName);
		Assert.Equal(InGame.State.StageSelect, InGame.Instance.m_State);
	}

	// Resume closes the menu; Restart plays the same area again.
	[Fact]
	public void PauseResumesAndRestarts()
	{
		NewGame();
		Run("Start 1", "none 1", "A 1");
		Assert.Equal(PauseMenu.State.Close, PauseMenu.Instance.m_State);
		Assert.Contains("SE_UI_Decide", Engine.Played);
		// Down from the opening command picks Restart, and the player moved by Right ends back at
		// (0, 1, 0).
		Run("Right 10", "Start 1", "none 1", "Down 1", "none 1", "A 1", "none 3");
		Assert.Equal(InGame.State.GamePlay, InGame.Instance.m_State);
		Assert.Equal(PauseMenu.State.Close, PauseMenu.Instance.m_State);
		Assert.Equal(new Vector3(0, 1, 0), ThePlayer.transform.position);
	}

	// Game input waits three frames once it is allowed again, here after the pause closes.
	[Fact]
	public void GameInputWaitsThreeFramesAfterThePause()
	{
		NewGame();
		Run("Start 1", "none 1", "Start 1");
		// Select is lazy, so ToArray does the running: each element runs one frame of Right and
		// then reads the key. The key shows only from the third frame on.
		var allowed = Enumerable.Range(0, 4).Select(i => { Run("Right 1"); return GameInput.GetKey(GameInput.Key.Right); });
		Assert.Equal(new[] { false, false, true, true }, allowed.ToArray());
	}

	// Job 13: area 6 leads to the ending after two seconds; A there returns to the title, where
	// the player stands still.
	[Fact]
	public void AreaSixLeadsToTheEndingAndBackToTheTitle()
	{
		Continue(5);
		// Left from area 0 wraps to area 5, the last one reached. Right is then held for up to 80
		// frames until the player enters area 6.
		Run("Left 1", "A 1", "none 1");
		for (int i = 0; i < 80 && AreaManager.Instance.m_AreaNow != 6; i++) Run("Right 1");
		Assert.Equal(6, AreaManager.Instance.m_AreaNow);
		Run("none 55");
		Assert.Equal("InGame", Engine.SceneName);
		// The scene is still InGame 55 frames after area 6 is reached and is Ending ten frames
		// later, bracketing the two-second wait.
		Run("none 10");
		Assert.Equal("Ending", Engine.SceneName);
		Run("none 1");
		Assert.Contains("bgm BGM_Ending", Host.Status());
		Run("A 1", "none 1");
		Assert.Equal("Title", Engine.SceneName);
		var player = Object.FindObjectOfType<Player>().transform;
		var start = player.position;
		Run("Right 10", "A 1");
		// On the title the player ignores Right and A: its position stays the same and no jump
		// sound plays, while A opens the title menu.
		Assert.Equal(start, player.position);
		Assert.DoesNotContain("SE_Player_Jump", Engine.Played);
		Assert.Equal(TitleMenu.State.Open, TitleMenu.Instance.m_State);
	}
}
