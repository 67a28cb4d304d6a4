using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The protocol as the game joins it: NetworkManager's and FirebaseManager's handler tables, Google sign-in with the
// player's progress kept on the Firebase database (stubs/Firebase), and a session that another phone takes over.
public class ProtocolTests : IDisposable
{
	readonly string m_data = Path.Combine(Path.GetTempPath(), "mp-protocol-" + Guid.NewGuid().ToString("N"));

	public ProtocolTests()
	{
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_data);
		Player.Reset();
		// the stage last played is a static the app's start clears
		MagneticPuzzle.GameManager.gameStageData = null;
		MagneticPuzzle.GameManager.nextGameStageData = null;
	}

	public void Dispose()
	{
		Player.Reset();
		if (Directory.Exists(m_data)) Directory.Delete(m_data, true);
	}

	// the game's lobby scene, as the start loads it
	static void StartGame()
	{
		Program.RegisterScenes();
		Player.LoadScene(Program.MainScene);
		Player.Frames(2);
	}

	static Dictionary<uint, T> HandlerTable<T>(object manager)
	{
		return (Dictionary<uint, T>)manager.GetType().GetField("ID_HANDLER_TABLE", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
	}

	[Fact]
	public void EachRegisteredMessageHasItsOwnIdAndAReplyFindsItsRequestsHandler()
	{
		NetworkManager network = XCSingleton<NetworkManager>.instance;
		ProtocolManager protocol = network.ProtocolManager;
		var replies = HandlerTable<NetworkManager.PacketHandler>(network);
		var requests = HandlerTable<FirebaseManager.PacketHandler>(XCSingleton<FirebaseManager>.instance);

		// every handler sits under the id of the message it is named after: Received<Name>
		Assert.Equal(10, replies.Count);
		foreach (var entry in replies)
			Assert.Equal(entry.Key, protocol.GetMessageID(typeof(s2c.Login).Assembly.GetType("s2c." + entry.Value.Method.Name.Substring(8), true)));
		Assert.Equal(21, requests.Count);
		foreach (var entry in requests)
			Assert.Equal(entry.Key, protocol.GetMessageID(typeof(c2s.Login).Assembly.GetType("c2s." + entry.Value.Method.Name.Substring(8), true)));
		// each reply NetworkManager handles answers a request FirebaseManager handles, under the same id
		foreach (uint id in replies.Keys)
			Assert.True(requests.ContainsKey(id));
		Assert.NotEqual(protocol.GetMessageID(typeof(s2c.StageClearInfo)), protocol.GetMessageID(typeof(c2s.StageClear.StageClearInfo)));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void WhileNotSignedInAChangeIsKeptOnThePhoneAndItsPacketFailsQuietly()
	{
		XCSingleton<UserDataManager>.instance.StageClearData.AddStageInfoForTest("stage4");
		StartGame();
		long essence = XCSingleton<UserDataManager>.instance.UserData.Essence;
		ReceiveStarBox();

		Assert.True(StarBoxReceived);
		Assert.Equal(essence + 10, XCSingleton<UserDataManager>.instance.UserData.Essence);
		Assert.False(File.Exists(Path.Combine(m_data, "firebase_database.json")));
		Assert.Empty(Player.Errors);
	}

	// the lobby's star box of the first theme, received once its stages have the stars
	static void ReceiveStarBox()
	{
		Player.Click("UI Root/Lobby/m_stageMapRoot/StageMap_theme1/theme1/starbox_theme1");
		Player.Frames(2);
		Player.Click("UI Root/Lobby/StarBoxPanel/ReceiveButton");
		Player.Frames(10);
	}

	static bool StarBoxReceived
	{
		get
		{
			StarBoxInfo info = XCSingleton<UserDataManager>.instance.StageClearData.GetStarBoxInfo("starbox_theme1");
			return info != null && info.Received;
		}
	}

	// the menu's Google sign-in button; the state NetworkManager answers (1 a new account, 2 one with data)
	static int SignInWithGoogle()
	{
		int state = 0;
		XCSingleton<NetworkManager>.instance.connectFinishedEvent += (success, s, error) => state = success ? s : -1;
		Player.Click("UI Root/Lobby/MenuButton");
		Player.Click("UI Root/Lobby/MenuPanel/GoogleButton");
		Player.Frames(10);
		return state;
	}

	[Fact]
	public void GoogleSignInKeepsProgressOnTheDatabaseAndLoadingBringsItBack()
	{
		XCSingleton<UserDataManager>.instance.StageClearData.AddStageInfoForTest("stage4");
		StartGame();
		Assert.Equal(1, SignInWithGoogle());
		Assert.True(XCSingleton<FirebaseManager>.instance.IsLoggedIn);
		string sessionKey = XCSingleton<SessionManager>.instance.SessionKey;
		Assert.NotEmpty(sessionKey);

		ReceiveStarBox();
		Assert.True(StarBoxReceived);
		string database = File.ReadAllText(Path.Combine(m_data, "firebase_database.json"));
		Assert.Contains(sessionKey, database);
		Assert.Contains("starbox_theme1", database);
		Assert.Contains("\"received\":true", database.Replace(" ", ""));

		// a new phone: no save files, no prefs; the player signs in to an account that has data, so
		// the menu loads everything from the server (GUIMenuPanel.ConnectSocialFinished, state 2)
		Directory.Delete(Path.Combine(m_data, "user"), true);
		File.Delete(Path.Combine(m_data, "PlayerPrefs.txt"));
		Player.Reset();
		StartGame();
		Assert.False(StarBoxReceived);
		Assert.Equal(2, SignInWithGoogle());
		Player.Frames(10);
		Assert.True(StarBoxReceived);
		Assert.Equal(3, XCSingleton<UserDataManager>.instance.StageClearData.GetStageClearInfo("stage3").Star);

		// logging out (the same button, then Yes) wipes the phone's data
		Player.Click("UI Root/Lobby/MenuButton");
		Player.Click("UI Root/Lobby/MenuPanel/GoogleButton");
		Player.Click("UI Root/YesOrNoPanel/YesButton");
		Player.Frames(5);
		Assert.False(XCSingleton<FirebaseManager>.instance.IsLoggedIn);
		Assert.False(StarBoxReceived);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void ARestartSignsThePlayerInAgainSoProgressStillReachesTheDatabase()
	{
		StartGame();
		Assert.Equal(1, SignInWithGoogle());

		// the game is closed and started again, from the boot scene
		Player.Reset();
		XCSingleton<UserDataManager>.instance.StageClearData.AddStageInfoForTest("stage4");
		Program.RegisterScenes();
		Player.LoadScene(Program.LogoScene);
		for (int i = 0; i < 300 && Player.SceneName != Program.MainScene; i++) Player.Frames(1);
		Player.Frames(5);
		Assert.True(XCSingleton<FirebaseManager>.instance.IsLoggedIn);
		ReceiveStarBox();
		Assert.True(StarBoxReceived);
		Assert.Contains("starbox_theme1", File.ReadAllText(Path.Combine(m_data, "firebase_database.json")));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void ASessionKeyWrittenByAnotherPhoneEndsThisSession()
	{
		XCSingleton<UserDataManager>.instance.StageClearData.AddStageInfoForTest("stage4");
		StartGame();
		Assert.Equal(1, SignInWithGoogle());
		string uid = XCSingleton<FirebaseManager>.instance.FirebaseUserUID;

		// another phone signs in as the same player: the plug-in writes its own session key
		new AndroidJavaObject("com.magneticpuzzle.firebase.FirebaseUnityDatabase").Call("UpdateChildrenToMainDatabase", "{\"session_key\" : \"another-phone\"}", "session_" + uid);

		ReceiveStarBox();

		// the game says the session ended and quits when the player taps OK
		Assert.True(Player.Find("UI Root/ServerLoadingPanel/SessionExpired").activeInHierarchy);
		Player.Click("UI Root/ServerLoadingPanel/SessionExpired/OKButton");
		Assert.Empty(XCSingleton<SessionManager>.instance.SessionKey);
		Assert.True(Player.QuitRequested);
		Assert.Empty(Player.Errors);
	}

	// the menu's coupon panel: the player types a code and taps Apply; the answer shows in the system panel
	static string ApplyCoupon(string code)
	{
		Player.Click("UI Root/Lobby/MenuButton");
		Player.Click("UI Root/Lobby/MenuPanel/CouponButton");
		Player.Frames(2);
		Player.Find("UI Root/Lobby/CouponPanel/CouponNumber").GetComponent<UILabel>().text = code;
		Player.Click("UI Root/Lobby/CouponPanel/ApplyButton");
		Player.Frames(2);
		return Player.Find("UI Root/SystemPanel").GetComponent<GUISystemPanel>().m_description.text;
	}

	[Fact]
	public void ACouponGrantsItsRewardsOnceAndTheSecondTrySaysItWasUsed()
	{
		StartGame();
		UserDataManager user = XCSingleton<UserDataManager>.instance;
		long gold = user.UserData.Gold;

		Assert.Equal(DataManager.instance.String.Get("ui_coupon_complete_description"), ApplyCoupon("WELCOME2026"));
		Assert.Equal(gold + 500, user.UserData.Gold);
		Assert.Equal(2, user.Booster.GetBoosterInfo("ready_turn").Count);

		Assert.Equal(DataManager.instance.String.Get("ui_coupon_fail_description"), ApplyCoupon("WELCOME2026"));
		Assert.Equal(gold + 500, user.UserData.Gold);
		Assert.Equal(DataManager.instance.String.Get("ui_coupon_err01"), ApplyCoupon("NOSUCHCODE"));
		Assert.Empty(Player.Errors);
	}
}
