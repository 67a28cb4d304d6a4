/*
 * Parses stage records from the JSON "root" array into GameStageData objects and indexes them by
 * the hash code of the internal name and from ID to internal name. Each GameStageData unpacks its
 * open conditions, booster name lists and three reward lists into arrays that are never null. It
 * resolves its next stage lazily through the shared DataManager. Its star helpers turn a score
 * into a star count, pick the rewards earned between two star counts and give the score threshold
 * for a star.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲームステージデータ管理
/// </summary>
public class GameStageDataManager
{
    /// <summary>
    /// Keyed by InternalName.GetHashCode() rather than by the string, so every lookup must hash the
    /// name the same way.
    /// </summary>
    Dictionary<int, GameStageData> m_data = new Dictionary<int, GameStageData>();
    Dictionary<int, string> m_idToInternalName = new Dictionary<int, string>();

    public GameStageDataManager(Hashtable jsonHash)
    {
        ArrayList stageDataList = jsonHash["root"] as ArrayList;
        foreach (Hashtable stageTable in stageDataList)
        {
            GameStageData stageData = new GameStageData(stageTable);

            // A duplicate name hash or a null InternalName fails before either map changes. A
            // duplicate ID throws after the stage is already in m_data, leaving it reachable by
            // name but not by ID. The exception is logged and parsing continues with the next
            // stage.
            try
            {
                m_data.Add(stageData.InternalName.GetHashCode(), stageData);
                m_idToInternalName.Add(stageData.ID, stageData.InternalName);
            }
            catch(System.Exception e)
            {
                Debug.LogError("GameStageData Error : " + stageData.InternalName + "\n" + e);
            }
        }
    }
    
    /// <summary>
    /// IDからステージ名を検索
    /// </summary>
    /// <param name="id">ID.</param>
    public string GetInternalName(int id)
    {
        string stageName = null;
        if (m_idToInternalName.TryGetValue(id, out stageName))
        {
            return stageName;
        }
        // Unknown IDs give an empty string, so GetStageData(int) still calls the name lookup. That
        // lookup hashes the string like any other name and logs a warning if nothing matches.
        return string.Empty;
    }

    public GameStageData GetStageData(int stageId)
    {
        return GetStageData(GetInternalName(stageId));
    }

    public GameStageData GetStageData(string stageName)
    {
        GameStageData data = null;
        // A null name throws NullReferenceException here.
        if (m_data.TryGetValue(stageName.GetHashCode(), out data))
        {
            return data;
        }
        Debug.LogWarning("GameStageData Missing : " + stageName);
        return null;
    }
}

/// <summary>
/// ゲームデータ管理
/// </summary>
[System.Serializable]
public class GameStageData
{
    /// <summary>
    /// Values are cast from the table's Type integer, starting from ST_NORMAL as 0 and counting up
    /// in declaration order.
    /// </summary>
    public enum STAGE_TYPE
    {
        ST_NORMAL = 0,				// 通常
        ST_BONUS,					// ボーナス
		ST_TUTORIAL,				// チュートリアル
        ST_EVENT,                   // イベント
    }

    /// <summary>
    /// ステージ開放条件
    /// </summary>
    public class OpenCondition
    {
        public enum TYPE
        {
            SOC_STAGE_CLEAR = 0,            // ステージクリア条件
            SOC_PORT_OPEN,                  // 寄港開放条件
        }

        protected TYPE m_type;
        protected string m_param;

        public OpenCondition(Hashtable table)
        {
            // Any integer is cast to TYPE without a range check, so numbers beyond the listed
            // members pass through unchanged.
            m_type = (TYPE)ParseUtil.ConvertInt(table["Type"], 0);
            m_param = table["Param"] as string;
        }

        public TYPE Type
        {
            get { return m_type; }
        }

        public string Param
        {
            get { return m_param; }
        }
    }

    /// <summary>
    /// ゲームクリア報酬
    /// </summary>
    public class ClearReward
    {
        protected REWARD_TYPE m_type;
        protected string m_param1;
        protected string m_param2;

        public ClearReward(Hashtable table)
        {
            m_type = (REWARD_TYPE)ParseUtil.ConvertInt(table["Type"], 0);
            m_param1 = table["Param1"] as string;
            m_param2 = table["Param2"] as string;
        }

        public REWARD_TYPE Type
        {
            get { return m_type; }
        }

        public string Param1
        {
            get { return m_param1; }
        }

        public string Param2
        {
            get { return m_param2; }
        }
    }

    [System.Serializable]
    public class StarReward
    {
        /// <summary>
        /// Score threshold for this star. GetStar counts the star only when the score is strictly
        /// greater than it.
        /// </summary>
        protected int m_score;
        protected REWARD_TYPE m_type;
        protected string m_param1;
        protected string m_param2;

        public StarReward( Hashtable table )
        {
            m_score = ParseUtil.ConvertInt( table["Score"], 0 );
            m_type = (REWARD_TYPE)ParseUtil.ConvertInt( table["Type"], 0 );
            m_param1 = table["Param1"] as string;
            m_param2 = table["Param2"] as string;
        }

        public int Score
        {
            get { return m_score; }
        }

        public REWARD_TYPE Type
        {
            get { return m_type; }
        }

        public string Param1
        {
            get { return m_param1; }
        }

        public string Param2
        {
            get { return m_param2; }
        }
    }

	/// <summary>
	/// 初回クリア報酬
	/// </summary>
	[System.Serializable]
	public class FirstClearReward
	{
		protected REWARD_TYPE m_type;
        protected string m_param1;
        protected string m_param2;

		public FirstClearReward( Hashtable table )
		{
			m_type = (REWARD_TYPE)ParseUtil.ConvertInt( table["Type"], 0 );
            m_param1 = table["Param1"] as string;
            m_param2 = table["Param2"] as string;
        }

        public REWARD_TYPE Type
        {
            get { return m_type; }
        }

        public string Param1
        {
            get { return m_param1; }
        }

        public string Param2
        {
            get { return m_param2; }
        }

	}


    // パラメータ群
    protected int m_id;
    protected string m_internalName;
    protected string m_theme;
    protected string m_fieldIconName;
    protected string m_uiName;
    protected string m_uiDescription;
    protected STAGE_TYPE m_type;
    protected string m_stageDataName;
    protected string m_nextStageName;
    /// <summary>
    /// Cache for NextStage, filled on the first lookup that finds a stage.
    /// </summary>
    protected GameStageData m_nextStage;
    protected MagneticPuzzle.GAME_CLEAR_CONDITION m_clearType;
    protected OpenCondition[] m_openConditions;
    
    protected string m_iconName;
    protected string[] m_readyBoosterNames;
    protected string[] m_playBoosterNames;

    protected int m_playableNum;
    protected int m_playGold;

    protected ClearReward[] m_clearRewards;
	protected StarReward[] m_starRewards;
	protected FirstClearReward[] m_firstClearRewards;
    public GameStageData(Hashtable table)
    {
        m_id = ParseUtil.ConvertInt(table["ID"], 0);
        m_theme = table["Theme"] as string;
        m_fieldIconName = table["FieldIconName"] as string;
        m_internalName = table["InternalName"] as string;
        m_uiName = table["UIName"] as string;
        m_uiDescription = table["UIDescription"] as string;
        // The integer is cast without validation, so an unlisted number becomes a STAGE_TYPE value
        // outside the named members.
        m_type = (STAGE_TYPE)ParseUtil.ConvertInt(table["Type"], 0);
        m_stageDataName = table["StageData"] as string;
        m_nextStageName = table["NextStage"] as string;
        // ClearType is cast from an integer into MagneticPuzzle.GAME_CLEAR_CONDITION in the same
        // unchecked way.
        m_clearType = (MagneticPuzzle.GAME_CLEAR_CONDITION)ParseUtil.ConvertInt(table["ClearType"], 0);
        
        // 開放条件リスト
        if (table["OpenCondition"] is ArrayList)
        {
            ArrayList array = table["OpenCondition"] as ArrayList;
            m_openConditions = new OpenCondition[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                m_openConditions[i] = new OpenCondition(array[i] as Hashtable);
            }
        }
        else
        {
            m_openConditions = new OpenCondition[0];
        }
        
        m_iconName = table["IconName"] as string;
        
        if (table["ReadyBooster"] is ArrayList)
        {
            ArrayList array = table["ReadyBooster"] as ArrayList;
            m_readyBoosterNames = new string[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                // Booster entries that are not strings become null in the array, so its length
                // still matches the JSON array.
                m_readyBoosterNames[i] = array[i] as string;
            }
        }
        else
        {
            m_readyBoosterNames = new string[0];
        }

        if (table["PlayBooster"] is ArrayList)
        {
            ArrayList array = table["PlayBooster"] as ArrayList;
            m_playBoosterNames = new string[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                m_playBoosterNames[i] = array[i] as string;
            }
        }
        else
        {
            m_playBoosterNames = new string[0];
        }

        m_playableNum = ParseUtil.ConvertInt(table["PlayableNum"], 0);
        m_playGold = ParseUtil.ConvertInt(table["PlayGold"], 0);
        
        if (table["ClearReward"] is ArrayList)
        {
            ArrayList array = table["ClearReward"] as ArrayList;
            m_clearRewards = new ClearReward[array.Count];
            for (int i = 0; i < array.Count; ++i)
            {
                m_clearRewards[i] = new ClearReward(array[i] as Hashtable);
            }
        }
        else
        {
            m_clearRewards = new ClearReward[0];
        }

		// Entries keep their array order: index i holds the threshold and reward for star i + 1.
		// GetStar, GetStarRewards and GetStarScore all rely on this.
		if ( table["StarReward"] is ArrayList )
		{
			ArrayList array = table["StarReward"] as ArrayList;
			m_starRewards = new StarReward[array.Count];
			for ( int i = 0; i < array.Count; ++i )
			{
				m_starRewards[i] = new StarReward( array[i] as Hashtable );
			}
		}
		else
		{
			m_starRewards = new StarReward[0];
		}

		if( table["FirstClearReward"] is ArrayList )
		{
			ArrayList array = table["FirstClearReward"] as ArrayList;
			m_firstClearRewards = new FirstClearReward[array.Count];
			for ( int i = 0; i < array.Count; ++i )
			{
				m_firstClearRewards[i] = new FirstClearReward( array[i] as Hashtable );
			}
		}
		else
		{
			m_firstClearRewards = new FirstClearReward[0];
		}
    }

    public int ID
    {
        get { return m_id; }
    }

    public string InternalName
    {
        get { return m_internalName; }
    }

    /// <summary>
    /// シンボルテーマ
    /// </summary>
    public string Theme
    {
        get { return m_theme; }
    }

    /// <summary>
    /// フィールド上で使うアイコン
    /// </summary>
    public string FieldIconName
    {
        get { return m_fieldIconName; }
    }

    /// <summary>
    /// ゲーム中に表示する名前
    /// </summary>
    public string UIName
    {
        get { return m_uiName; }
    }
    
    /// <summary>
    /// ゲーム中に表示する説明文
    /// </summary>
    public string UIDescription
    {
        get { return m_uiDescription; }
    }
    
	/// <summary>
    /// ステージ種別
    /// </summary>
    public STAGE_TYPE Type
    {
        get { return m_type; }
    }
    
    /// <summary>
    /// ゲーム内容のキー
    /// </summary>
    public string StageDataName
    {
        get { return m_stageDataName; }
    }
    
    /// <summary>
    /// 次ステージ名
    /// </summary>
    public string NextStageName
    {
        get { return m_nextStageName; }
    }
    
    /// <summary>
    /// 次ステージ
    /// </summary>
    public GameStageData NextStage
    {
        get
        {
            // Null or empty means there is no next stage, and no lookup is made.
            if(string.IsNullOrEmpty(m_nextStageName))
            {
                return null;
            }   
            
            // Only a found stage is cached. If the lookup returns null, each later access repeats
            // it and logs the missing warning again.
            if (m_nextStage == null)
            {
                // The lookup goes through the shared DataManager, so GameStage must already be
                // loaded when this is first read with a name set.
                m_nextStage = DataManager.instance.GameStage.GetStageData(m_nextStageName);
            }
            return m_nextStage;
        }
    }
    
    /// <summary>
    /// ゲームクリア条件
    /// </summary>
    public MagneticPuzzle.GAME_CLEAR_CONDITION ClearType
    {
        get { return m_clearType; }
    }
    
    /// <summary>
    /// 開放条件
    /// </summary>
    public OpenCondition[] OpenConditions
    {
        get { return m_openConditions; }
    }
    
    /// <summary>
    /// アイコン
    /// </summary>
    public string IconName
    {
        get { return m_iconName; }
    }

    /// <summary>
    /// 準備画面で使用できるブースター名
    /// </summary>
    public string[] ReadyBoosterNames
    {
        get { return m_readyBoosterNames; }
    }

    /// <summary>
    /// ゲーム中に使用できるブースター名
    /// </summary>
    public string[] PlayBoosterNames
    {
        get { return m_playBoosterNames; }
    }
    
    /// <summary>
    /// 挑戦回数
    /// </summary>
    public int PlayableNum
    {
        get { return m_playableNum; }
    }
    
    /// <summary>
    /// プレイ料金
    /// </summary>
    public int PlayGold
    {
        get { return m_playGold; }
    }
    
    /// <summary>
    /// ゲームクリア報酬
    /// </summary>
    public ClearReward[] ClearRewards
    {
        get { return m_clearRewards; }
    }

	/// <summary>
	/// スター報酬
	/// </summary>
	public StarReward[] StarRewards
	{
		get { return m_starRewards; }
	}

	/// <summary>
	/// Returns the 1-based position of the last threshold the score strictly exceeds. With
	/// thresholds 100, 200, 300, a score of 250 gives 2, exactly 200 gives 1, and 100 or less gives
	/// 0. Thresholds are not assumed to be sorted, so with 300 then 100 a score of 150 still gives
	/// 2.
	/// </summary>
	public int GetStar( int score )
	{
		int star = 0;
		for ( int i = 0; i < m_starRewards.Length; ++i )
		{
			if ( score > m_starRewards[i].Score )
			{
				star = ( i + 1 );
			}
		}
		return star;
	}

	// 前回のスター数から今回のスター数までに得たスター報酬を返す
	public List<StarReward> GetStarRewards( int prevStar, int curStar )
	{
		// Collects the existing entries at indices prevStar through curStar - 1. For example,
		// prevStar 1 and curStar 3 with three thresholds returns entries 1 and 2. A curStar at or
		// below prevStar returns an empty list.
		List<StarReward> starRewards = new List<StarReward>();

		for( int i = 0; i < curStar; ++i )
		{
			if( prevStar > i )
			{
				continue;
			}

			// Star counts beyond the configured rewards are skipped instead of indexing past the
			// array.
			if( i >= m_starRewards.Length )
			{
				continue;
			}

			starRewards.Add( m_starRewards[i] );
		}
				
		return starRewards;
	}

	/// <summary>
	/// Star n uses entry n - 1, so GetStarScore(2) is m_starRewards[1].Score; 0, negatives and
	/// counts beyond the array give 0. For any n in range, a score strictly above GetStarScore(n)
	/// makes GetStar return at least n.
	/// </summary>
	public int GetStarScore( int star )
	{
		if ( star <= 0 || star > m_starRewards.Length )
		{
			return 0;
		}
		return m_starRewards[(star - 1)].Score;
	}
	
	/// <summary>
	/// 初回クリア報酬
	/// </summary>
	public FirstClearReward[] FirstClearRewards
	{
		get { return m_firstClearRewards; }
	}
}
