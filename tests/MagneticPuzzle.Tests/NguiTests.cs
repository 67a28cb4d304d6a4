/*
 * Boots the game through the Player harness and checks its windows: the system panel's open and
 * close animations, the menu's slide tween and sound toggles, taps held off during a map swap, and
 * clicks typed as commands. Each test gets its own data folder through an environment variable.
 * Player.Reset runs at construction and disposal, so no engine state carries between tests.
 * StartLobby resets the engine again but keeps the folder, so a later start in the same test reads
 * what an earlier one saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MagneticPuzzle;
using UnityEngine;
using Xunit;

// The game's windows and buttons on the NGUI stand-in: a shared panel opens with its animation and closes when its
// close animation ends; the sound buttons turn music and effects off and on, and the choice outlives a restart; the
// typed taps reach only what is shown, and each of several rows of one name.
public class NguiTests : IDisposable
{
	/// <summary>
	/// The GUID in "N" format gives each test instance its own folder, so saved settings never leak
	/// from one test into another.
	/// </summary>
	readonly string m_data = Path.Combine(Path.GetTempPath(), "mp-ngui-" + Guid.NewGuid().ToString("N"));

	public NguiTests()
	{
		// Set before the first reset and scene load, so every start within this test uses the same
		// folder.
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_data);
		Player.Reset();
	}

	public void Dispose()
	{
		Player.Reset();
		// DirectoryNotFoundException derives from IOException, so a folder that was never created
		// does not fail the test either.
		try { Directory.Delete(m_data, true); } catch (IOException) { }
	}

	[Fact]
	public void SystemPanelOpensWithItsAnimationAndClosesWhenItEnds()
	{
		Program.RegisterScenes();
		Player.LoadScene(Program.LogoScene);
		Player.Frames(1);
		List<string> opened = new List<string>();
		// Subscribed only after the logo scene's first frame, so the list should hold just the
		// panel opened below.
		UIPanel.AddInitEvent(opened.Add);
		bool answered = false;

		GUISystemPanel.instance.OpenWithString("Notice", "The server is being checked", () => answered = true);
		Player.Frames(1);

		Assert.Equal(new[] { "SystemPanel" }, opened);
		Assert.Contains("text=\"The server is being checked\"", Player.Tree("UI Root/SystemPanel"));
		Animator animator = Player.Find("UI Root/SystemPanel").GetComponent<Animator>();
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Open"));

		Player.Click("UI Root/SystemPanel/OKButton");
		Assert.True(answered);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Close"));
		// The close animation ends between 12 and 16 frames after the click: the panel is still
		// active at 12 and inactive at 16.
		Player.Frames(12);
		Assert.True(Player.Find("UI Root/SystemPanel").activeSelf);
		Player.Frames(4);
		Assert.False(Player.Find("UI Root/SystemPanel").activeSelf);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void MenuSlidesOpenItsSoundButtonsTurnSoundOffAndOnAndItClosesWhenItsTweenEnds()
	{
		StartLobby();
		Assert.True(SoundManager.instance.IsBGMOn);
		Assert.True(SoundManager.instance.IsVFXOn);
		TweenPosition slide = Player.Find(Menu).GetComponent<TweenPosition>();

		Player.Click("UI Root/Lobby/MenuButton");
		Player.Frames(1);
		Assert.True(slide.enabled);
		Assert.True(Player.Find(Menu).transform.localPosition.x < 0f);
		// About ten frames finish the slide: the tween disables itself and leaves the panel at the
		// origin.
		Player.Frames(10);
		Assert.False(slide.enabled);
		Assert.Equal(Vector3.zero, Player.Find(Menu).transform.localPosition);
		Assert.Contains("Setting", Player.Tree(Menu));

		// Each toggle is set to the opposite of its sound's state, at start and after a press.
		Assert.False(Player.Find(Menu + "/Setting/BGMButton").GetComponent<UIToggle>().value);
		Player.Click(Menu + "/Setting/BGMButton");
		Player.Click(Menu + "/Setting/VFXButton");
		Assert.False(SoundManager.instance.IsBGMOn);
		Assert.False(SoundManager.instance.IsVFXOn);
		Assert.True(Player.Find(Menu + "/Setting/BGMButton").GetComponent<UIToggle>().value);

		Player.Click(Menu + "/CloseButton");
		Player.Frames(5);
		Assert.True(Player.Find(Menu).activeSelf);
		Player.Frames(6);
		Assert.False(Player.Find(Menu).activeSelf);
		// Once closed, the panel rests off screen at x = -720, where the next opening slides in
		// from.
		Assert.Equal(new Vector3(-720f, 0f, 0f), Player.Find(Menu).transform.localPosition);
		Assert.Empty(Player.Errors);

		// A fresh start on the same folder reads both sound settings back as off.
		StartLobby();
		Assert.False(SoundManager.instance.IsBGMOn);
		Assert.False(SoundManager.instance.IsVFXOn);
		Player.Click("UI Root/Lobby/MenuButton");
		Player.Frames(12);
		Assert.True(Player.Find(Menu + "/Setting/VFXButton").GetComponent<UIToggle>().value);
		Player.Click(Menu + "/Setting/BGMButton");
		Assert.True(SoundManager.instance.IsBGMOn);

		// Only BGM was turned back on, so this start shows the two settings are saved separately.
		StartLobby();
		Assert.True(SoundManager.instance.IsBGMOn);
		Assert.False(SoundManager.instance.IsVFXOn);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void TapsAreHeldOffWhileTheLobbySwapsStageMaps()
	{
		StartLobby();
		GUIMenuPanel menu = Player.Find(Menu).GetComponent<GUIMenuPanel>();

		// Starts a swap to theme2; the menu button click below must not open the menu while it
		// runs.
		XCSingleton<LobbyGUIManager>.instance.ChangeGUIStageMapCtrl("theme2", true, false);
		Player.Frames(1);
		Player.Click("UI Root/Lobby/MenuButton");
		Assert.False(menu.IsOpen);

		// Waits up to 300 frames for the loading animator to turn off, then one more frame before
		// taps are accepted again.
		for (int i = 0; i < 300 && XCSingleton<LobbyGUIManager>.instance.m_loadingAnimator.enabled; i++)
			Player.Frames(1);
		Player.Frames(1);
		Player.Click("UI Root/Lobby/MenuButton");
		Assert.True(menu.IsOpen);
		Assert.Empty(Player.Errors);
	}

	// what the typed commands print
	static string Typed(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The finally block restores Console.Out even when a command throws, so later test output
		// is not lost.
		try { foreach (string line in lines) Player.Command(line); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	[Fact]
	public void AHiddenWindowsButtonTakesNoTap()
	{
		StartLobby();
		string said = Typed("click UI Root/GameQuitPanel/YesButton", "frames 5");
		Assert.Contains("hidden: UI Root/GameQuitPanel/YesButton", said);
		Assert.False(Player.QuitRequested);
	}

	[Fact]
	public void EachRowOfOneNameIsTappedByItsPlace()
	{
		StartLobby();
		// The # suffix picks one of several same-named clone rows by place; each purchase is
		// cancelled and its system panel dismissed before the next click.
		string said = Typed("click UI Root/Lobby/TopBar/CashButton", "frames 30",
			"click UI Root/CashShopPanel/m_grid/CashShopItem(Clone)#2", "frames 5", "click UI Root/SystemPanel/OKButton", "frames 30",
			"click UI Root/CashShopPanel/m_grid/CashShopItem(Clone)#1", "frames 5");
		Assert.Contains("purchase of essence_550 cancelled", said);
		Assert.True(said.IndexOf("essence_550 cancelled") < said.IndexOf("purchase of essence_100 cancelled"));
		Assert.Empty(Player.Errors);
	}

	const string Menu = "UI Root/Lobby/MenuPanel";

	// A fresh start on the same saved data, from the boot scene to the lobby.
	static void StartLobby()
	{
		Player.Reset();
		Program.RegisterScenes();
		Player.LoadScene(Program.LogoScene);
		// Capped at 300 frames, so a boot that never reaches the main scene ends the loop instead
		// of hanging.
		for (int i = 0; i < 300 && Player.SceneName != Program.MainScene; i++)
		{
			Player.Frames(1);
			// in Korean the terms of service come first: ticking both boxes accepts them
			GameObject terms = Player.Find("UI Root/TermsOfService");
			if (terms != null && terms.activeSelf)
			{
				Player.Click("UI Root/TermsOfService/Agreement1");
				Player.Click("UI Root/TermsOfService/Agreement2");
			}
		}
		Player.Frames(5);
	}
}
