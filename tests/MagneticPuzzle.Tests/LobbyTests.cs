using System;
using System.IO;
using System.Reflection;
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
		NewProcess();
	}

	// what a new start of the app clears: the engine and the game's own statics (the loaded tables with their
	// language, the stage last played)
	static void NewProcess()
	{
		Player.Reset();
		typeof(DataManager).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameManager.gameStageData = null;
		GameManager.nextGameStageData = null;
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
		Boot();
		if (Player.Find(Lobby + "/DailyRewardPanel").activeSelf)
			Click(Lobby + "/DailyRewardPanel/CloseButton");
		Player.Frames(20);
	}

	static void Boot()
	{
		Program.RegisterScenes();
		Player.LoadScene(Program.LogoScene);
		// the boot waits for the cross-promotion request, which fails offline in real time
		DateTime until = DateTime.Now.AddSeconds(30);
		while (Player.SceneName != Program.MainScene && DateTime.Now < until)
		{
			Player.Frames(1);
			System.Threading.Thread.Sleep(5);
		}
		Player.Frames(5);
	}

	// the phone is closed and the game started again: what was saved is loaded
	static void Restart()
	{
		User.SaveAll();
		NewProcess();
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

	[Fact]
	public void TheTopBarShowsHeartsGoldAndEssenceAndHeartsComeBackOverTime()
	{
		StartGame();
		User.UserData.UseHeart(3);
		User.UserData.AddEssence(7);
		Player.Frames(1);
		Assert.Equal("2", Player.Text(Lobby + "/TopBar/m_heartNumber"));
		Assert.Equal(User.UserData.Gold.ToString("n0"), Player.Text(Lobby + "/TopBar/m_goldNumber"));
		Assert.Equal("7", Player.Text(Lobby + "/TopBar/m_crystalNumber"));
		Assert.StartsWith("29:5", Player.Text(Lobby + "/TopBar/m_heartTimeLabel"));

		// half an hour later (HeartRefreshSeconds 1800) a heart has come back
		Player.Set(User.UserData, "m_lastHeartUpdateTime", DateTime.Now.AddSeconds(-1801).Ticks);
		Player.Frames(1);
		Assert.Equal("3", Player.Text(Lobby + "/TopBar/m_heartNumber"));

		Click(Lobby + "/TopBar/HeartButton");
		Assert.True(Shown(Lobby + "/HeartPanel"));
		Assert.Equal("3", Player.Text(Lobby + "/HeartPanel/m_heartNumber"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheDailyRewardComesOnceADay()
	{
		Boot();
		Assert.True(Shown(Lobby + "/DailyRewardPanel"));
		Assert.Equal("X Gold 100", Player.Text(Lobby + "/DailyRewardPanel/Day1/m_rewardLabel"));
		long gold = User.UserData.Gold;

		Restart();
		Assert.False(Shown(Lobby + "/DailyRewardPanel"));
		Assert.Equal(gold, User.UserData.Gold);

		// the next day: day 2's booster
		User.UserData.LastDailyRewardTime = DateTime.Now.AddDays(-1).Ticks;
		User.SaveUserData();
		NewProcess();
		Boot();
		Assert.True(Shown(Lobby + "/DailyRewardPanel/Day2/m_checkObject"));
		Assert.Equal(1, User.Booster.GetBoosterInfo("ready_turn").Count);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheGoldShopBuysGoldWithEssenceAndTooLittleEssenceLeadsToTheCashShop()
	{
		StartGame();
		User.UserData.AddEssence(15);
		long gold = User.UserData.Gold;

		Click(Lobby + "/TopBar/GoldButton");
		Assert.Equal("10", Player.Text(Lobby + "/GoldShopPanel/m_grid/gold_1000/m_priceLabel"));
		Click(Lobby + "/GoldShopPanel/m_grid/gold_1000");
		Assert.Equal(gold + 1000, User.UserData.Gold);
		Assert.Equal(5, User.UserData.Essence);
		Assert.Equal((gold + 1000).ToString("n0"), Player.Text(Lobby + "/GoldShopPanel/m_curGoldLabel"));

		Click(Lobby + "/GoldShopPanel/m_grid/gold_1000");
		Player.Frames(20);
		Assert.Equal(gold + 1000, User.UserData.Gold);
		Assert.False(Shown(Lobby + "/GoldShopPanel"));
		Assert.True(Shown(Lobby + "/CashShopPanel"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheStarBoxOpensWhenTheThemeHasTheStars()
	{
		ClearUpTo("stage3");
		StartGame();
		Click(Map + "StageMap_theme1/theme1/starbox_theme1");
		Assert.Equal("6/9", Player.Text(Lobby + "/StarBoxPanel/m_barGaugeLabel"));
		Assert.False(Player.Find(Lobby + "/StarBoxPanel/ReceiveButton").GetComponent<UIButton>().isEnabled);
		Click(Lobby + "/StarBoxPanel/CloseButton");
		Player.Frames(20);

		ClearUpTo("stage4");
		Restart();
		long essence = User.UserData.Essence;
		Click(Map + "StageMap_theme1/theme1/starbox_theme1");
		Assert.Equal("9/9", Player.Text(Lobby + "/StarBoxPanel/m_barGaugeLabel"));
		Click(Lobby + "/StarBoxPanel/ReceiveButton");
		Assert.Equal(essence + 10, User.UserData.Essence);
		Assert.True(User.StageClearData.GetStarBoxInfo("starbox_theme1").Received);
		Assert.Empty(Player.Errors);
	}
}
