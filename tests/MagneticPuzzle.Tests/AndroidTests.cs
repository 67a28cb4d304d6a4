using System;
using System.IO;
using UnityEngine;
using Xunit;

// The Android plug-in as the game joins it (stubs/AndroidNative): runtime permissions at the older start, the
// menu's save and load of the game to Google Play saved games, and the cash shop's Google Play billing.
public class AndroidTests : IDisposable
{
	readonly string m_data = Path.Combine(Path.GetTempPath(), "mp-android-" + Guid.NewGuid().ToString("N"));

	public AndroidTests()
	{
		Environment.SetEnvironmentVariable("MAGNETICPUZZLE_DATA", m_data);
		Player.Reset();
		Program.RegisterScenes();
	}

	public void Dispose()
	{
		Player.Reset();
		if (Directory.Exists(m_data)) Directory.Delete(m_data, true);
	}

	static GUIStartScene StartOlderScene()
	{
		Player.LoadScene(Program.StartScene);
		Player.Frames(1);
		return Player.Find("UI Root/StartScene").GetComponent<GUIStartScene>();
	}

	[Fact]
	public void OlderStartAsksForPermissionsAndGoesOnWhenGranted()
	{
		// the sound files are ready at once, so the start asks through its explanation dialog
		GUIStartScene start = StartOlderScene();
		Assert.NotNull(Player.Find("AndroidMessage"));
		Assert.True(start.m_firstLoadingLabel.enabled);
		Assert.False(start.GetComponent<Animator>().enabled);

		// the dialog's button, then the system request: both permissions granted, the title plays
		Player.Frames(5);
		Assert.True(PermissionsManager.IsPermissionGranted(AN_Permission.ACCESS_COARSE_LOCATION));
		Assert.True(PermissionsManager.IsPermissionGranted(AN_Permission.WRITE_EXTERNAL_STORAGE));
		Assert.False(start.m_firstLoadingLabel.enabled);
		Assert.True(start.GetComponent<Animator>().enabled);
		Assert.Empty(Player.Errors);

		// the phone keeps the grants: the next start asks nothing
		Player.Reset();
		Program.RegisterScenes();
		start = StartOlderScene();
		Assert.Null(Player.Find("AndroidMessage"));
		Player.Frames(1);
		Assert.True(start.GetComponent<Animator>().enabled);
		Assert.Empty(Player.Errors);
	}
}
