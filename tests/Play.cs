using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example host afresh, at the title, with its own empty save folder, and
/// drives it with the example's key commands.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string m_SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Environment.SetEnvironmentVariable("UNITY_PREFS_DIR", m_SaveDir);
		Host.Start();
		// A new program starts with the game's statics fresh; one test process brings them back so.
		VKey.Instance.Update();
		GameInput.Instance.Update();
		SaveData.Instance.Load();
	}

	/// <summary>No script may have thrown or logged an error on the way.</summary>
	public void Dispose()
	{
		if (Directory.Exists(m_SaveDir)) Directory.Delete(m_SaveDir, true);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Runs the commands; Engine.Played then holds the sounds that they played.</summary>
	protected static void Run(params string[] commands)
	{
		Engine.Played.Clear();
		foreach (var c in commands) Host.Run(c);
	}

	protected static Player ThePlayer { get { return ObjectManager.Instance.m_Player[0].m_Player; } }

	protected static void Teleport(float x, float y = 1)
	{
		ThePlayer.transform.position = new Vector3(x, y, 0);
	}

	protected static Grass GrassAt(float x)
	{
		return GameObject.FindGameObjectsWithTag("Grass").Select(g => g.GetComponent<Grass>()).Single(g => g.transform.position.x == x);
	}

	/// <summary>Title: open the menu and run New Game; play starts in area 0.</summary>
	protected static void NewGame()
	{
		Run("A 1", "none 3", "A 1", "none 12");
	}
}
