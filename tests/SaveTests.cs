using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class SaveTests : Play
{
	/// <summary>Runs the example as its own program, with the commands on its standard input.</summary>
	string RunExample(params string[] commands)
	{
		var info = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\"") {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
		};
		info.Environment["UNITY_PREFS_DIR"] = m_SaveDir;
		using (var process = Process.Start(info)) {
			process.StandardInput.Write(string.Join("\n", commands) + "\n");
			process.StandardInput.Close();
			var output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	// Job 14: the area reached and the gems survive a restart of the program.
	[Fact]
	public void AreaAndGemSurviveARestart()
	{
		var first = RunExample("A 1", "none 3", "A 1", "none 12", "Right 36", "none 40", "A 1", "none 40",
			"Right 10", "Right+A 1", "Right 40", "Right+A 1", "Right 60", "Right+A 1", "Right 40", "Right+A 1", "Right 60");
		Assert.Contains("save area 2 gems 100000000000000000000", first.Split('\n').Last(l => l.Length > 0));

		var second = RunExample("A 1", "none 3", "A 1", "none 2", "Left 1", "none 1", "Left 1", "none 1", "Left 1").Split('\n');
		Assert.Contains("menu Open:ToStageSelect", second[1]);
		Assert.Contains("StageSelect select 2", second[5]);
		Assert.Contains("StageSelect select 1", second[7]);
		Assert.Contains("StageSelect select 0 area -100 gem total 01", second[9]);
		Assert.Contains("save area 2 gems 100000000000000000000", second[9]);

		// New Game wipes the save, and quitting keeps it wiped.
		RunExample("A 1", "none 3", "Up 1", "none 1", "A 1", "none 3");
		Assert.Contains("menu Open:PlayGame", RunExample("A 1").Split('\n')[1]);
	}

	// A save whose gem count is not 21 is replaced by 21 empty slots; Delete wipes the save.
	[Fact]
	public void OtherGemCountIsReplacedAndDeleteWipes()
	{
		UnityEngine.PlayerPrefs.SetInt("Area", 3);
		PlayerPrefsX.SetBoolArray("GemState", new[] { true, true, true });
		SaveData.Instance.Load();
		Assert.Equal(3, SaveData.Instance.m_Area);
		Assert.Equal(new bool[21], SaveData.Instance.m_GemState);

		SaveData.Instance.Delete();
		Assert.False(SaveData.Instance.IsExist());
		SaveData.Instance.Load();
		Assert.Equal(0, SaveData.Instance.m_Area);
	}
}
