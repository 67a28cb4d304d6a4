using System;
using System.IO;
using MagneticPuzzle;
using UnityEngine;
using Xunit;

// The lobby from the start (boot scene, then the MagneticPuzzle scene's lobby), driven through its own panels and
// buttons, and the rules those jobs rest on: which stage is open, hearts coming back, prices and shortfalls.
public class LobbyTests : IDisposable
{
	const string Lobby = "UI Root/Lobby";
	const string Map = "UI Root/Lobby/m_stageMapRoot/";
	readonly string m_data = Path.Combine(Path.GetTempPath(), "mp-lobby-" + Guid.NewGuid().ToString("N"));

	public LobbyTests()
	{
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_data);
		Player.Reset();
	}

	public void Dispose()
	{
		Player.Reset();
		try { Directory.Delete(m_data, true); } catch (IOException) { }
	}

	static UserDataManager User { get { return XCSingleton<UserDataManager>.instance; } }

	// from the boot scene to the lobby, with today's daily reward closed
	static void StartGame()
	{
		Program.RegisterScenes();
		Player.LoadScene(Program.LogoScene);
		for (int i = 0; i < 300 && Player.SceneName != Program.MainScene; i++)
			Player.Frames(1);
		Player.Frames(5);
		if (Player.Find(Lobby + "/DailyRewardPanel").activeSelf)
			Click(Lobby + "/DailyRewardPanel/CloseButton");
		Player.Frames(20);
	}

	// the phone is closed and the game started again: what was saved is loaded
	static void Restart()
	{
		User.SaveAll();
		GameManager.gameStageData = null;
		Player.Reset();
		StartGame();
	}

	static void Click(string path)
	{
		Assert.True(Player.Click(path), path);
		Player.Frames(2);
	}

	static bool Shown(string path)
	{
		GameObject go = Player.Find(path);
		return go != null && go.activeInHierarchy;
	}

	// progress up to (not including) stage: every stage before it cleared with 3 stars, its ports passed
	static void ClearUpTo(string stage)
	{
		User.StageClearData.AddStageInfoForTest(stage);
		foreach (GameStageData.OpenCondition condition in DataManager.instance.GameStage.GetStageData(stage).OpenConditions)
			if (condition.Type == GameStageData.OpenCondition.TYPE.SOC_PORT_OPEN)
				User.StageClearData.AddPortInfo(condition.Param, 0, true);
	}

	[Fact]
	public void TheMapShowsTheNextStagesThemeAndOnlyAnOpenStageStarts()
	{
		StartGame();
		Assert.True(Shown(Map + "StageMap_theme1/theme1/stage1/m_stageOpenObject"));
		Assert.True(Shown(Map + "StageMap_theme1/theme1/stage2/m_stageCloseObject"));

		Click(Map + "StageMap_theme1/theme1/stage2");
		Assert.Null(GameManager.gameStageData);
		Assert.True(Shown(Lobby));

		Click(Map + "StageMap_theme1/theme1/stage1");
		Player.Frames(30);
		Assert.Equal("stage1", GameManager.gameStageData.InternalName);
		Assert.True(Shown("UI Root/Game/StageInfo"));

		ClearUpTo("stage6");
		Restart();
		Assert.True(Shown(Map + "StageMap_theme2/theme2/stage6/m_stageOpenObject"));
		Assert.Null(Player.Find(Map + "StageMap_theme1"));
		Assert.Empty(Player.Errors);
	}
}
