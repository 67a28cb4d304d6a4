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

		// both granted in the phone's settings while the explanation is open: nothing is left to ask, the title plays
		Player.Reset();
		Program.RegisterScenes();
		string grants = Path.Combine(m_data, "AndroidPermissions.txt");
		File.Delete(grants);
		start = StartOlderScene();
		Assert.NotNull(Player.Find("AndroidMessage"));
		File.WriteAllLines(grants, new[] { "ACCESS_COARSE_LOCATION", "WRITE_EXTERNAL_STORAGE" });
		Player.Frames(5);
		Assert.True(start.GetComponent<Animator>().enabled);
	}

	static void StartLobby()
	{
		Player.LoadScene(Program.MainScene);
		Player.Frames(2);
	}

	// a menu button (the menu opened first); the first tap only connects Google Play (a local player), the next asks,
	// and yes goes on
	static void CloudButton(string button, bool connect)
	{
		Player.Click("UI Root/Lobby/MenuButton");
		if (connect)
		{
			Player.Click("UI Root/Lobby/MenuPanel/" + button);
			Player.Frames(2);
			Assert.True(GooglePlayConnection.Instance.IsConnected);
		}
		Player.Click("UI Root/Lobby/MenuPanel/" + button);
		Player.Frames(1);
		Player.Click("UI Root/YesOrNoPanel/YesButton");
	}

	[Fact]
	public void MenuSavesTheFourSaveFilesAsSnapshotsAndLoadsThemBack()
	{
		StartLobby();
		UserDataManager userData = XCSingleton<UserDataManager>.instance;
		userData.UserData.AddGold(1234);
		long savedGold = userData.UserData.Gold;
		CloudButton("SaveButton", true);
		Player.Frames(10);
		foreach (string name in new[] { UserDataManager.USER_DATA_NAME, UserDataManager.STAGE_CLEAR_DATA_NAME, UserDataManager.BOOSTER_DATA_NAME, UserDataManager.CHARACTER_CARD_DATA_NAME })
			Assert.True(File.Exists(GooglePlaySavedGamesManager.SnapshotPath(name)), name);

		// spending after the save; loading gives back the saved progress and reloads the scene
		userData.UserData.UseGold(1000);
		CloudButton("LoadButton", false);
		Player.Frames(15);
		Assert.Equal(savedGold, XCSingleton<UserDataManager>.instance.UserData.Gold);
		Assert.False(Player.Find("UI Root/SystemPanel").activeSelf);
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void LoadingWithNothingSavedSaysSoAndStopsThere()
	{
		StartLobby();
		CloudButton("LoadButton", true);
		Player.Frames(30);
		// the failure of the first snapshot stops the load: no further loads, no scene reload
		Assert.Equal(DataManager.instance.String.Get("ui_system_message_title"), Player.Text("UI Root/SystemPanel/m_title"));
		Assert.EndsWith("(Snapshot not found: " + UserDataManager.USER_DATA_NAME + ")", Player.Text("UI Root/SystemPanel/m_description"));
		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void CashShopOpensWithItsProductsAndPricesAndAPurchaseEndsUnpaid()
	{
		StartLobby();
		long essence = XCSingleton<UserDataManager>.instance.UserData.Essence;
		Player.Click("UI Root/Lobby/TopBar/CashButton");
		Player.Frames(30);

		// the store lists the shop's rows (packages too) and the panel shows its price for each essence row
		Assert.Equal(new[] { "essence_100", "essence_550", "starter_package" }, AndroidInAppPurchaseManager.Client.Inventory.Products.ConvertAll(p => p.SKU));
		GUICashShopListItem[] items = Player.Find("UI Root/CashShopPanel").GetComponent<GUICashShopPanel>().m_grid.GetComponentsInChildren<GUICashShopListItem>();
		Assert.Equal(new[] { "100", "550" }, Array.ConvertAll(items, i => i.m_amountLabel.text));
		Assert.Equal(new[] { "$1.99", "$9.99" }, Array.ConvertAll(items, i => i.m_priceLabel.text));
		Assert.False(Player.Find("UI Root/ServerLoadingPanel").activeSelf);

		// buying: the store answers unpaid; the game says so and grants nothing
		items[0].SendMessage("BuyBtnClicked");
		Player.Frames(30);
		Assert.True(Player.Find("UI Root/SystemPanel").activeSelf);
		Assert.False(Player.Find("UI Root/ServerLoadingPanel").activeSelf);
		Assert.EndsWith("(User cancelled.)", Player.Text("UI Root/SystemPanel/m_description"));
		Assert.Equal(essence, XCSingleton<UserDataManager>.instance.UserData.Essence);
		Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("essence_100"));

		// paid (by this test's own call): the purchase is consumed and its receipt sent for checking; with no
		// answer from the receipt server (offline) nothing is granted
		Player.Click("UI Root/SystemPanel/OKButton");
		Player.Frames(30);
		((AN_BillingClient)AndroidInAppPurchaseManager.Client).PayNextPurchase = true;
		items[0].SendMessage("BuyBtnClicked");
		for (int i = 0; i < 600 && !Player.Find("UI Root/SystemPanel").activeSelf; i++)
			Player.Frames(1);
		Assert.EndsWith("()", Player.Text("UI Root/SystemPanel/m_description"));
		Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("essence_100"));
		Assert.Equal(essence, XCSingleton<UserDataManager>.instance.UserData.Essence);
		Assert.Empty(Player.Errors);
	}
}
