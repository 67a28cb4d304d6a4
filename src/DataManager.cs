/*
 * Lazily builds one shared instance that loads every game data table from text assets under
 * Resources. The first access to instance settles a language code, loads the matching string table
 * and then runs each loader in the order set by the constructor. Each loader reads a JSON file and
 * hands its Hashtable to a data class, which is exposed through a read-only property.
 * CharacterData and GameStageData reach these tables through instance.
 */
using System.Collections;
using UnityEngine;
using System;

public class DataManager
{
    private static DataManager s_instance;

    /// <summary>
    /// シングルトン唯一のインスタンス
    /// </summary>
    public static DataManager instance
    {
        get
        {
            if (s_instance == null)
            {
                // The instance is stored before anything loads. Code reached during loading that
                // reads instance gets this partly filled object instead of starting a second load.
                s_instance = new DataManager();

                string languageCode = PlayerPrefsData.DeviceLanguage;

                // 日本語は jp -> ja に変更する
                if (languageCode == "jp")
                {
                    languageCode = "ja";
                    PlayerPrefsData.DeviceLanguage = languageCode;
                }
                Debug.Log("system language : " + Application.systemLanguage);

                // The system language is consulted only when no language was stored. Any language
                // not listed below falls back to "en".
                if (string.IsNullOrEmpty(languageCode))
                {
                    languageCode = "en";

                    // 韓国
                    if (Application.systemLanguage == SystemLanguage.Korean)
                    {
                        languageCode = "ko";
                    }
                    // 台湾
                    else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                    {
                        languageCode = "zh-rTW";
                    }
                    // 日本
                    else if (Application.systemLanguage == SystemLanguage.Japanese)
                    {
                        languageCode = "ja";
                    }
                    // 英国
                    else if (Application.systemLanguage == SystemLanguage.English)
                    {
                        languageCode = "en";
                    }
                    // 中国
                    else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                    {
                        languageCode = "zh-rCN";
                    }
                    // ドイツ
                    else if (Application.systemLanguage == SystemLanguage.German)
                    {
                        languageCode = "de";
                    }
                    // イタリア
                    else if (Application.systemLanguage == SystemLanguage.Italian)
                    {
                        languageCode = "it";
                    }
                    // スペイン
                    else if (Application.systemLanguage == SystemLanguage.Spanish)
                    {
                        languageCode = "es";
                    }
                    // ポルトガル
                    else if (Application.systemLanguage == SystemLanguage.Portuguese)
                    {
                        languageCode = "pt";
                    }
                    // トルコ
                    else if (Application.systemLanguage == SystemLanguage.Turkish)
                    {
                        languageCode = "tr";
                    }
                    // ロシア
                    else if (Application.systemLanguage == SystemLanguage.Russian)
                    {
                        languageCode = "ru";
                    }
                    // インドネシア
                    else if (Application.systemLanguage == SystemLanguage.Indonesian)
                    {
                        languageCode = "id";
                    }
                    // ベトナム
                    else if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        languageCode = "vi";
                    }
                    // タイ
                    else if (Application.systemLanguage == SystemLanguage.Thai)
                    {
                        languageCode = "th";
                    }
                    // フランス
                    else if (Application.systemLanguage == SystemLanguage.French)
                    {
                        languageCode = "fr";
                    }

                }

                // Strings load before the other tables. LoadStringData saves the chosen code, so
                // from the next launch the stored value is used and this system-language mapping
                // is skipped.
                s_instance.LoadStringData(languageCode);
                s_instance.Load();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Folder under a Resources directory that every file name is appended to, for example
    /// "MagneticPuzzle/GameData/CommonData".
    /// </summary>
    private string DATA_PATH = "MagneticPuzzle/GameData/";

    public const string COMMON_DATA_FILENAME = "CommonData";
    public const string STAGE_DATA_FILENAME = "StageData";
    public const string THEME_DATA_FILENAME = "ThemeData";
    public const string BOOSTER_DATA_FILENAME = "BoosterData";
    public const string STARBOX_DATA_FILENAME = "StarBoxData";
    public const string PORT_DATA_FILENAME = "PortData";
	public const string TREASURE_BOX_DATA_FILENAME = "TreasureBoxData";
	public const string TREASURE_REWARD_DATA_FILENAME = "TreasureRewardData";
    public const string CASH_SHOP_DATA_FILENAME = "CashShopData";
    public const string GOLD_SHOP_DATA_FILENAME = "GoldShopData";
    public const string CHARACTER_DATA_FILENAME = "CharacterData";
    public const string CHARACTER_LEVEL_DATA_FILENAME = "CharacterLevelData";
    /// <summary>
    /// Prefix completed with a language code, for example "String_ja" or "String_zh-rTW".
    /// </summary>
    public const string STRING_DATA_FILENAME = "String_";
    /// <summary>
    /// Set only by LoadStringData, so it matches the code of the string table currently loaded.
    /// </summary>
    public string LanguageCode;

    public const string COUPON_DATA_FILENAME = "CouponData";
    public const string PACKAGE_DATA_FILENAME = "PackageData";
    public const string DAILY_DATA_FILENAME = "DailyData";

    public DataManager()
    {
        // Load runs these entries in this order, with CommonData first. Each delegate is bound to
        // this instance.
        m_loadActions = new System.Action[]
        {
            LoadCommonData,
            LoadStageData,
            LoadThemeData,
            LoadBoosterData,
            LoadStarBoxData,
            LoadPortData,
            LoadTreasureBoxData,
            LoadTreasureRewardData,
            LoadCashShopData,
            LoadGoldShopData,
            LoadCharacterData,
            LoadCharacterLevelData,

            LoadCouponData,
            LoadPackageData,
            LoadDailyData,
        };
    }

    /// <summary>
    /// Filled in the constructor, so the delegates exist before instance calls Load.
    /// </summary>
    private Action[] m_loadActions;

    public void Load()
    {
        // Loaders run one after another with no catch, so an exception in one leaves every later
        // property unset. Calling Load again rebuilds every table object and replaces the old
        // ones.
        foreach(var method in m_loadActions)
        {
            method();
        }
    }

    private string ReadFileData(string fileName)
    {
        // Resources.Load takes the path without its extension and returns null when no asset is
        // found. In that case reading text throws NullReferenceException.
        TextAsset resource = Resources.Load<TextAsset>(DATA_PATH + fileName);
        return resource.text;
    }

    private Hashtable ReadJsonFileData(string fileName)
    {
        // JsonManager parses the JSON text into a Hashtable. The list-style managers expect their
        // records under a "root" array, while CommonData reads its keys directly.
        return JsonManager.ReadJsonString(ReadFileData(fileName));
    }

    public CommonData Common { get; private set; }
    private void LoadCommonData()
    {
        // Other code reads this at use time; for example, CharacterData.GetMileageConvertNum reads
        // Common.MileageConstant.
        Common = new CommonData(ReadJsonFileData(COMMON_DATA_FILENAME));
    }

    public GameStageDataManager GameStage { get; private set; }
    private void LoadStageData()
    {
        // GameStageData.NextStage reaches this through instance, so a stage can resolve its next
        // stage only after this property is set.
        GameStage = new GameStageDataManager(ReadJsonFileData(STAGE_DATA_FILENAME));
    }

    public GameThemeDataManager GameTheme { get; private set; }
    private void LoadThemeData()
    {
        GameTheme = new GameThemeDataManager(ReadJsonFileData(THEME_DATA_FILENAME));
    }

    public BoosterDataManager Booster { get; private set; }
    private void LoadBoosterData()
    {
        Booster = new BoosterDataManager(ReadJsonFileData(BOOSTER_DATA_FILENAME));
    }

    public StarBoxDataManager StarBox { get; private set; }
    private void LoadStarBoxData()
    {
        StarBox = new StarBoxDataManager(ReadJsonFileData(STARBOX_DATA_FILENAME));
    }

    public PortDataManager Port { get; private set; }
    private void LoadPortData()
    {
        Port = new PortDataManager(ReadJsonFileData(PORT_DATA_FILENAME));
    }

	public TreasureBoxDataManager TreasureBox { get; private set; }
	private void LoadTreasureBoxData()
	{
		TreasureBox = new TreasureBoxDataManager( ReadJsonFileData( TREASURE_BOX_DATA_FILENAME ) );
	}

	public TreasureRewardDataManager TreasureReward { get; private set; }
	private void LoadTreasureRewardData()
	{
		TreasureReward = new TreasureRewardDataManager( ReadJsonFileData( TREASURE_REWARD_DATA_FILENAME ) );
	}

    public CashShopDataManager CashShop { get; private set; }
    private void LoadCashShopData()
    {
        CashShop = new CashShopDataManager(ReadJsonFileData(CASH_SHOP_DATA_FILENAME));
    }

    public GoldShopDataManager GoldShop { get; private set; }
    private void LoadGoldShopData()
    {
        GoldShop = new GoldShopDataManager(ReadJsonFileData(GOLD_SHOP_DATA_FILENAME));
    }

    public CharacterDataManager Character { get; private set; }
    private void LoadCharacterData()
    {
        Character = new CharacterDataManager(ReadJsonFileData(CHARACTER_DATA_FILENAME));
    }

    public CharacterLevelData CharacterLevel { get; private set; }
    private void LoadCharacterLevelData()
    {
        CharacterLevel = new CharacterLevelData(ReadJsonFileData(CHARACTER_LEVEL_DATA_FILENAME));
    }

    public StringData String { get; private set; }
    /// <summary>
    /// Because it is public, a later call replaces String with another language's table. It also
    /// saves the code and updates LanguageCode before reading the file.
    /// </summary>
    public void LoadStringData(string languageCode)
    {
        PlayerPrefsData.DeviceLanguage = languageCode;
        LanguageCode= languageCode;
        String = new StringData(ReadJsonFileData(STRING_DATA_FILENAME + languageCode), languageCode);
    }

    // クーポンデータ
    public CouponDataManager CouponData { get; private set; }
    void LoadCouponData()
    {
        // The coupon, package and daily tables load last, after every other table.
        CouponData = new CouponDataManager(ReadJsonFileData(COUPON_DATA_FILENAME));
    }

    // パッケージデータ
    public PackageDataManager PackageData { get; private set; }
    void LoadPackageData()
    {
        PackageData = new PackageDataManager(ReadJsonFileData(PACKAGE_DATA_FILENAME));
    }

    // デイリーデータ
    public DailyDataManager DailyData { get; private set; }
    void LoadDailyData()
    {
        DailyData = new DailyDataManager(ReadJsonFileData(DAILY_DATA_FILENAME));
    }
}
