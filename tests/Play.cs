using System;
using System.IO;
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
	}

	public void Dispose()
	{
		if (Directory.Exists(m_SaveDir)) Directory.Delete(m_SaveDir, true);
	}

	protected static void Run(params string[] commands)
	{
		foreach (var c in commands) Host.Run(c);
	}

	/// <summary>Title: open the menu and run New Game; play starts in area 0.</summary>
	protected static void NewGame()
	{
		Run("A 1", "none 3", "A 1", "none 12");
	}
}
