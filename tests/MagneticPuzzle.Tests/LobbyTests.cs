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
		NewProcess();
	}

	// what a new start of the app clears: the engine (and with it the loaded tables) and the stage last played
	static void NewProcess()
	{
		Player.Reset();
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

	static void Tap()
	{
		Player.Command("press 360 1200");
		Player.Frames(1);
		Player.Command("release");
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

		// back from a first clear (as the clear panel records it): the map plays the clear, then opens stage2
		User.StageClearData.AddStageClearInfo("stage1", 700, 2);
		GUIStageMapCtrl.PlayOpen = true;
		XCSingleton<GUILoadingGame>.instance.LoadLobby();
		Assert.True(GUIStageMapCtrl.instance.IsPlaying);
		Assert.False(Shown(Map + "StageMap_theme1/theme1/stage2/m_stageOpenObject"));
		Player.Frames(90);
		Assert.False(GUIStageMapCtrl.instance.IsPlaying);
		Assert.True(Shown(Map + "StageMap_theme1/theme1/stage1/Star2"));
		Assert.False(Shown(Map + "StageMap_theme1/theme1/stage1/Star3"));
		Assert.True(Shown(Map + "StageMap_theme1/theme1/stage2/m_stageOpenObject"));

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
		Assert.True(Shown("UI Root/HeartPanel"));
		Assert.Equal("3", Player.Text("UI Root/HeartPanel/m_heartNumber"));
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
		Assert.Equal("10", Player.Text("UI Root/GoldShopPanel/m_grid/gold_1000/m_priceLabel"));
		Click("UI Root/GoldShopPanel/m_grid/gold_1000");
		Assert.Equal(gold + 1000, User.UserData.Gold);
		Assert.Equal(5, User.UserData.Essence);
		Assert.Equal((gold + 1000).ToString("n0"), Player.Text("UI Root/GoldShopPanel/m_curGoldLabel"));

		Click("UI Root/GoldShopPanel/m_grid/gold_1000");
		Player.Frames(20);
		Assert.Equal(gold + 1000, User.UserData.Gold);
		Assert.False(Shown("UI Root/GoldShopPanel"));
		Assert.True(Shown("UI Root/CashShopPanel"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheStarBoxOpensWhenTheThemeHasTheStars()
	{
		ClearUpTo("stage3");
		StartGame();
		Assert.True(Shown(Map + "StageMap_theme1/theme1/stage2/Star3"));
		Assert.False(Shown(Map + "StageMap_theme1/theme1/stage3/Star1"));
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

	// the map swap after a port opens plays the port, the loading cover and the arrival (about 3 s)
	static void WaitForMap(string theme)
	{
		for (int i = 0; i < 300 && Player.Find(Map + "StageMap_" + theme) == null; i++)
			Player.Frames(1);
		Player.Frames(120);
	}

	[Fact]
	public void APortOpensForGoldWhileItsTimeRunsAndForFreeWhenItIsUp()
	{
		StartGame();
		User.StageClearData.AddStageInfoForTest("stage6");
		Restart();
		// stage5 cleared: the port's hour started at this load; 60 minutes left cost 10 gold each
		Assert.Equal("0:59:59", Player.Text(Map + "StageMap_theme1/port1/m_timeLabel"));
		User.UserData.AddGold(600);
		long gold = User.UserData.Gold;
		Click(Map + "StageMap_theme1/port1");
		Assert.Equal("X600", Player.Text(Lobby + "/PortPanel/m_goldLabel"));
		Assert.Equal("X36", Player.Text(Lobby + "/PortPanel/m_cashLabel"));
		Click(Lobby + "/PortPanel/GoldButton");
		Assert.Equal(gold - 600, User.UserData.Gold);
		Assert.True(User.StageClearData.GetPortInfo("port1").Passed);
		WaitForMap("theme2");
		Assert.True(Shown(Map + "StageMap_theme2/theme2/stage6/m_stageOpenObject"));

		// again, with the hour gone by: the port opens for nothing
		User.StageClearData.AddPortInfo("port1", DateTime.Now.AddMinutes(-61).Ticks, false);
		User.UserData.AddGold(1000);
		Restart();
		gold = User.UserData.Gold;
		Click(Map + "StageMap_theme1/port1");
		Assert.False(Shown(Lobby + "/PortPanel"));
		Assert.True(User.StageClearData.GetPortInfo("port1").Passed);
		Assert.Equal(gold, User.UserData.Gold);
		WaitForMap("theme2");
		Assert.True(Shown(Map + "StageMap_theme2/theme2/stage6/m_stageOpenObject"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheNpcGivesItsFreeBoosterWhenItHasRecharged()
	{
		StartGame();
		ClearUpTo("stage3");
		Restart();
		// stage2 cleared opened the NPC's booster; its first one is ready 600 s later
		BoosterInfo booster = User.Booster.GetBoosterInfo("npc_turn");
		Click(Map + "StageMap_theme1/theme1/npc_turn");
		Assert.True(Shown(Lobby + "/NPCBoosterPanel"));
		Assert.StartsWith("0:09:5", Player.Text(Lobby + "/NPCBoosterPanel/m_timeLabel"));
		Click(Lobby + "/NPCBoosterPanel/ReceiveButton");
		Assert.Equal(0, booster.Count);

		booster.LastUpdateTime = DateTime.Now.AddSeconds(-601).Ticks;
		Player.Frames(1);
		Click(Lobby + "/NPCBoosterPanel/ReceiveButton");
		Assert.Equal(1, booster.Count);
		Player.Frames(90);
		Assert.False(Shown(Lobby + "/NPCBoosterPanel"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void ATreasureBoxOpensFreeWhenItsTimeIsUpAndOneIsBought()
	{
		StartGame();
		long gold = User.UserData.Gold;
		Click(Lobby + "/TreasureBoxButton");
		Assert.Equal("Please...", Player.Text(Lobby + "/TreasureBoxPanel/m_timeLabel"));
		Click(Lobby + "/TreasureBoxPanel/FreeOpenButton");
		Player.Frames(20);
		Assert.True(Shown(Lobby + "/TreasureOpenPanel"));
		Assert.True(User.UserData.Gold > gold);
		Click(Lobby + "/TreasureOpenPanel/SkipButton");

		// the next free box waits TreasureOpenSeconds (4 hours)
		Click(Lobby + "/TreasureBoxButton");
		Assert.StartsWith("3:59:5", Player.Text(Lobby + "/TreasureBoxPanel/m_timeLabel"));
		Assert.False(Player.Find(Lobby + "/TreasureBoxPanel/FreeOpenButton").GetComponent<UIButton>().isEnabled);
		Player.Set(User.UserData, "m_lastTreasureTime", DateTime.Now.AddSeconds(-14401).Ticks);
		Player.Frames(2);
		Assert.Equal("Please...", Player.Text(Lobby + "/TreasureBoxPanel/m_timeLabel"));
		Assert.True(Player.Find(Lobby + "/TreasureBoxPanel/FreeOpenButton").GetComponent<UIButton>().isEnabled);
		Assert.True(Shown(Lobby + "/TreasureBoxPanel/m_freeBoxSprite"));

		// bought: the gold box for 500 gold, after the yes/no question; it holds 100..300 gold
		User.UserData.AddGold(500);
		gold = User.UserData.Gold;
		Click(Lobby + "/TreasureBoxPanel/gold_box");
		Assert.True(Shown("UI Root/YesOrNoPanel"));
		Click("UI Root/YesOrNoPanel/YesButton");
		Player.Frames(20);
		Assert.True(Shown(Lobby + "/TreasureOpenPanel"));
		Assert.InRange(User.UserData.Gold - (gold - 500), 100, 300 + 1000);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void CharactersAreListedEquippedLevelledUpAndSpareCardsBecomeMileage()
	{
		StartGame();
		User.CharacterCard.AddCharacterInfo("bear1", 5);
		User.UserData.AddGold(1000);
		Click(Lobby + "/CharacterButton");
		Assert.True(Shown(Lobby + "/CharacterPanel/m_grid/c_1"));
		Assert.True(Shown(Lobby + "/CharacterPanel/m_grid/c_2"));
		Assert.True(Shown(Lobby + "/CharacterPanel/m_grid/c_3"));
		Click(Lobby + "/CharacterPanel/m_grid/c_1");
		Assert.Equal("Papa Bear", Player.Text(Lobby + "/CharacterPanel/m_nameLabel"));

		Click(Lobby + "/CharacterPanel/EquipButton");
		Assert.Equal(1, User.UserData.EquippedCard);
		Assert.True(Shown(Lobby + "/CharacterPanel/UnequipButton"));

		// level 2 costs 100 gold and 2 cards
		long gold = User.UserData.Gold;
		Click(Lobby + "/CharacterPanel/LevelUpButton");
		Assert.True(Shown(Lobby + "/CharacterLevelUpPanel"));
		Click(Lobby + "/CharacterLevelUpPanel/LevelUpButton");
		CharacterCardInfo card = User.CharacterCard.GetCharacterInfo("bear1");
		Assert.Equal(2, card.Level);
		Assert.Equal(3, card.Num);
		Assert.Equal(gold - 100, User.UserData.Gold);
		Player.Frames(150);
		Click(Lobby + "/CharacterLevelUpPanel/EffectButton");
		Player.Frames(30);

		// two spare cards of grade 1 into mileage
		Click(Lobby + "/CharacterPanel/ConvertMileageButton");
		Assert.True(Shown(Lobby + "/MileageConvertPanel"));
		Click(Lobby + "/MileageConvertPanel/PlusButton");
		Click(Lobby + "/MileageConvertPanel/PlusButton");
		Click(Lobby + "/MileageConvertPanel/ConvertButton");
		Assert.Equal(1, card.Num);
		Assert.Equal(2 * DataManager.instance.Character.GetCharacterData("bear1").GetMileageConvertNum(), User.UserData.CardMileage);
		Player.Frames(80);
		Assert.False(Shown(Lobby + "/MileageConvertPanel"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheBackKeyAsksWhetherToQuit()
	{
		StartGame();
		Player.Command("key escape");
		Player.Frames(2);
		Assert.True(Shown("UI Root/GameQuitPanel"));
		Click("UI Root/GameQuitPanel/NoButton");
		Player.Frames(20);
		Assert.False(Shown("UI Root/GameQuitPanel"));
		Assert.False(Player.QuitRequested);

		Player.Command("key escape");
		Player.Frames(2);
		Click("UI Root/GameQuitPanel/YesButton");
		Assert.True(Player.QuitRequested);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void ABoosterIsBoughtWithGoldAndTooLittleGoldLeadsToTheGoldShop()
	{
		StartGame();
		ClearUpTo("stage4");
		Restart();
		Click(Map + "StageMap_theme1/theme1/stage4");
		Player.Frames(30);
		Assert.True(Shown("UI Root/Game/StageInfo/Boosters/Booster0"));
		User.UserData.UseGold((int)User.UserData.Gold - 299);

		// ready_turn costs 300 gold
		Click("UI Root/Game/StageInfo/Boosters/Booster0");
		Assert.True(Shown("UI Root/Game/StageInfo/BuyBooster"));
		Assert.Equal("300", Player.Text("UI Root/Game/StageInfo/BuyBooster/m_boosterPrice"));
		Click("UI Root/Game/StageInfo/BuyBooster/BuyButton");
		Player.Frames(20);
		Assert.True(Shown("UI Root/GoldShopPanel"));
		Assert.False(Shown("UI Root/Game/StageInfo/BuyBooster"));
		Assert.Equal(0, User.Booster.GetBoosterInfo("ready_turn").Count);

		// back from the shop with enough gold: the purchase goes through
		User.UserData.AddGold(1);
		Click("UI Root/GoldShopPanel/CloseButton");
		Player.Frames(20);
		Assert.True(Shown("UI Root/Game/StageInfo/BuyBooster"));
		Click("UI Root/Game/StageInfo/BuyBooster/BuyButton");
		Player.Frames(20);
		Assert.Equal(0, User.UserData.Gold);
		Assert.Equal(1, User.Booster.GetBoosterInfo("ready_turn").Count);
		Assert.Equal("1", Player.Text("UI Root/Game/StageInfo/Boosters/Booster0/m_itemNumber"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheFirstLobbyAndInGameTutorialStepsPlay()
	{
		// in the lobby, once stage1 is cleared: a tap, then stage 2's button and nothing else
		StartGame();
		ClearUpTo("stage2");
		Restart();
		Assert.False(Shown(Lobby + "/DailyRewardPanel"));
		Assert.True(Shown(Lobby + "/Tutorial/WellDone"));
		Tap();
		Assert.False(Shown(Lobby + "/Tutorial/WellDone"));
		Assert.Equal("Tap stage 2 to play it.", Player.Text(Lobby + "/Tutorial/TapStage2/Label"));
		Click(Lobby + "/TreasureBoxButton");
		Assert.False(Shown(Lobby + "/TreasureBoxPanel"));
		Click(Map + "StageMap_theme1/theme1/stage2");
		Assert.Equal(1, PlayerPrefs.GetInt("t_0"));

		// in stage 2: once the board takes input, a tap moves the tutorial to its next step
		Click("UI Root/Game/StageInfo/StartButton");
		for (int i = 0; i < 300 && !Shown("UI Root/GameTutorial"); i++)
			Player.Frames(1);
		Animator tutorial = Player.Find("UI Root/GameTutorial").GetComponent<Animator>();
		Assert.Equal("Line up three blocks of one colour: drag a block to make a match.", Player.Text("UI Root/GameTutorial/Label"));
		Assert.True(tutorial.GetCurrentAnimatorStateInfo(0).IsName("tutorial_match"));
		Tap();
		Assert.True(tutorial.GetCurrentAnimatorStateInfo(0).IsName("tutorial_move"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void AStageIsOpenOnlyWhenEveryConditionHolds()
	{
		StartGame();
		GameStageDataManager stages = DataManager.instance.GameStage;
		Assert.True(User.IsStageOpen(stages.GetStageData("stage1")));
		Assert.False(User.IsStageOpen(null));
		Assert.False(User.IsStageOpen(stages.GetStageData("stage2")));
		Assert.Null(User.GetLastOpenedStage());

		User.StageClearData.AddStageClearInfo("stage1", 100, 1);
		Assert.True(User.IsStageOpen(stages.GetStageData("stage2")));
		Assert.Equal("stage2", User.GetLastOpenedStage().InternalName);

		// stage6 needs stage5 cleared and port1 passed: a port still counting down keeps it shut
		User.StageClearData.AddStageInfoForTest("stage6");
		Assert.False(User.IsStageOpen(stages.GetStageData("stage6")));
		User.StageClearData.AddPortInfo("port1", DateTime.Now.Ticks, false);
		Assert.False(User.IsStageOpen(stages.GetStageData("stage6")));
		Assert.Equal("stage5", User.GetLastOpenedStage().InternalName);
		User.StageClearData.AddPortInfo("port1", 0, true);
		Assert.True(User.IsStageOpen(stages.GetStageData("stage6")));
		Assert.Equal("stage6", User.GetLastOpenedStage().InternalName);
	}

	[Fact]
	public void HeartsComeBackOnePerIntervalUpToTheMaximumKeepingTheTimeTowardTheNext()
	{
		StartGame();
		UserData user = User.UserData;
		user.UseHeart(5);
		Assert.True(user.IsHeartEmpty);
		long start = user.LastHeartUpdateTime;

		// not yet a whole interval: nothing
		Player.Set(user, "m_lastHeartUpdateTime", start - TimeSpan.FromSeconds(1790).Ticks);
		Assert.False(user.UpdateTimer());
		Assert.Equal(0, user.Heart);

		// two intervals and 100 s: two hearts, the clock moves two intervals on and the 100 s count toward the third
		long last = start - TimeSpan.FromSeconds(2 * 1800 + 100).Ticks;
		Player.Set(user, "m_lastHeartUpdateTime", last);
		Assert.True(user.UpdateTimer());
		Assert.Equal(2, user.Heart);
		Assert.Equal(last + TimeSpan.FromSeconds(2 * 1800).Ticks, user.LastHeartUpdateTime);

		// a whole day: only up to MaxHeart, and full hearts stop the clock
		Player.Set(user, "m_lastHeartUpdateTime", start - TimeSpan.FromDays(1).Ticks);
		Assert.True(user.UpdateTimer());
		Assert.Equal(5, user.Heart);
		Assert.True(user.IsHeartFull);
		Assert.False(user.UpdateTimer());
	}

	[Fact]
	public void PricesFollowTheTablesAndEachShortfallLeadsToItsShop()
	{
		StartGame();
		// a port costs PortPriceGold per started minute left, or 6 % of that in essence, rounded up
		PortInfo port = new PortInfo("port1", DateTime.Now.AddMinutes(-30.5).Ticks, false);
		Assert.Equal(300, port.GetGoldPrice());
		Assert.Equal(18, port.GetCashPrice());
		port.OpenTime = DateTime.Now.AddMinutes(-59.9).Ticks;
		Assert.Equal(10, port.GetGoldPrice());
		Assert.Equal(1, port.GetCashPrice());

		// a spare card is worth ceil(Grade x (Grade - 0.5)) mileage: 1, 3, 8 for grades 1..3
		Assert.Equal(1, DataManager.instance.Character.GetCharacterData("bear1").GetMileageConvertNum());
		Assert.Equal(3, DataManager.instance.Character.GetCharacterData("mama2").GetMileageConvertNum());
		Assert.Equal(8, DataManager.instance.Character.GetCharacterData("bear2").GetMileageConvertNum());

		// too few cards for the next level: its button does nothing
		User.CharacterCard.AddCharacterInfo("bear1", 1);
		User.UserData.AddGold(1000);
		long gold = User.UserData.Gold;
		Click(Lobby + "/CharacterButton");
		Click(Lobby + "/CharacterPanel/LevelUpButton");
		Assert.False(Player.Find(Lobby + "/CharacterLevelUpPanel/LevelUpButton").GetComponent<UIButton>().isEnabled);
		Click(Lobby + "/CharacterLevelUpPanel/LevelUpButton");
		Assert.Equal(1, User.CharacterCard.GetCharacterInfo("bear1").Level);
		Assert.Equal(gold, User.UserData.Gold);
		Click(Lobby + "/CharacterLevelUpPanel/CloseButton");
		Player.Frames(20);

		// too little gold for it: the gold shop
		User.CharacterCard.GetCharacterInfo("bear1").Num = 2;
		User.UserData.UseGold((int)User.UserData.Gold - 99);
		Click(Lobby + "/CharacterPanel/LevelUpButton");
		Click(Lobby + "/CharacterLevelUpPanel/LevelUpButton");
		Player.Frames(20);
		Assert.Equal(1, User.CharacterCard.GetCharacterInfo("bear1").Level);
		Assert.True(Shown("UI Root/GoldShopPanel"));
		Click("UI Root/GoldShopPanel/CloseButton");
		Click(Lobby + "/CharacterPanel/CloseButton");
		Player.Frames(20);

		// too little essence for the ruby box: the cash shop
		Click(Lobby + "/TreasureBoxButton");
		Click(Lobby + "/TreasureBoxPanel/ruby_box");
		Player.Frames(20);
		Assert.False(Shown("UI Root/YesOrNoPanel"));
		Assert.True(Shown("UI Root/CashShopPanel"));
		Click("UI Root/CashShopPanel/CloseButton");
		Player.Frames(20);

		// no heart left: starting a stage opens the heart panel instead
		User.UserData.UseHeart(5);
		Click(Map + "StageMap_theme1/theme1/stage1");
		Click("UI Root/Game/StageInfo/StartButton");
		Assert.True(Shown("UI Root/HeartPanel"));
		Assert.Equal(0, User.UserData.Heart);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void ACouponWithNoNetworkAnswersItsError()
	{
		StartGame();
		Click(Lobby + "/MenuButton");
		Player.Frames(30);
		Click(Lobby + "/MenuPanel/CouponButton");
		Player.Find(Lobby + "/CouponPanel/CouponNumber").GetComponent<UILabel>().text = "WELCOME2026";
		// the phone is offline: the coupon host is not answered in-process and the request fails
		var server = WWW.LocalHost;
		WWW.LocalHost = null;
		try
		{
			Click(Lobby + "/CouponPanel/ApplyButton");
			DateTime until = DateTime.Now.AddSeconds(20);
			while (!Shown("UI Root/SystemPanel") && DateTime.Now < until)
			{
				Player.Frames(1);
				System.Threading.Thread.Sleep(5);
			}
		}
		finally
		{
			WWW.LocalHost = server;
		}
		Assert.Equal(DataManager.instance.String.Get("ui_coupon_err98"), Player.Text("UI Root/SystemPanel/m_description"));
		Assert.False(Shown(Lobby + "/CouponPanel"));
		Assert.Equal(0, PlayerPrefs.GetInt("couponwelcome"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void ACouponsRewardsAreStillThereAfterTheGameIsStartedAgain()
	{
		StartGame();
		long gold = User.UserData.Gold;
		Click(Lobby + "/MenuButton");
		Player.Frames(30);
		Click(Lobby + "/MenuPanel/CouponButton");
		Player.Send(Lobby + "/CouponPanel/CouponNumber", "set_text", "WELCOME2026");
		Click(Lobby + "/CouponPanel/ApplyButton");
		for (int i = 0; i < 300 && PlayerPrefs.GetInt("couponwelcome") == 0; i++)
			Player.Frames(1);
		Assert.Equal(gold + 500, User.UserData.Gold);

		// the app is killed without a save of its own: what the coupon gave was saved with it
		NewProcess();
		StartGame();
		Assert.Equal(1, PlayerPrefs.GetInt("couponwelcome"));
		Assert.Equal(gold + 500, User.UserData.Gold);
		Assert.Equal(2, User.Booster.GetBoosterInfo("ready_turn").Count);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TheMenusFieldListMovesTheMapToAnOpenTheme()
	{
		StartGame();
		Click(Lobby + "/NavigationButton");
		Player.Frames(15);
		Assert.Equal("Locked", Player.Text(Lobby + "/MenuPanel/Navigation/m_grid/theme_002/m_buttonLabel"));
		Click(Lobby + "/MenuPanel/Navigation/m_grid/theme_002");
		Assert.Null(Player.Find(Map + "StageMap_theme2"));

		// once theme2's first stage is open the row follows at once
		ClearUpTo("stage6");
		Player.Frames(1);
		Assert.Equal("Reward", Player.Text(Lobby + "/MenuPanel/Navigation/m_grid/theme_002/m_buttonLabel"));
		Click(Lobby + "/MenuPanel/Navigation/m_grid/theme_002");
		WaitForMap("theme2");
		Assert.True(Shown(Map + "StageMap_theme2/theme2/stage6/m_stageOpenObject"));
		Assert.False(Shown(Lobby + "/MenuPanel"));
		Assert.Empty(Player.Errors);
	}
}
