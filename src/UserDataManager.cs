/*
 * Holds the player's progress in four serializable objects (user, stage clear, booster, character
 * card) and keeps them in step with binary files under the persistent data path's "user/" folder.
 * Awake builds fresh objects and then overlays whatever local files exist. The game-event handlers
 * change these objects and save the affected files straight away. Cloud save and load go through
 * Google Play saved-game snapshots titled with the same file names. They run one snapshot at a
 * time: a flag is set before each request, the result callback clears it, and a coroutine polls it
 * every frame.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;

public class UserDataManager : XCSingletonSeamless<UserDataManager>
{
	public const string	TIME_STAMP_KEY				= "time_stamp";

    /// <summary>
    /// Set before each snapshot request and cleared by ActionGameSaveResult. OnSaveGameToCloud
    /// waits on it, so the four saves run strictly one after another.
    /// </summary>
    private bool m_isSavingGameSave = false;
    /// <summary>
    /// Same handshake as the save flag, cleared by ActionGameSaveLoaded for each of the four loads
    /// in OnLoadGameFromCloud.
    /// </summary>
    private bool m_isLoadingGameSave = false;

	/// <summary>
	/// Keeps this placeholder until a cloud query finds a played time, or a cloud save finishes and
	/// stores the current time as text.
	/// </summary>
	public string gameSaveModifiedTimestamp = "--:--:--";

    public UserData UserData{ get; private set; }

    public StageClearData StageClearData{ get; private set; }

	public UserBoosterData Booster{ get; private set; }

	public UserCharacterData CharacterCard{ get; private set; }

	/// <summary>
	/// Init recreates this, but it is not among the four files that are saved, loaded or sent to
	/// the cloud.
	/// </summary>
	public UserFriendData  Friend { get; private set; }

    /// <summary>
    /// Set by Init. The file helpers build every path from it, so Init has to run before any save
    /// or load.
    /// </summary>
    string DATA_PATH;
    const string FOLDER_NAME = "user/";

	/// <summary>
	/// These names are the local file names, the snapshot titles and the switch keys in
	/// LoadBinaryData and GetDataBytes, so they must match across all three uses.
	/// </summary>
	public const string USER_DATA_NAME						= "us.dat";
	public const string STAGE_CLEAR_DATA_NAME				= "scd.dat";
	public const string BOOSTER_DATA_NAME					= "bd.dat";
	public const string CHARACTER_CARD_DATA_NAME			= "ccd.dat";
	/// <summary>
	/// Held until LoadAllFromiCloud or the last cloud reply invokes it, then set to null so it
	/// fires only once.
	/// </summary>
	NetworkManager.LoadAllFinishedEvent m_loadAllFinishEvent;


    protected override void Awake()
    {
        base.Awake();

        // Init must come first: LoadData reads into the objects it creates and opens files under
        // the DATA_PATH it sets.
        Init();
        LoadFromLocal();
    }

    // Available-GameSaves
    public void LoadAvailableSavedGames()
    {
        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionAvailableGameSavesLoaded;
        // Only the user data snapshot is queried. Its metadata supplies the timestamp shown to the
        // player.
        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(USER_DATA_NAME);
    }

    private void ActionAvailableGameSavesLoaded(GP_SpanshotLoadResult res)
    {
        // The handler removes itself first, so each LoadAvailableSavedGames call handles a single
        // reply.
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionAvailableGameSavesLoaded;
        Debug.Log("ActionAvailableGameSavesLoaded : " + res.IsSucceeded + " Message : " + res.Message);

        if (res.IsSucceeded)
        {
            string timestamp = string.Empty;
            // TotalPlayedTime is read as DateTime ticks. A missing snapshot or a value of zero or
            // less leaves the previous timestamp in place.
            if(res.Snapshot != null && res.Snapshot.meta != null && res.Snapshot.meta.TotalPlayedTime > 0)
            {
                timestamp = new DateTime(res.Snapshot.meta.TotalPlayedTime).ToShortDateString();
            }

            if (!string.IsNullOrEmpty(timestamp))
            {
                gameSaveModifiedTimestamp = timestamp;
            }
        }
    }

    // save-game-to-Cloud
    public void SaveGameToCloud(Texture2D texture = null)
    {
        // Started by name so that ActionGameSaveResult can stop it with
        // StopCoroutine("OnSaveGameToCloud") when a save fails.
        StartCoroutine("OnSaveGameToCloud", texture);
    }
    IEnumerator OnSaveGameToCloud(Texture2D texture)
    {
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting, true);

        // One subscription serves all four saves and is removed only after the last one completes.
        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;

        m_isSavingGameSave = true;
        string dataName = USER_DATA_NAME;
        // Serializes the current in-memory object through GetDataBytes, so the snapshot carries
        // the same bytes as the local file. The current time in ticks goes in as the last
        // argument.
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(dataName, string.Empty, texture, GetDataBytes(dataName), DateTime.Now.Ticks);
        while (true == m_isSavingGameSave)
        {
            yield return null;
        }
        // The remaining three files repeat the same steps: re-arm the flag, request the snapshot,
        // then yield each frame until the callback clears the flag.
        m_isSavingGameSave = true;
        dataName = STAGE_CLEAR_DATA_NAME;
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(dataName, string.Empty, texture, GetDataBytes(dataName), DateTime.Now.Ticks);
        while (true == m_isSavingGameSave)
        {
            yield return null;
        }
        m_isSavingGameSave = true;
        dataName = BOOSTER_DATA_NAME;
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(dataName, string.Empty, texture, GetDataBytes(dataName), DateTime.Now.Ticks);
        while (true == m_isSavingGameSave)
        {
            yield return null;
        }
        m_isSavingGameSave = true;
        dataName = CHARACTER_CARD_DATA_NAME;
        GooglePlaySavedGamesManager.Instance.CreateNewSnapshot(dataName, string.Empty, texture, GetDataBytes(dataName), DateTime.Now.Ticks);
        while (true == m_isSavingGameSave)
        {
            yield return null;
        }
        
        gameSaveModifiedTimestamp = System.DateTime.Now.ToString();

        GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;

        GUIServerLoadingPanel.instance.ClosePanel();
    }
    private void ActionGameSaveResult(GP_SpanshotLoadResult result)
    {
        // Cleared whether the save succeeded or failed, so the waiting loop never stalls on a
        // reply.
        m_isSavingGameSave = false;
        
        Debug.Log( "result : " + result.IsSucceeded + " message : " + result.Message);
        if (result.IsFailed)
        {
            // On failure the coroutine is stopped, so the remaining files are not saved and the
            // timestamp keeps its old value. The panel is closed here because the coroutine's own
            // close line will not run.
            StopCoroutine("OnSaveGameToCloud");
            GUIServerLoadingPanel.instance.ClosePanel();
            GUISystemPanel.instance.OpenWithString(DataManager.instance.String.Get("ui_system_message_title"), DataManager.instance.String.Get("cloud_save_fail_discription") + "(" + result.Message + ")", null);
        }
    }

    // load-game-from-Cloud
    public void LoadGameFromCloud()
    {
        // Started by name so that ActionGameSaveLoaded can stop it on a failed reply.
        StartCoroutine("OnLoadGameFromCloud");
    }
    IEnumerator OnLoadGameFromCloud()
    {
        GUIServerLoadingPanel.instance.OpenPanel(GUIServerLoadingPanel.ConnectState.Connecting, true);

        // Resets all four objects to fresh instances and writes them to disk before any snapshot
        // arrives. Snapshots then load into clean state rather than merging with existing data.
        XCSingleton<UserDataManager>.instance.ClearAll();

        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;

        m_isLoadingGameSave = true;
        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(USER_DATA_NAME);
        while (true == m_isLoadingGameSave)
        {
            yield return null;
        }
        m_isLoadingGameSave = true;
        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(STAGE_CLEAR_DATA_NAME);
        while (true == m_isLoadingGameSave)
        {
            yield return null;
        }
        m_isLoadingGameSave = true;
        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(BOOSTER_DATA_NAME);
        while (true == m_isLoadingGameSave)
        {
            yield return null;
        }
        m_isLoadingGameSave = true;
        GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(CHARACTER_CARD_DATA_NAME);
        while (true == m_isLoadingGameSave)
        {
            yield return null;
        }

        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;

        // Writes the cloud data to the local files, so the next Awake reloads it from disk.
        XCSingleton<UserDataManager>.instance.SaveAll();

        GUIServerLoadingPanel.instance.ClosePanel();
        GUILoadingCtrl.LoadLevel("MagneticPuzzle");
    }
    private void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
    {        
        // Cleared first so the coroutine moves on to the next file on its next frame.
        m_isLoadingGameSave = false;

        if (result.IsSucceeded)
        {
            // The snapshot title chooses which object the bytes are read into. For example, a
            // title of "bd.dat" reads them into Booster.
            LoadBinaryData(result.Snapshot.bytes, result.Snapshot.meta.Title);
        }
        else
        {
            // The handler is removed here because the stopped coroutine will never reach its own
            // unsubscribe. Files already loaded stay in memory but are not saved by this path.
            GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
            StopCoroutine("OnLoadGameFromCloud");
            GUIServerLoadingPanel.instance.ClosePanel();
            GUISystemPanel.instance.OpenWithString(DataManager.instance.String.Get("ui_system_message_title"), DataManager.instance.String.Get("cloud_load_fail_discription") + "(" + result.Message + ")", null);
        }
    }   

    public void Init()
    {
        // Runs again on every ClearAll, not only at startup.
        QualitySettings.vSyncCount = 0;

        // Each call replaces the data objects with new instances. Code holding references to the
        // old ones will no longer see changes.
        UserData = new UserData();

        StageClearData = new StageClearData();

        Booster = new UserBoosterData();

		CharacterCard = new UserCharacterData();

		Friend = new UserFriendData();

        DATA_PATH = UserDataManager.GetDataPath();
    }

    void Update()
    {
        // Saves the user file on any frame where UserData.UpdateTimer reports true.
        if (UserData.UpdateTimer() == true) SaveUserData();
    }

    /// <summary>
    /// param1 is the amount. For boosters and characters, param2 is a data ID that is turned into
    /// an internal name before the item is added. Unlisted types change nothing.
    /// </summary>
    public void AddReward(REWARD_TYPE type, int param1, int param2)
    {
        switch (type)
        {
            case REWARD_TYPE.RT_GOLD:
                UserData.AddGold(param1);
                break;
            case REWARD_TYPE.RT_ESSENCE:
                UserData.AddEssence(param1);
                break;
            case REWARD_TYPE.RT_HEART:
                UserData.AddHeart(param1);
                break;
            case REWARD_TYPE.RT_BOOSTER:
                {
                    string name = DataManager.instance.Booster.GetInternalName(param2);
                    Booster.AddBooster(name, param1, 0L, false);
                }
                break;
            case REWARD_TYPE.RT_CHAR:
                {
                    string name = DataManager.instance.Character.GetInternalName(param2);
                    // Adds param1 cards at level 1, then marks the entry as new if the lookup
                    // finds it.
                    CharacterCard.AddCharacterInfo(name, param1, 1, 0);
                    CharacterCardInfo charInfo = CharacterCard.GetCharacterInfo(name);
                    if (charInfo != null)
                    {
                       charInfo.IsNew = true;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Every listed reward type parses the string as an integer and falls back to 0 when parsing
    /// fails. Any other type yields 0.
    /// </summary>
    public int ConvertRewardParam1(REWARD_TYPE type, string param)
    {
        switch (type)
        {
            case REWARD_TYPE.RT_GOLD:
            case REWARD_TYPE.RT_ESSENCE:
            case REWARD_TYPE.RT_HEART:
            case REWARD_TYPE.RT_BOOSTER:
            case REWARD_TYPE.RT_CHAR:
                return ParseUtil.ParseInt(param, 0);
        }
        return 0;
    }

    /// <summary>
    /// For boosters and characters the string is an internal name, looked up to return its numeric
    /// ID. Currency types have no second parameter and yield 0.
    /// </summary>
    public int ConvertRewardParam2(REWARD_TYPE type, string param)
    {
        switch (type)
        {
            case REWARD_TYPE.RT_BOOSTER:
                return DataManager.instance.Booster.GetBoosterData(param).ID;
            case REWARD_TYPE.RT_CHAR:
                return DataManager.instance.Character.GetCharacterData(param).ID;
        }
        return 0;
    }

    public void OnStageStart(c2s.StageStart.StageStartInfo start)
    {
        // Each booster used is consumed at the stage start time, converted from a Unix timestamp
        // to ticks. Character cards are untouched, so their file is not saved here.
        foreach (int id in start.used_booster)
        {
            string name = DataManager.instance.Booster.GetInternalName(id);
            Booster.UseBooster(name, TimeUtil.UnixTimeStampToDateTime(start.start_time).Ticks);
        }

        UserData.UseGold(start.play_gold);

        StageClearData.AddStagePlayInfo(start);

        SaveUserData();
        SaveStageClearData();
        SaveBoosterData();
    }

    public void OnStageStartLocal(c2s.StageStart.StageStartInfo start)
    {
        GameStageData stageData = DataManager.instance.GameStage.GetStageData(start.stage_id);
        // Only normal and event stages cost a heart. Other stage types save the user file without
        // change.
        if (stageData.Type == GameStageData.STAGE_TYPE.ST_NORMAL || stageData.Type == GameStageData.STAGE_TYPE.ST_EVENT)
        {
            UserData.UseHeart(1);
        }

        SaveUserData();
    }

    public void OnStageClear(c2s.StageClear.StageClearInfo clear)
    {
        GameStageData stageData = DataManager.instance.GameStage.GetStageData(clear.stage_id);
        StageClearInfo sci = StageClearData.GetStageClearInfo(stageData.InternalName);
        int prevStar = 0;
        int star = clear.star;
        if (sci != null)
        {
            prevStar = sci.Star;
        }

        // Rewards can touch currency, boosters or character cards, so all four files are saved
        // afterwards.
        foreach (c2s.Reward reward in clear.rewards)
        {
            AddReward((REWARD_TYPE)reward.type, reward.param1, reward.param2);
        }

        foreach (int id in clear.used_booster)
        {
            string name = DataManager.instance.Booster.GetInternalName(id);
            Booster.UseBooster(name, TimeUtil.UnixTimeStampToDateTime(clear.clear_time).Ticks);
        }

        StageClearData.AddStageClearInfo(clear);

        SaveUserData();
        SaveBoosterData();
        SaveStageClearData();
        SaveCharacterCardData();
    }

    public void OnStageClearLocal(c2s.StageClear.StageClearInfo clear)
    {
        // Gives one heart back after a local clear, but only while the heart count is below full.
        if (UserData.IsHeartFull == false)
        {
            UserData.AddHeart(1);
            SaveUserData();
        }
    }

    public void OnStageFail(c2s.StageFail.StageFailInfo fail)
    {
        foreach (int id in fail.used_booster)
        {
            string name = DataManager.instance.Booster.GetInternalName(id);
            Booster.UseBooster(name, TimeUtil.UnixTimeStampToDateTime(fail.fail_time).Ticks);
        }

        SaveUserData();
        SaveBoosterData();
    }

    public void OnBoosterBuy(c2s.BoosterBuy.BoosterBuyInfo buy)
    {
        BoosterData data = DataManager.instance.Booster.GetBoosterData(buy.booster_id);
        // Gold and essence prices deduct PriceParam once, whatever the amount. Time-priced
        // boosters deduct nothing and pass true to AddBooster. Any other price type adds nothing,
        // but both files are still saved.
        switch (data.PriceType)
        {
            case BoosterData.PRICE_TYPE.BPT_GOLD:
                UserData.UseGold(data.PriceParam);
                Booster.AddBooster(data.InternalName, buy.amount, TimeUtil.UnixTimeStampToDateTime(buy.buy_time).Ticks, false);
                break;
            case BoosterData.PRICE_TYPE.BPT_ESSENCE:
                UserData.UseEssence(data.PriceParam);
                Booster.AddBooster(data.InternalName, buy.amount, TimeUtil.UnixTimeStampToDateTime(buy.buy_time).Ticks, false);
                break;
            case BoosterData.PRICE_TYPE.BPT_TIME:
                Booster.AddBooster( data.InternalName, buy.amount, TimeUtil.UnixTimeStampToDateTime(buy.buy_time).Ticks, true);
                break;
        }

        SaveUserData();
        SaveBoosterData();
    }

    public void OnBoosterUse(c2s.BoosterUse.BoosterUseInfo info)
    {
        BoosterData data = DataManager.instance.Booster.GetBoosterData(info.booster_id);
        // Consumes one booster per unit at the same timestamp. An amount of 3 gives three
        // UseBooster calls; 0 or less gives none.
        for (int i = 0; i < info.amount; i++)
        {
            Booster.UseBooster(data.InternalName, TimeUtil.UnixTimeStampToDateTime(info.use_time).Ticks);
        }

        SaveBoosterData();
    }

    public void OnStarBoxReceive(c2s.StarBoxReceive.StarBoxReceiveInfo receive)
    {
        AddReward((REWARD_TYPE)receive.reward.type, receive.reward.param1, receive.reward.param2);
        StageClearData.AddStarBoxInfo(receive);

        SaveUserData();
        SaveStageClearData();
    }

    public void OnTreasureOpen(c2s.TreasureOpen.TreasureOpenInfo open)
    {
        // A price of 0 marks a free open. It only moves LastTreasureTime forward, so an open time
        // earlier than the stored one leaves the stored value as it is.
        if (open.price_param == 0)
        {
			long openTime = TimeUtil.UnixTimeStampToDateTime(open.open_time).Ticks;

            if (openTime > XCSingleton<UserDataManager>.instance.UserData.LastTreasureTime)
                XCSingleton<UserDataManager>.instance.UserData.LastTreasureTime = openTime;
        }
        else
        {
            switch ((TreasureBoxData.PriceType_e)open.price_type)
            {
                case TreasureBoxData.PriceType_e.TPT_GOLD:
                    UserData.UseGold(open.price_param);
                    break;
                case TreasureBoxData.PriceType_e.TPT_CASH:
                    // Cash-priced treasure is paid in essence. Mileage is subtracted directly from
                    // CardMileage.
                    UserData.UseEssence(open.price_param);
                    break;
                case TreasureBoxData.PriceType_e.TPT_MILEAGE:
                    UserData.CardMileage -= open.price_param;
                    break;
            }
        }

        foreach (c2s.Reward reward in open.rewards)
        {
            AddReward((REWARD_TYPE)reward.type, reward.param1, reward.param2);
        }

        SaveUserData();
        SaveBoosterData();
        SaveCharacterCardData();
    }

    public void OnPortOpen(c2s.PortOpen.PortOpenInfo open)
    {
        // Only gold and cash prices charge anything. Any other price type opens the port for free.
        if (open.price_type == (int)TreasureBoxData.PriceType_e.TPT_GOLD)
        {
            UserData.UseGold(open.price_param);
        }
        else if (open.price_type == (int)TreasureBoxData.PriceType_e.TPT_CASH)
        {
            UserData.UseEssence(open.price_param);
        }

        string portName = DataManager.instance.Port.GetInternalName(open.port_id);
        StageClearData.AddPortInfo(portName, TimeUtil.UnixTimeStampToDateTime(open.open_time).Ticks, true);
        
        SaveUserData();
        SaveStageClearData();
    }

    public void OnCharacterEquip(c2s.CharacterEquip.CharacterEquipInfo equip)
    {
        UserData.EquippedCard = equip.char_id;

        SaveUserData();
    }

    public void OnCharacterLevelUp(c2s.CharacterLevelUp.CharacterLevelUpInfo levelup)
    {
        // A missing entry is created with 0 cards at level 1, so the lines below always have an
        // object to update.
        string name = DataManager.instance.Character.GetInternalName(levelup.char_id);
        CharacterCardInfo charInfo = CharacterCard.GetCharacterInfo(name);
        if (charInfo == null)
        {
            CharacterCard.AddCharacterInfo(name, 0, 1, 0);
            charInfo = CharacterCard.GetCharacterInfo(name);
        }

        // Level never goes down: a new_level of 3 on a level-5 card keeps 5. Num falls by
        // used_card whatever the resulting value.
        charInfo.Level = Mathf.Max(levelup.new_level, charInfo.Level);
        charInfo.Num -= levelup.used_card;

        UserData.UseGold(levelup.used_gold);

        SaveUserData();
        SaveCharacterCardData();
    }

    public void OnCharacterConvert(c2s.CharacterConvert.CharacterConvertInfo convert)
    {
        string name = DataManager.instance.Character.GetInternalName(convert.char_id);
        CharacterCardInfo charInfo = CharacterCard.GetCharacterInfo(name);
        if (charInfo == null)
        {
            CharacterCard.AddCharacterInfo(name, 0, 1, 0);
            charInfo = CharacterCard.GetCharacterInfo(name);
        }

        // Cards spent on conversion are turned into card mileage on the user data.
        charInfo.Num -= convert.used_card;

        UserData.CardMileage += convert.add_mileage;

        SaveUserData();
        SaveCharacterCardData();
    }

    public void CheckNewOpenData()
    {
        StageClearData.CheckNewOpenPort();

        Booster.CheckNewOpenBooster();

        SaveStageClearData();
        SaveBoosterData();
    }

    /// <summary>
    /// Every open condition must hold. A stage with no conditions is open and a null stage is
    /// closed. Condition types other than stage clear and port open are ignored.
    /// </summary>
    public bool IsStageOpen(GameStageData stageData)
    {
        if (stageData == null) return false;

        bool result = true;
        foreach (GameStageData.OpenCondition oc in stageData.OpenConditions)
        {
            switch (oc.Type)
            {
                case GameStageData.OpenCondition.TYPE.SOC_STAGE_CLEAR:
                    if (StageClearData.GetStageClearInfo(oc.Param) == null) 
                    { 
                        result = false; 
                    }
                    break;
                case GameStageData.OpenCondition.TYPE.SOC_PORT_OPEN:
                    // A port condition needs the port to be recorded and also marked as passed.
                    PortInfo pi = StageClearData.GetPortInfo(oc.Param);
                    if (pi == null)
                    {
                        result = false;
                    }
                    else if (pi.Passed == false)
                    {
                        result = false;
                    }
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns null before any stage is cleared. Otherwise it returns the next stage when it is
    /// open, or else the last cleared stage. A null NextStage fails IsStageOpen, so the last
    /// cleared stage is returned.
    /// </summary>
    public GameStageData GetLastOpenedStage()
    {
        StageClearInfo lastStageInfo = StageClearData.GetLastStageClearInfo(null);

        if (lastStageInfo == null) return null;

        if ( XCSingleton<UserDataManager>.instance.IsStageOpen(lastStageInfo.GameStageData.NextStage) == true)
        {
            return lastStageInfo.GameStageData.NextStage;
        }
        else
        {
            return lastStageInfo.GameStageData;
        }
    }

    public static string GetDataPath()
    {
        // Ends with a slash so FOLDER_NAME and the file names can be appended directly.
        return Application.persistentDataPath + "/";
    }

    /// <summary>
    /// Static, so it builds paths from GetDataPath instead of DATA_PATH and does not depend on Init
    /// having run.
    /// </summary>
    public static void DeleteAllFiles()
    {
        File.Delete(GetDataPath() + FOLDER_NAME + USER_DATA_NAME);
        File.Delete(GetDataPath() + FOLDER_NAME + STAGE_CLEAR_DATA_NAME);
        File.Delete(GetDataPath() + FOLDER_NAME + BOOSTER_DATA_NAME);
        File.Delete(GetDataPath() + FOLDER_NAME + CHARACTER_CARD_DATA_NAME);
    }

    public void SaveAll()
    {
        SaveUserData();
        SaveStageClearData();
        SaveBoosterData();
        SaveCharacterCardData();
    }

    /// <summary>
    /// Resets to fresh objects and overwrites all four local files with them.
    /// </summary>
    public void ClearAll()
    {
        Init();
        SaveAll();
    }

    public void SaveUserData()
    {
        SaveData(USER_DATA_NAME, UserData);
    }

    public void SaveStageClearData()
    {
        SaveData(STAGE_CLEAR_DATA_NAME, StageClearData);
    }

    public void SaveBoosterData()
    {
        SaveData(BOOSTER_DATA_NAME, Booster);
    }

    public void SaveCharacterCardData()
    {
        SaveData(CHARACTER_CARD_DATA_NAME, CharacterCard);
    }

    public void LoadFromLocal()
    {
        LoadData(USER_DATA_NAME, UserData);
        LoadData(STAGE_CLEAR_DATA_NAME, StageClearData);
        LoadData(BOOSTER_DATA_NAME, Booster);
        LoadData(CHARACTER_CARD_DATA_NAME, CharacterCard);
    }

	/// <summary>
	/// OpenFileRead returns null for a missing file, and the object then keeps the defaults set by
	/// Init.
	/// </summary>
	void LoadData(string fileName, IFileData data)
	{
		BinaryReader reader = OpenFileRead(fileName);
		if( null != reader )
		{
			data.ReadFrom(reader);
			CloseFileRead(reader);
		}
	}

	/// <summary>
	/// Counts snapshot replies still outstanding. OnCloudDataReceivedAction decrements it for every
	/// reply, whether it succeeded or failed.
	/// </summary>
	int fetchCount;
	public void LoadAllFromiCloud(NetworkManager.LoadAllFinishedEvent ev)
	{
		m_loadAllFinishEvent = ev;

		// Snapshots are requested only when Firebase is not logged in. Otherwise the callback is
		// told false at once and nothing is fetched.
		if (false == XCSingleton<FirebaseManager>.instance.IsLoggedIn)
		{
			fetchCount = 4;
			GooglePlaySavedGamesManager.Instance.LoadSpanshotByName (USER_DATA_NAME);
			GooglePlaySavedGamesManager.Instance.LoadSpanshotByName (STAGE_CLEAR_DATA_NAME);
			GooglePlaySavedGamesManager.Instance.LoadSpanshotByName (BOOSTER_DATA_NAME);
			GooglePlaySavedGamesManager.Instance.LoadSpanshotByName (CHARACTER_CARD_DATA_NAME);
		}
		else
		{
			if (null != m_loadAllFinishEvent)
			{
				m_loadAllFinishEvent(false);
				m_loadAllFinishEvent = null;
			}
		}
	}
	private void OnCloudDataReceivedAction(GP_SpanshotLoadResult data)
	{
		// User data is read over the existing object. The stage, booster and card collections are
		// emptied first, so their snapshots replace the contents rather than adding to them.
		if (data.IsSucceeded)
		{
			if (data.Snapshot.meta.Title.Equals(USER_DATA_NAME) == true)
			{
				LoadiCloudData(data.Snapshot.bytes, UserData);
			}
			else if (data.Snapshot.meta.Title.Equals(STAGE_CLEAR_DATA_NAME) == true)
			{
                StageClearData.Clear();
                LoadiCloudData(data.Snapshot.bytes, StageClearData);
            }
			else if (data.Snapshot.meta.Title.Equals(BOOSTER_DATA_NAME) == true)
			{
				Booster.boosterInfos.Clear();
				LoadiCloudData(data.Snapshot.bytes, Booster);
			}
			else if (data.Snapshot.meta.Title.Equals(CHARACTER_CARD_DATA_NAME) == true)
			{
				CharacterCard.Clear();
				LoadiCloudData(data.Snapshot.bytes, CharacterCard);
			}
		}

		--fetchCount;
		// Fires true after the fourth reply, even if some of the replies failed.
		if( 0 == fetchCount && null != m_loadAllFinishEvent )
		{
			m_loadAllFinishEvent(true);
			m_loadAllFinishEvent = null;
		}
	}
    public void LoadBinaryData(byte[] bytes, string fileName)
    {
        IFileData fileData = null;

        // A title matching none of the four names leaves fileData null.
        switch (fileName)
        {
            case USER_DATA_NAME:
                fileData = UserData;
                break;
            case STAGE_CLEAR_DATA_NAME:
                fileData = StageClearData;
                break;
            case BOOSTER_DATA_NAME:
                fileData = Booster;
                break;
            case CHARACTER_CARD_DATA_NAME:
                fileData = CharacterCard;
                break;
        }

        LoadiCloudData(bytes, fileData);
    }

	void LoadiCloudData(byte[] bytes, IFileData data)
	{
		// Reads snapshot bytes from memory in the same format as the local files.
		MemoryStream ms = new MemoryStream(bytes);
		BinaryReader reader = new BinaryReader(ms);
		if (null != reader)
		{
			data.ReadFrom(reader);
			CloseFileRead(reader);
		}
	}

	void SaveData(string fileName, IFileData data)
	{
		// Before every write, the account ID is set to the Firebase UID while logged in. It is
		// cleared when neither Firebase nor the social service is logged in, and left unchanged
		// otherwise.
		if (XCSingleton<FirebaseManager>.instance.IsLoggedIn ) 
		{
			PlayerPrefsData.SaveDataFirebaseAccountID = XCSingleton<FirebaseManager>.instance.FirebaseUserUID;
		} 
		else if (false == XCSingleton<SocialManager>.instance.IsLoggedIn) 
		{
			PlayerPrefsData.SaveDataFirebaseAccountID = string.Empty;
		}

		var writer = OpenFileWrite(fileName);
		data.WriteTo(writer);
		CloseFileWrite(writer);
	}

    /// <summary>
    /// Serializes one object into memory with the same WriteTo used for local files. The cloud copy
    /// and the local copy therefore share a format.
    /// </summary>
    public byte[] GetDataBytes(string fileName)
    {
        IFileData data = null;
        switch (fileName)
        {
            case USER_DATA_NAME:
                data = UserData;
                break;
            case STAGE_CLEAR_DATA_NAME:
                data = StageClearData;
                break;
            case BOOSTER_DATA_NAME:
                data = Booster;
                break;
            case CHARACTER_CARD_DATA_NAME:
                data = CharacterCard;
                break;
        }
       
        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms);
        data.WriteTo(writer);
        var __bytes = ms.ToArray();
        CloseFileWrite(writer);

        return __bytes;
    }

    byte[] StreamToByteArray(Stream stream)
    {
        // Copies the stream in 16 KB chunks until Read returns 0, then returns everything
        // gathered.
        byte[] buffer = new byte[16 * 1024];
        using (MemoryStream ms = new MemoryStream())
        {
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, read);
            }
            return ms.ToArray();
        }
    }

    protected BinaryWriter OpenFileWrite(string fileName)
    {
        // Creates the "user/" folder on the first write so that File.OpenWrite has a directory to
        // open in.
        if (!Directory.Exists(DATA_PATH + FOLDER_NAME))
        {
            Directory.CreateDirectory(DATA_PATH + FOLDER_NAME);
        }
        FileStream writeStream = File.OpenWrite(DATA_PATH + FOLDER_NAME + fileName);
        return new BinaryWriter(writeStream);
    }

    protected BinaryReader OpenFileRead(string fileName)
    {
        if (!Directory.Exists(DATA_PATH + FOLDER_NAME))
        {
            Directory.CreateDirectory(DATA_PATH + FOLDER_NAME);
        }
        // A missing file is reported as null rather than an exception. Callers treat it as nothing
        // to load.
        if (!File.Exists(DATA_PATH + FOLDER_NAME + fileName))
        {
            return null;
        }
        FileStream readStream = File.OpenRead(DATA_PATH + FOLDER_NAME + fileName);
        return new BinaryReader(readStream);
    }

    protected void CloseFileWrite(BinaryWriter writer)
    {
        // Closes the underlying stream and then the writer. All save paths end here.
        writer.BaseStream.Close();
        writer.Close();
    }

    protected void CloseFileRead(BinaryReader reader)
    {
        reader.BaseStream.Close();
        reader.Close();
    }
}
