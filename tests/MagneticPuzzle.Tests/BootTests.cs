using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start: the boot scene of Program's own scene table, through to the main scene.
public class BootTests : IDisposable
{
	readonly string m_data = Path.Combine(Path.GetTempPath(), "mp-boot-" + Guid.NewGuid().ToString("N"));

	public BootTests()
	{
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_data);
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_LOCALE", "ko");
	}

	public void Dispose()
	{
		Player.Reset();
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_LOCALE", "en");
		if (Directory.Exists(m_data)) Directory.Delete(m_data, true);
	}

	static void Boot()
	{
		Player.Reset();
		Program.RegisterScenes();
		Player.LoadScene(Program.LogoScene);
	}

	static void RunUntilLoaded()
	{
		for (int i = 0; i < 300 && Player.SceneName == Program.LogoScene; i++) Player.Frames(1);
	}

	[Fact]
	public void BootAsksForTheTermsOnceThenLoadsTheMainScene()
	{
		Boot();
		Player.Frames(30);
		Assert.Equal("Ver " + Application.version, Player.Text("UI Root/LogoScene/Version"));
		Assert.NotNull(XCSingleton<UserDataManager>.instance.UserData);
		Assert.Equal("ko", DataManager.instance.LanguageCode);
		// the gate holds the boot until both boxes are ticked
		Assert.True(GameObject.Find("UI Root/TermsOfService") != null);
		Assert.Equal(Program.LogoScene, Player.SceneName);

		Player.Command("send UI Root/TermsOfService/Agreement1 Set true");
		Player.Command("send UI Root/TermsOfService/Agreement2 Set true");
		Player.Frames(1);
		Assert.Null(GameObject.Find("UI Root/TermsOfService"));
		Assert.True(PlayerPrefsData.IsTermsOfServicesComplete);
		Assert.Empty(Player.Errors);

		// the cross-promotion request fails offline and the boot goes on
		RunUntilLoaded();
		Assert.Equal(Program.MainScene, Player.SceneName);
		Assert.Null(GameObject.Find("UI Root/LogoScene"));
		Assert.False(XCSingleton<UserDataManager>.isNull);
		// the lobby of the main scene comes up with the saved player's hearts
		Player.Frames(30);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<LobbyGUIManager>());
		Assert.Equal(XCSingleton<UserDataManager>.instance.UserData.Heart.ToString(), Player.Text("UI Root/Lobby/TopBar/m_heartNumber"));
		Assert.Empty(Player.Errors);

		// a second start remembers the answer
		Boot();
		Player.Frames(30);
		Assert.Null(GameObject.Find("UI Root/TermsOfService"));
		RunUntilLoaded();
		Assert.Equal(Program.MainScene, Player.SceneName);
	}

	[Fact]
	public void TheOlderStartOpensTheTermsAfterItsTitleAndItsStartButtonReachesTheLobby()
	{
		Player.Reset();
		Program.RegisterScenes();
		Player.LoadScene(Program.StartScene);
		Player.Frames(10);
		// a tap past the logo plays the title; at its end the terms open (in Korean, the first time)
		Player.Command("press 300 300");
		Player.Frames(1);
		Player.Command("release");
		Player.Frames(40);
		Assert.True(Player.Find("UI Root/TermsOfService").activeSelf);
		Player.Click("UI Root/TermsOfService/Agreement1");
		Player.Click("UI Root/TermsOfService/Agreement2");
		Player.Frames(2);

		// start: Google Play connects, the load from the server ends, the lobby loads with its top bar
		Player.Click("UI Root/StartScene/m_startGameButton");
		for (int i = 0; i < 300 && Player.SceneName == Program.StartScene; i++) Player.Frames(1);
		Assert.Equal(Program.LobbyScene, Player.SceneName);
		Player.Frames(30);
		Assert.Equal(XCSingleton<UserDataManager>.instance.UserData.Heart.ToString(), Player.Text("UI Root/Lobby/TopBar/m_heartNumber"));
		Assert.Empty(Player.Errors);
	}
}
