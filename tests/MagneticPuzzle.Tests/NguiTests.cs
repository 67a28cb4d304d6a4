using System;
using System.Collections.Generic;
using System.IO;
using MagneticPuzzle;
using UnityEngine;
using Xunit;

// The game's windows and buttons on the NGUI stand-in: a shared panel opens with its animation and closes when its
// close animation ends; the sound buttons turn music and effects off and on, and the choice outlives a restart.
public class NguiTests : IDisposable
{
	readonly string m_data = Path.Combine(Path.GetTempPath(), "mp-ngui-" + Guid.NewGuid().ToString("N"));

	public NguiTests()
	{
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_data);
		Player.Reset();
	}

	public void Dispose()
	{
		Player.Reset();
		try { Directory.Delete(m_data, true); } catch (IOException) { }
	}

	[Fact]
	public void SystemPanelOpensWithItsAnimationAndClosesWhenItEnds()
	{
		Program.RegisterScenes();
		Player.LoadScene(Program.LogoScene);
		Player.Frames(1);
		List<string> opened = new List<string>();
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
		Player.Frames(12);
		Assert.True(Player.Find("UI Root/SystemPanel").activeSelf);
		Player.Frames(4);
		Assert.False(Player.Find("UI Root/SystemPanel").activeSelf);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void SoundButtonsTurnSoundOffAndOnAndTheChoiceOutlivesARestart()
	{
		StartOptions();
		Assert.True(SoundManager.instance.IsBGMOn);
		Assert.True(SoundManager.instance.IsVFXOn);
		// At start each toggle is set to the opposite of its sound's state; after a press it shows the new state.
		Assert.False(Player.Find("Options/BGMButton").GetComponent<UIToggle>().value);

		Player.Click("Options/BGMButton");
		Player.Click("Options/VFXButton");
		Assert.False(SoundManager.instance.IsBGMOn);
		Assert.False(SoundManager.instance.IsVFXOn);
		Assert.False(Player.Find("Options/BGMButton").GetComponent<UIToggle>().value);
		Assert.Empty(Player.Errors);

		StartOptions();
		Assert.False(SoundManager.instance.IsBGMOn);
		Assert.False(SoundManager.instance.IsVFXOn);
		Assert.True(Player.Find("Options/VFXButton").GetComponent<UIToggle>().value);

		Player.Click("Options/BGMButton");
		Assert.True(SoundManager.instance.IsBGMOn);
		Assert.False(SoundManager.instance.IsVFXOn);

		StartOptions();
		Assert.True(SoundManager.instance.IsBGMOn);
		Assert.False(SoundManager.instance.IsVFXOn);
		Assert.Empty(Player.Errors);
	}

	// A fresh start on the same saved data, with an options panel holding the music and effects buttons.
	static void StartOptions()
	{
		Player.Reset();
		Player.RegisterScene("Options", () =>
		{
			AddSoundButton("Options/BGMButton", true);
			AddSoundButton("Options/VFXButton", false);
		});
		Player.LoadScene("Options");
		Player.Frames(1);
	}

	static void AddSoundButton(string path, bool isBGM)
	{
		GUISoundButton sound = Player.Add<GUISoundButton>(path);
		sound.m_isBGM = isBGM;
		sound.gameObject.AddComponent<UIToggle>();
		sound.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(sound, "OnButtonDown"));
	}
}
