/*
 * Holds one booster definition built from a parsed table keyed by strings. The constructor reads
 * scalar fields, an optional OpenCondition list and the nested Effect and Price tables, converting
 * numbers through ParseUtil and casting them to the nested enums; afterwards every value is
 * exposed read-only. BoosterDataManager creates one instance per row of its input.
 */
using System.Collections;
using System.Collections.Generic;

public class BoosterData
{
    protected int m_id;
    protected string m_internalName;
    protected string m_uiName;
    protected TYPE m_type;
    protected int m_max;
    protected EFFECT_TYPE m_effecctType;
    protected string m_effectParam;
    protected string m_npcIconName;
    protected string m_iconName;
    protected PRICE_TYPE m_priceType;
    protected int m_priceParam;
    protected int m_buyAmount;
    protected string m_description;
    protected string m_userGuide;

    public BoosterData(Hashtable table)
    {
        m_id = ParseUtil.ConvertInt(table["ID"], 0);
        m_internalName = table["InternalName"] as string;
        m_uiName = table["UIName"] as string;
        // The integer is cast without a range check, so a number outside TYPE's members still
        // yields a TYPE value, one with no name.
        m_type = (TYPE)ParseUtil.ConvertInt(table["Type"], 0);

        OpenConditions = new List<OpenCondition>();
        // A missing or non-list OpenCondition leaves the list empty rather than null; each element
        // must be a Hashtable or the foreach cast throws.
        if (table["OpenCondition"] is ArrayList)
        {
            ArrayList array = table["OpenCondition"] as ArrayList;
            foreach (Hashtable conditionTable in array)
            {
                OpenConditions.Add(new OpenCondition(conditionTable));
            }
        }

        m_max = ParseUtil.ConvertInt(table["Max"], 0);

        // Effect and Price must be nested tables: if either is missing, the as-cast gives null and
        // the indexing below throws.
        Hashtable effectTable = table["Effect"] as Hashtable;
        m_effecctType = (EFFECT_TYPE)ParseUtil.ConvertInt(effectTable["Type"], 0);
        m_effectParam = effectTable["Param"] as string;

        m_npcIconName = table["NPCIconName"] as string;

        m_iconName = table["IconName"] as string;

        Hashtable priceTable = table["Price"] as Hashtable;
        m_priceType = (PRICE_TYPE)ParseUtil.ConvertInt(priceTable["Type"], 0);
        m_priceParam = ParseUtil.ConvertInt(priceTable["Param"], 0);
        m_buyAmount = ParseUtil.ConvertInt(priceTable["Amount"], 0);

        m_description = table["Description"] as string;
        m_userGuide = table["UserGuide"] as string;
    }

    public int ID { get { return m_id; } }
    public string InternalName { get { return m_internalName; } }
    public string UIName { get { return m_uiName; } }
    public TYPE Type { get { return m_type; } }
    /// <summary>
    /// The getter hands out the list itself, so a change made by one caller is seen by every other
    /// reader.
    /// </summary>
    public List<OpenCondition> OpenConditions { get; private set; }
    public int Max { get { return m_max; } }
    public EFFECT_TYPE EffectType { get { return m_effecctType; } }
    public string EffectParam { get { return m_effectParam; } }
    public string NpcIconName { get { return m_npcIconName; } }
    public string IconName { get { return m_iconName; } }
    public PRICE_TYPE PriceType { get { return m_priceType; } }
    public int PriceParam { get { return m_priceParam; } }
    public int BuyAmount { get { return m_buyAmount; } }
    public string Description { get { return m_description; } }
    public string UserGuide { get { return m_userGuide; } }

    public class OpenCondition
    {
        public enum Type_e
        {
            BOC_STAGE_CLEAR = 0,
        }

        public OpenCondition(Hashtable conditionTable)
        {
            Type = (Type_e)ParseUtil.ConvertInt(conditionTable["Type"], 0);
            Param = conditionTable["Param"] as string;
        }

        public Type_e Type { get; private set; }
        public string Param { get; private set; }
    }

    public enum EFFECT_TYPE
    {
        /// <summary>
        /// Members count up from 0, so a config Type of 10 maps to BET_IN_GAME_BOMB_4.
        /// </summary>
        BET_ADD_TURN = 0,
        BET_CREATE_SPECIAL_BLOCK,
        BET_COLOR_CHANGE_CONNECT,
        BET_BLOCK_SWAP_TOUCH,
        BET_DESTROY_BLOCK,
        BET_RESPAWN_PROB,
        BET_GROUP_SWAP_TOUCH,
        BET_IN_GAME_BOMB_1,
        BET_IN_GAME_BOMB_2,
        BET_IN_GAME_BOMB_3,
        BET_IN_GAME_BOMB_4,
    }

    public enum PRICE_TYPE
    {
        /// <summary>
        /// A price Type of 0, 1 or 2 selects gold, essence or time in that order.
        /// </summary>
        BPT_GOLD = 0,
        BPT_ESSENCE,
        BPT_TIME,
    }

    public enum TYPE
    {
        BT_READY = 0,
        BT_INGAME,
        BT_NPC,
    }
}
