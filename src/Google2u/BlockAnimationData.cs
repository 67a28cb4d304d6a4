/*
 * Holds a fixed table of 137 animation rows, each pairing a group, a state, a number and one or
 * more .psd image names, and shares it through one instance. The rowIds enumeration, the rowNames
 * array and the Rows list are parallel sequences in the same order, so a rowIds value cast to int
 * is the position of its row. The private constructor fills Rows once, and the nested holder class
 * builds that single object the first time Instance is read. The lookup methods either index Rows
 * with a rowIds value or parse a string into rowIds first, logging and returning null when parsing
 * fails.
 */
namespace Google2u {
/// <summary>
/// Sealed, with only a private constructor, so the one object built by NestedBlockAnimationData is
/// the only instance, and callers reach it through Instance. It implements IGoogle2uDB, so it can
/// also be used through that interface. Because GetGenRow returns each stored BlockAnimationDataRow
/// as an IGoogle2uRow, that row type must implement IGoogle2uRow.
/// </summary>
public sealed class BlockAnimationData : IGoogle2uDB { 
	/// <summary>
	/// Members take the implicit ordinals 0 to 136, and every lookup casts them straight to a Rows
	/// index. Inserting, removing or reordering a member without making the same change in Rows and
	/// rowNames shifts every later ordinal and makes lookups return the wrong row. Appending at the
	/// end keeps all existing values valid. Each trailing comment gives the row's state and number.
	/// </summary>
	public enum rowIds {
		/// <summary>
		/// Block1 to Block7 each take seven consecutive ordinals in the same state order:
		/// idle_face_on, idle_face_off, block_drag, face_on, face_off, block_explosion,
		/// block_effect_delay. The ordinal of BlockN with the state at position k (0 to 6) is
		/// (N-1)*7 + k. For example, Block3_face_on_1 is 2*7 + 3 = 17, which matches the // 17
		/// marker on its Rows entry.
		/// </summary>
		Block1_idle_face_on_1, // idle_face_on:1
		Block1_idle_face_off_1, // idle_face_off:1
		Block1_block_drag_1, // block_drag:1
		Block1_face_on_1, // face_on:1
		Block1_face_off_1, // face_off:1
		Block1_block_explosion_1, // block_explosion:1
		Block1_block_effect_delay_1, // block_effect_delay:1
		Block2_idle_face_on_1, // idle_face_on:1
		Block2_idle_face_off_1, // idle_face_off:1
		Block2_block_drag_1, // block_drag:1
		Block2_face_on_1, // face_on:1
		Block2_face_off_1, // face_off:1
		Block2_block_explosion_1, // block_explosion:1
		Block2_block_effect_delay_1, // block_effect_delay:1
		Block3_idle_face_on_1, // idle_face_on:1
		Block3_idle_face_off_1, // idle_face_off:1
		Block3_block_drag_1, // block_drag:1
		Block3_face_on_1, // face_on:1
		Block3_face_off_1, // face_off:1
		Block3_block_explosion_1, // block_explosion:1
		Block3_block_effect_delay_1, // block_effect_delay:1
		Block4_idle_face_on_1, // idle_face_on:1
		Block4_idle_face_off_1, // idle_face_off:1
		Block4_block_drag_1, // block_drag:1
		Block4_face_on_1, // face_on:1
		Block4_face_off_1, // face_off:1
		Block4_block_explosion_1, // block_explosion:1
		Block4_block_effect_delay_1, // block_effect_delay:1
		Block5_idle_face_on_1, // idle_face_on:1
		Block5_idle_face_off_1, // idle_face_off:1
		Block5_block_drag_1, // block_drag:1
		Block5_face_on_1, // face_on:1
		Block5_face_off_1, // face_off:1
		Block5_block_explosion_1, // block_explosion:1
		Block5_block_effect_delay_1, // block_effect_delay:1
		Block6_idle_face_on_1, // idle_face_on:1
		Block6_idle_face_off_1, // idle_face_off:1
		Block6_block_drag_1, // block_drag:1
		Block6_face_on_1, // face_on:1
		Block6_face_off_1, // face_off:1
		Block6_block_explosion_1, // block_explosion:1
		Block6_block_effect_delay_1, // block_effect_delay:1
		Block7_idle_face_on_1, // idle_face_on:1
		Block7_idle_face_off_1, // idle_face_off:1
		Block7_block_drag_1, // block_drag:1
		Block7_face_on_1, // face_on:1
		Block7_face_off_1, // face_off:1
		Block7_block_explosion_1, // block_explosion:1
		Block7_block_effect_delay_1, // block_effect_delay:1
		/// <summary>
		/// The seven fish groups follow from ordinal 49, with five states each: block, block_drag,
		/// Connected, block_explosion, block_effect_delay. Block_fishN with the state at position k
		/// (0 to 4) is 49 + (N-1)*5 + k. For example, Block_fish4_Connected_1 is 49 + 15 + 2 = 66.
		/// </summary>
		Block_fish1_block_1, // block:1
		Block_fish1_block_drag_1, // block_drag:1
		Block_fish1_Connected_1, // Connected:1
		Block_fish1_block_explosion_1, // block_explosion:1
		Block_fish1_block_effect_delay_1, // block_effect_delay:1
		Block_fish2_block_1, // block:1
		Block_fish2_block_drag_1, // block_drag:1
		Block_fish2_Connected_1, // Connected:1
		Block_fish2_block_explosion_1, // block_explosion:1
		Block_fish2_block_effect_delay_1, // block_effect_delay:1
		Block_fish3_block_1, // block:1
		Block_fish3_block_drag_1, // block_drag:1
		Block_fish3_Connected_1, // Connected:1
		Block_fish3_block_explosion_1, // block_explosion:1
		Block_fish3_block_effect_delay_1, // block_effect_delay:1
		Block_fish4_block_1, // block:1
		Block_fish4_block_drag_1, // block_drag:1
		Block_fish4_Connected_1, // Connected:1
		Block_fish4_block_explosion_1, // block_explosion:1
		Block_fish4_block_effect_delay_1, // block_effect_delay:1
		Block_fish5_block_1, // block:1
		Block_fish5_block_drag_1, // block_drag:1
		Block_fish5_Connected_1, // Connected:1
		Block_fish5_block_explosion_1, // block_explosion:1
		Block_fish5_block_effect_delay_1, // block_effect_delay:1
		Block_fish6_block_1, // block:1
		Block_fish6_block_drag_1, // block_drag:1
		Block_fish6_Connected_1, // Connected:1
		Block_fish6_block_explosion_1, // block_explosion:1
		Block_fish6_block_effect_delay_1, // block_effect_delay:1
		Block_fish7_block_1, // block:1
		Block_fish7_block_drag_1, // block_drag:1
		Block_fish7_Connected_1, // Connected:1
		Block_fish7_block_explosion_1, // block_explosion:1
		Block_fish7_block_effect_delay_1, // block_effect_delay:1
		/// <summary>
		/// BossAttack takes ordinals 84 to 87, with its block numbers listed in descending order
		/// (3, 2, 1) and then exit with number 0. The number in each name is part of the name, so
		/// BossAttack_block_3 comes before BossAttack_block_1 even though it has the larger suffix.
		/// </summary>
		BossAttack_block_3, // block:3
		BossAttack_block_2, // block:2
		BossAttack_block_1, // block:1
		BossAttack_exit_0, // exit:0
		/// <summary>
		/// Each strongbox group has two rows, number 2 before number 1, starting at ordinal 88.
		/// strongbox_N_x_block_2 is 88 + (N-1)*2. For example, strongbox_5_x_block_2 is 96, and its
		/// block_1 partner is 97.
		/// </summary>
		strongbox_1_x_block_2, // block:2
		strongbox_1_x_block_1, // block:1
		strongbox_2_x_block_2, // block:2
		strongbox_2_x_block_1, // block:1
		strongbox_3_x_block_2, // block:2
		strongbox_3_x_block_1, // block:1
		strongbox_4_x_block_2, // block:2
		strongbox_4_x_block_1, // block:1
		strongbox_5_x_block_2, // block:2
		strongbox_5_x_block_1, // block:1
		strongbox_6_x_block_2, // block:2
		strongbox_6_x_block_1, // block:1
		strongbox_7_x_block_2, // block:2
		strongbox_7_x_block_1, // block:1
		/// <summary>
		/// FishingHole takes ordinals 102 to 104 and counts down from 3 to 1, like BossAttack.
		/// </summary>
		FishingHole_block_3, // block:3
		FishingHole_block_2, // block:2
		FishingHole_block_1, // block:1
		/// <summary>
		/// Pairs for Mid_bb_1 to Mid_bb_7 start at ordinal 105, with HP2_Start (number 2) before
		/// HP1_Start (number 1). Mid_bb_N's HP2 row is 105 + (N-1)*2. For example, Mid_bb_4 gives
		/// 111.
		/// </summary>
		Mid_bb_1_ColorFlower_2_ColorFlower_HP2_Start_2, // ColorFlower_HP2_Start:2
		Mid_bb_1_ColorFlower_2_ColorFlower_HP1_Start_1, // ColorFlower_HP1_Start:1
		Mid_bb_2_ColorFlower_2_ColorFlower_HP2_Start_2, // ColorFlower_HP2_Start:2
		Mid_bb_2_ColorFlower_2_ColorFlower_HP1_Start_1, // ColorFlower_HP1_Start:1
		Mid_bb_3_ColorFlower_2_ColorFlower_HP2_Start_2, // ColorFlower_HP2_Start:2
		Mid_bb_3_ColorFlower_2_ColorFlower_HP1_Start_1, // ColorFlower_HP1_Start:1
		Mid_bb_4_ColorFlower_2_ColorFlower_HP2_Start_2, // ColorFlower_HP2_Start:2
		Mid_bb_4_ColorFlower_2_ColorFlower_HP1_Start_1, // ColorFlower_HP1_Start:1
		Mid_bb_5_ColorFlower_2_ColorFlower_HP2_Start_2, // ColorFlower_HP2_Start:2
		Mid_bb_5_ColorFlower_2_ColorFlower_HP1_Start_1, // ColorFlower_HP1_Start:1
		Mid_bb_6_ColorFlower_2_ColorFlower_HP2_Start_2, // ColorFlower_HP2_Start:2
		Mid_bb_6_ColorFlower_2_ColorFlower_HP1_Start_1, // ColorFlower_HP1_Start:1
		Mid_bb_7_ColorFlower_2_ColorFlower_HP2_Start_2, // ColorFlower_HP2_Start:2
		Mid_bb_7_ColorFlower_2_ColorFlower_HP1_Start_1, // ColorFlower_HP1_Start:1
		/// <summary>
		/// Exit_ColorFlowerN has the ordinal 118 + N, so Exit_ColorFlower1 is 119 and
		/// Exit_ColorFlower7 is 125.
		/// </summary>
		Exit_ColorFlower1_ColorFlower_Exit_Block_1, // ColorFlower_Exit_Block:1
		Exit_ColorFlower2_ColorFlower_Exit_Block_1, // ColorFlower_Exit_Block:1
		Exit_ColorFlower3_ColorFlower_Exit_Block_1, // ColorFlower_Exit_Block:1
		Exit_ColorFlower4_ColorFlower_Exit_Block_1, // ColorFlower_Exit_Block:1
		Exit_ColorFlower5_ColorFlower_Exit_Block_1, // ColorFlower_Exit_Block:1
		Exit_ColorFlower6_ColorFlower_Exit_Block_1, // ColorFlower_Exit_Block:1
		Exit_ColorFlower7_ColorFlower_Exit_Block_1, // ColorFlower_Exit_Block:1
		/// <summary>
		/// Exit_Upper_ColorFlower_N has the ordinal 125 + N, which gives 126 to 132.
		/// </summary>
		Exit_Upper_ColorFlower_1_Upper_ColorFlower_Exit_1, // Upper_ColorFlower_Exit:1
		Exit_Upper_ColorFlower_2_Upper_ColorFlower_Exit_1, // Upper_ColorFlower_Exit:1
		Exit_Upper_ColorFlower_3_Upper_ColorFlower_Exit_1, // Upper_ColorFlower_Exit:1
		Exit_Upper_ColorFlower_4_Upper_ColorFlower_Exit_1, // Upper_ColorFlower_Exit:1
		Exit_Upper_ColorFlower_5_Upper_ColorFlower_Exit_1, // Upper_ColorFlower_Exit:1
		Exit_Upper_ColorFlower_6_Upper_ColorFlower_Exit_1, // Upper_ColorFlower_Exit:1
		Exit_Upper_ColorFlower_7_Upper_ColorFlower_Exit_1, // Upper_ColorFlower_Exit:1
		/// <summary>
		/// Mid_StoneBall takes 133 and 134, with number 2 listed before number 1.
		/// </summary>
		Mid_StoneBall_HP2_Start_2, // HP2_Start:2
		Mid_StoneBall_HP1_Start_1, // HP1_Start:1
		/// <summary>
		/// The BossAttack_HP2 pair closes the enumeration at 135 and 136. It is a separate group
		/// from BossAttack at 84 to 87, even though the names share a prefix.
		/// </summary>
		BossAttack_HP2_block_2, // block:2
		BossAttack_HP2_block_1, // block:1
	}
	/// <summary>
	/// Lists the same names as rowIds, as strings, in the same order, so rowNames[(int)id] equals
	/// id.ToString() for every member. Each block comment holds the state:number pair, like the
	/// enum's line comments. It is an instance field on the single shared object, so every user of
	/// Instance sees one array, and a change to an element is visible to all of them.
	/// </summary>
	public string[] rowNames = new string[] {
		"Block1_idle_face_on_1" /* idle_face_on:1 */, "Block1_idle_face_off_1" /* idle_face_off:1 */, "Block1_block_drag_1" /* block_drag:1 */, "Block1_face_on_1" /* face_on:1 */, "Block1_face_off_1" /* face_off:1 */, "Block1_block_explosion_1" /* block_explosion:1 */, "Block1_block_effect_delay_1" /* block_effect_delay:1 */, "Block2_idle_face_on_1" /* idle_face_on:1 */, "Block2_idle_face_off_1" /* idle_face_off:1 */, "Block2_block_drag_1" /* block_drag:1 */, "Block2_face_on_1" /* face_on:1 */, "Block2_face_off_1" /* face_off:1 */, "Block2_block_explosion_1" /* block_explosion:1 */, "Block2_block_effect_delay_1" /* block_effect_delay:1 */, "Block3_idle_face_on_1" /* idle_face_on:1 */, "Block3_idle_face_off_1" /* idle_face_off:1 */, "Block3_block_drag_1" /* block_drag:1 */, "Block3_face_on_1" /* face_on:1 */, "Block3_face_off_1" /* face_off:1 */, "Block3_block_explosion_1" /* block_explosion:1 */, "Block3_block_effect_delay_1" /* block_effect_delay:1 */, "Block4_idle_face_on_1" /* idle_face_on:1 */, "Block4_idle_face_off_1" /* idle_face_off:1 */, "Block4_block_drag_1" /* block_drag:1 */, "Block4_face_on_1" /* face_on:1 */, "Block4_face_off_1" /* face_off:1 */, "Block4_block_explosion_1" /* block_explosion:1 */, "Block4_block_effect_delay_1" /* block_effect_delay:1 */, "Block5_idle_face_on_1" /* idle_face_on:1 */, "Block5_idle_face_off_1" /* idle_face_off:1 */, "Block5_block_drag_1" /* block_drag:1 */, "Block5_face_on_1" /* face_on:1 */, "Block5_face_off_1" /* face_off:1 */, "Block5_block_explosion_1" /* block_explosion:1 */, "Block5_block_effect_delay_1" /* block_effect_delay:1 */, "Block6_idle_face_on_1" /* idle_face_on:1 */, "Block6_idle_face_off_1" /* idle_face_off:1 */, "Block6_block_drag_1" /* block_drag:1 */, "Block6_face_on_1" /* face_on:1 */, "Block6_face_off_1" /* face_off:1 */, "Block6_block_explosion_1" /* block_explosion:1 */, "Block6_block_effect_delay_1" /* block_effect_delay:1 */, "Block7_idle_face_on_1" /* idle_face_on:1 */, "Block7_idle_face_off_1" /* idle_face_off:1 */, "Block7_block_drag_1" /* block_drag:1 */, "Block7_face_on_1" /* face_on:1 */, "Block7_face_off_1" /* face_off:1 */, "Block7_block_explosion_1" /* block_explosion:1 */, "Block7_block_effect_delay_1" /* block_effect_delay:1 */, "Block_fish1_block_1" /* block:1 */, "Block_fish1_block_drag_1" /* block_drag:1 */, "Block_fish1_Connected_1" /* Connected:1 */, "Block_fish1_block_explosion_1" /* block_explosion:1 */, "Block_fish1_block_effect_delay_1" /* block_effect_delay:1 */, "Block_fish2_block_1" /* block:1 */, "Block_fish2_block_drag_1" /* block_drag:1 */, "Block_fish2_Connected_1" /* Connected:1 */, "Block_fish2_block_explosion_1" /* block_explosion:1 */, "Block_fish2_block_effect_delay_1" /* block_effect_delay:1 */, "Block_fish3_block_1" /* block:1 */, "Block_fish3_block_drag_1" /* block_drag:1 */, "Block_fish3_Connected_1" /* Connected:1 */, "Block_fish3_block_explosion_1" /* block_explosion:1 */, "Block_fish3_block_effect_delay_1" /* block_effect_delay:1 */, "Block_fish4_block_1" /* block:1 */, "Block_fish4_block_drag_1" /* block_drag:1 */, "Block_fish4_Connected_1" /* Connected:1 */, "Block_fish4_block_explosion_1" /* block_explosion:1 */, "Block_fish4_block_effect_delay_1" /* block_effect_delay:1 */, "Block_fish5_block_1" /* block:1 */, "Block_fish5_block_drag_1" /* block_drag:1 */, "Block_fish5_Connected_1" /* Connected:1 */, "Block_fish5_block_explosion_1" /* block_explosion:1 */, "Block_fish5_block_effect_delay_1" /* block_effect_delay:1 */, "Block_fish6_block_1" /* block:1 */, "Block_fish6_block_drag_1" /* block_drag:1 */, "Block_fish6_Connected_1" /* Connected:1 */, "Block_fish6_block_explosion_1" /* block_explosion:1 */, "Block_fish6_block_effect_delay_1" /* block_effect_delay:1 */, "Block_fish7_block_1" /* block:1 */, "Block_fish7_block_drag_1" /* block_drag:1 */, "Block_fish7_Connected_1" /* Connected:1 */, "Block_fish7_block_explosion_1" /* block_explosion:1 */, "Block_fish7_block_effect_delay_1" /* block_effect_delay:1 */, "BossAttack_block_3" /* block:3 */, "BossAttack_block_2" /* block:2 */, "BossAttack_block_1" /* block:1 */, "BossAttack_exit_0" /* exit:0 */, "strongbox_1_x_block_2" /* block:2 */, "strongbox_1_x_block_1" /* block:1 */, "strongbox_2_x_block_2" /* block:2 */, "strongbox_2_x_block_1" /* block:1 */, "strongbox_3_x_block_2" /* block:2 */, "strongbox_3_x_block_1" /* block:1 */, "strongbox_4_x_block_2" /* block:2 */, "strongbox_4_x_block_1" /* block:1 */, "strongbox_5_x_block_2" /* block:2 */, "strongbox_5_x_block_1" /* block:1 */, "strongbox_6_x_block_2" /* block:2 */, "strongbox_6_x_block_1" /* block:1 */, "strongbox_7_x_block_2" /* block:2 */, "strongbox_7_x_block_1" /* block:1 */, "FishingHole_block_3" /* block:3 */, "FishingHole_block_2" /* block:2 */, "FishingHole_block_1" /* block:1 */, "Mid_bb_1_ColorFlower_2_ColorFlower_HP2_Start_2" /* ColorFlower_HP2_Start:2 */, "Mid_bb_1_ColorFlower_2_ColorFlower_HP1_Start_1" /* ColorFlower_HP1_Start:1 */, "Mid_bb_2_ColorFlower_2_ColorFlower_HP2_Start_2" /* ColorFlower_HP2_Start:2 */, "Mid_bb_2_ColorFlower_2_ColorFlower_HP1_Start_1" /* ColorFlower_HP1_Start:1 */, "Mid_bb_3_ColorFlower_2_ColorFlower_HP2_Start_2" /* ColorFlower_HP2_Start:2 */, "Mid_bb_3_ColorFlower_2_ColorFlower_HP1_Start_1" /* ColorFlower_HP1_Start:1 */, "Mid_bb_4_ColorFlower_2_ColorFlower_HP2_Start_2" /* ColorFlower_HP2_Start:2 */, "Mid_bb_4_ColorFlower_2_ColorFlower_HP1_Start_1" /* ColorFlower_HP1_Start:1 */, "Mid_bb_5_ColorFlower_2_ColorFlower_HP2_Start_2" /* ColorFlower_HP2_Start:2 */, "Mid_bb_5_ColorFlower_2_ColorFlower_HP1_Start_1" /* ColorFlower_HP1_Start:1 */, "Mid_bb_6_ColorFlower_2_ColorFlower_HP2_Start_2" /* ColorFlower_HP2_Start:2 */, "Mid_bb_6_ColorFlower_2_ColorFlower_HP1_Start_1" /* ColorFlower_HP1_Start:1 */, "Mid_bb_7_ColorFlower_2_ColorFlower_HP2_Start_2" /* ColorFlower_HP2_Start:2 */, "Mid_bb_7_ColorFlower_2_ColorFlower_HP1_Start_1" /* ColorFlower_HP1_Start:1 */, "Exit_ColorFlower1_ColorFlower_Exit_Block_1" /* ColorFlower_Exit_Block:1 */, "Exit_ColorFlower2_ColorFlower_Exit_Block_1" /* ColorFlower_Exit_Block:1 */, "Exit_ColorFlower3_ColorFlower_Exit_Block_1" /* ColorFlower_Exit_Block:1 */, "Exit_ColorFlower4_ColorFlower_Exit_Block_1" /* ColorFlower_Exit_Block:1 */, "Exit_ColorFlower5_ColorFlower_Exit_Block_1" /* ColorFlower_Exit_Block:1 */, "Exit_ColorFlower6_ColorFlower_Exit_Block_1" /* ColorFlower_Exit_Block:1 */, "Exit_ColorFlower7_ColorFlower_Exit_Block_1" /* ColorFlower_Exit_Block:1 */, "Exit_Upper_ColorFlower_1_Upper_ColorFlower_Exit_1" /* Upper_ColorFlower_Exit:1 */, "Exit_Upper_ColorFlower_2_Upper_ColorFlower_Exit_1" /* Upper_ColorFlower_Exit:1 */, "Exit_Upper_ColorFlower_3_Upper_ColorFlower_Exit_1" /* Upper_ColorFlower_Exit:1 */, "Exit_Upper_ColorFlower_4_Upper_ColorFlower_Exit_1" /* Upper_ColorFlower_Exit:1 */, "Exit_Upper_ColorFlower_5_Upper_ColorFlower_Exit_1" /* Upper_ColorFlower_Exit:1 */, "Exit_Upper_ColorFlower_6_Upper_ColorFlower_Exit_1" /* Upper_ColorFlower_Exit:1 */, "Exit_Upper_ColorFlower_7_Upper_ColorFlower_Exit_1" /* Upper_ColorFlower_Exit:1 */, "Mid_StoneBall_HP2_Start_2" /* HP2_Start:2 */, "Mid_StoneBall_HP1_Start_1" /* HP1_Start:1 */, "BossAttack_HP2_block_2" /* block:2 */, "BossAttack_HP2_block_1" /* block:1 */
		};
	/// <summary>
	/// Public and mutable, filled only by the constructor with one row per rowIds member, so
	/// Rows.Count is 137 after construction. Every lookup relies on Rows[i] being the row whose
	/// enum ordinal is i. Adding, removing or reordering items through Instance.Rows affects all
	/// callers and breaks that match for the rows it moves.
	/// </summary>
	public System.Collections.Generic.List<BlockAnimationDataRow> Rows = new System.Collections.Generic.List<BlockAnimationDataRow>();
	/// <summary>
	/// Runs only once, when NestedBlockAnimationData initializes its static field, and nothing
	/// outside this class can call it. The order of the Add calls below defines the index of each
	/// row and must follow rowIds exactly.
	/// </summary>
	private BlockAnimationData() {
		// The arguments are, in order: the row name, the group, the state, the number as a string,
		// and the image field. The row name is always the group, state and number joined by
		// underscores. For example, "Block1" + "idle_face_on" + "1" gives "Block1_idle_face_on_1",
		// which is the matching rowIds member. The trailing // 0 marks the index this row
		// receives.
		Rows.Add(new BlockAnimationDataRow("Block1_idle_face_on_1", "Block1", "idle_face_on", "1", "bb_1.psd")); // 0
		// The idle_face_off image is the _Connected variant of the base image used by idle_face_on
		// on the row above.
		Rows.Add(new BlockAnimationDataRow("Block1_idle_face_off_1", "Block1", "idle_face_off", "1", "bb_1_Connected.psd")); // 1
		// block_drag uses the _hover image. Every Block1 to Block7 group follows this same image
		// naming with its own bb_N prefix.
		Rows.Add(new BlockAnimationDataRow("Block1_block_drag_1", "Block1", "block_drag", "1", "bb_1_hover.psd")); // 2
		// The image field can hold several file names separated by commas in one string. Here
		// face_on lists turn_3, turn_2, turn_1 and then the base bb_1.psd, so the sequence ends on
		// the same image that idle_face_on uses.
		Rows.Add(new BlockAnimationDataRow("Block1_face_on_1", "Block1", "face_on", "1", "bb_1_turn_3.psd,bb_1_turn_2.psd,bb_1_turn_1.psd,bb_1.psd")); // 3
		// face_off runs the turn images in the opposite order (turn_1, turn_2, turn_3) and ends on
		// bb_1_Connected.psd. That is the idle_face_off image, so each transition finishes on the
		// image of the idle state it leads into.
		Rows.Add(new BlockAnimationDataRow("Block1_face_off_1", "Block1", "face_off", "1", "bb_1_turn_1.psd,bb_1_turn_2.psd,bb_1_turn_3.psd,bb_1_Connected.psd")); // 4
		// block_explosion and block_effect_delay on the next row both name bb_1_explosion.psd. In
		// this table the two states differ by state name only, not by image.
		Rows.Add(new BlockAnimationDataRow("Block1_block_explosion_1", "Block1", "block_explosion", "1", "bb_1_explosion.psd")); // 5
		Rows.Add(new BlockAnimationDataRow("Block1_block_effect_delay_1", "Block1", "block_effect_delay", "1", "bb_1_explosion.psd")); // 6
		Rows.Add(new BlockAnimationDataRow("Block2_idle_face_on_1", "Block2", "idle_face_on", "1", "bb_2.psd")); // 7
		Rows.Add(new BlockAnimationDataRow("Block2_idle_face_off_1", "Block2", "idle_face_off", "1", "bb_2_Connected.psd")); // 8
		Rows.Add(new BlockAnimationDataRow("Block2_block_drag_1", "Block2", "block_drag", "1", "bb_2_hover.psd")); // 9
		Rows.Add(new BlockAnimationDataRow("Block2_face_on_1", "Block2", "face_on", "1", "bb_2_turn_3.psd,bb_2_turn_2.psd,bb_2_turn_1.psd,bb_2.psd")); // 10
		Rows.Add(new BlockAnimationDataRow("Block2_face_off_1", "Block2", "face_off", "1", "bb_2_turn_1.psd,bb_2_turn_2.psd,bb_2_turn_3.psd,bb_2_Connected.psd")); // 11
		Rows.Add(new BlockAnimationDataRow("Block2_block_explosion_1", "Block2", "block_explosion", "1", "bb_2_explosion.psd")); // 12
		Rows.Add(new BlockAnimationDataRow("Block2_block_effect_delay_1", "Block2", "block_effect_delay", "1", "bb_2_explosion.psd")); // 13
		Rows.Add(new BlockAnimationDataRow("Block3_idle_face_on_1", "Block3", "idle_face_on", "1", "bb_3.psd")); // 14
		Rows.Add(new BlockAnimationDataRow("Block3_idle_face_off_1", "Block3", "idle_face_off", "1", "bb_3_Connected.psd")); // 15
		Rows.Add(new BlockAnimationDataRow("Block3_block_drag_1", "Block3", "block_drag", "1", "bb_3_hover.psd")); // 16
		Rows.Add(new BlockAnimationDataRow("Block3_face_on_1", "Block3", "face_on", "1", "bb_3_turn_3.psd,bb_3_turn_2.psd,bb_3_turn_1.psd,bb_3.psd")); // 17
		Rows.Add(new BlockAnimationDataRow("Block3_face_off_1", "Block3", "face_off", "1", "bb_3_turn_1.psd,bb_3_turn_2.psd,bb_3_turn_3.psd,bb_3_Connected.psd")); // 18
		Rows.Add(new BlockAnimationDataRow("Block3_block_explosion_1", "Block3", "block_explosion", "1", "bb_3_explosion.psd")); // 19
		Rows.Add(new BlockAnimationDataRow("Block3_block_effect_delay_1", "Block3", "block_effect_delay", "1", "bb_3_explosion.psd")); // 20
		Rows.Add(new BlockAnimationDataRow("Block4_idle_face_on_1", "Block4", "idle_face_on", "1", "bb_4.psd")); // 21
		Rows.Add(new BlockAnimationDataRow("Block4_idle_face_off_1", "Block4", "idle_face_off", "1", "bb_4_Connected.psd")); // 22
		Rows.Add(new BlockAnimationDataRow("Block4_block_drag_1", "Block4", "block_drag", "1", "bb_4_hover.psd")); // 23
		Rows.Add(new BlockAnimationDataRow("Block4_face_on_1", "Block4", "face_on", "1", "bb_4_turn_3.psd,bb_4_turn_2.psd,bb_4_turn_1.psd,bb_4.psd")); // 24
		Rows.Add(new BlockAnimationDataRow("Block4_face_off_1", "Block4", "face_off", "1", "bb_4_turn_1.psd,bb_4_turn_2.psd,bb_4_turn_3.psd,bb_4_Connected.psd")); // 25
		Rows.Add(new BlockAnimationDataRow("Block4_block_explosion_1", "Block4", "block_explosion", "1", "bb_4_explosion.psd")); // 26
		Rows.Add(new BlockAnimationDataRow("Block4_block_effect_delay_1", "Block4", "block_effect_delay", "1", "bb_4_explosion.psd")); // 27
		Rows.Add(new BlockAnimationDataRow("Block5_idle_face_on_1", "Block5", "idle_face_on", "1", "bb_5.psd")); // 28
		Rows.Add(new BlockAnimationDataRow("Block5_idle_face_off_1", "Block5", "idle_face_off", "1", "bb_5_Connected.psd")); // 29
		Rows.Add(new BlockAnimationDataRow("Block5_block_drag_1", "Block5", "block_drag", "1", "bb_5_hover.psd")); // 30
		Rows.Add(new BlockAnimationDataRow("Block5_face_on_1", "Block5", "face_on", "1", "bb_5_turn_3.psd,bb_5_turn_2.psd,bb_5_turn_1.psd,bb_5.psd")); // 31
		Rows.Add(new BlockAnimationDataRow("Block5_face_off_1", "Block5", "face_off", "1", "bb_5_turn_1.psd,bb_5_turn_2.psd,bb_5_turn_3.psd,bb_5_Connected.psd")); // 32
		Rows.Add(new BlockAnimationDataRow("Block5_block_explosion_1", "Block5", "block_explosion", "1", "bb_5_explosion.psd")); // 33
		Rows.Add(new BlockAnimationDataRow("Block5_block_effect_delay_1", "Block5", "block_effect_delay", "1", "bb_5_explosion.psd")); // 34
		Rows.Add(new BlockAnimationDataRow("Block6_idle_face_on_1", "Block6", "idle_face_on", "1", "bb_6.psd")); // 35
		Rows.Add(new BlockAnimationDataRow("Block6_idle_face_off_1", "Block6", "idle_face_off", "1", "bb_6_Connected.psd")); // 36
		Rows.Add(new BlockAnimationDataRow("Block6_block_drag_1", "Block6", "block_drag", "1", "bb_6_hover.psd")); // 37
		Rows.Add(new BlockAnimationDataRow("Block6_face_on_1", "Block6", "face_on", "1", "bb_6_turn_3.psd,bb_6_turn_2.psd,bb_6_turn_1.psd,bb_6.psd")); // 38
		Rows.Add(new BlockAnimationDataRow("Block6_face_off_1", "Block6", "face_off", "1", "bb_6_turn_1.psd,bb_6_turn_2.psd,bb_6_turn_3.psd,bb_6_Connected.psd")); // 39
		Rows.Add(new BlockAnimationDataRow("Block6_block_explosion_1", "Block6", "block_explosion", "1", "bb_6_explosion.psd")); // 40
		Rows.Add(new BlockAnimationDataRow("Block6_block_effect_delay_1", "Block6", "block_effect_delay", "1", "bb_6_explosion.psd")); // 41
		Rows.Add(new BlockAnimationDataRow("Block7_idle_face_on_1", "Block7", "idle_face_on", "1", "bb_7.psd")); // 42
		Rows.Add(new BlockAnimationDataRow("Block7_idle_face_off_1", "Block7", "idle_face_off", "1", "bb_7_Connected.psd")); // 43
		Rows.Add(new BlockAnimationDataRow("Block7_block_drag_1", "Block7", "block_drag", "1", "bb_7_hover.psd")); // 44
		Rows.Add(new BlockAnimationDataRow("Block7_face_on_1", "Block7", "face_on", "1", "bb_7_turn_3.psd,bb_7_turn_2.psd,bb_7_turn_1.psd,bb_7.psd")); // 45
		Rows.Add(new BlockAnimationDataRow("Block7_face_off_1", "Block7", "face_off", "1", "bb_7_turn_1.psd,bb_7_turn_2.psd,bb_7_turn_3.psd,bb_7_Connected.psd")); // 46
		Rows.Add(new BlockAnimationDataRow("Block7_block_explosion_1", "Block7", "block_explosion", "1", "bb_7_explosion.psd")); // 47
		Rows.Add(new BlockAnimationDataRow("Block7_block_effect_delay_1", "Block7", "block_effect_delay", "1", "bb_7_explosion.psd")); // 48
		// Fish groups replace the idle and face-turn states with a single block state and a
		// Connected state. Their images use a bb_N_fish prefix.
		Rows.Add(new BlockAnimationDataRow("Block_fish1_block_1", "Block_fish1", "block", "1", "bb_1_fish.psd")); // 49
		Rows.Add(new BlockAnimationDataRow("Block_fish1_block_drag_1", "Block_fish1", "block_drag", "1", "bb_1_fish_hover.psd")); // 50
		Rows.Add(new BlockAnimationDataRow("Block_fish1_Connected_1", "Block_fish1", "Connected", "1", "bb_1_fish_Connected.psd")); // 51
		// Unlike the Block1 to Block7 groups, the fish explosion and effect_delay rows reuse the
		// fish _hover image rather than an _explosion image. The same holds for all seven fish
		// groups.
		Rows.Add(new BlockAnimationDataRow("Block_fish1_block_explosion_1", "Block_fish1", "block_explosion", "1", "bb_1_fish_hover.psd")); // 52
		Rows.Add(new BlockAnimationDataRow("Block_fish1_block_effect_delay_1", "Block_fish1", "block_effect_delay", "1", "bb_1_fish_hover.psd")); // 53
		Rows.Add(new BlockAnimationDataRow("Block_fish2_block_1", "Block_fish2", "block", "1", "bb_2_fish.psd")); // 54
		Rows.Add(new BlockAnimationDataRow("Block_fish2_block_drag_1", "Block_fish2", "block_drag", "1", "bb_2_fish_hover.psd")); // 55
		Rows.Add(new BlockAnimationDataRow("Block_fish2_Connected_1", "Block_fish2", "Connected", "1", "bb_2_fish_Connected.psd")); // 56
		Rows.Add(new BlockAnimationDataRow("Block_fish2_block_explosion_1", "Block_fish2", "block_explosion", "1", "bb_2_fish_hover.psd")); // 57
		Rows.Add(new BlockAnimationDataRow("Block_fish2_block_effect_delay_1", "Block_fish2", "block_effect_delay", "1", "bb_2_fish_hover.psd")); // 58
		Rows.Add(new BlockAnimationDataRow("Block_fish3_block_1", "Block_fish3", "block", "1", "bb_3_fish.psd")); // 59
		Rows.Add(new BlockAnimationDataRow("Block_fish3_block_drag_1", "Block_fish3", "block_drag", "1", "bb_3_fish_hover.psd")); // 60
		Rows.Add(new BlockAnimationDataRow("Block_fish3_Connected_1", "Block_fish3", "Connected", "1", "bb_3_fish_Connected.psd")); // 61
		Rows.Add(new BlockAnimationDataRow("Block_fish3_block_explosion_1", "Block_fish3", "block_explosion", "1", "bb_3_fish_hover.psd")); // 62
		Rows.Add(new BlockAnimationDataRow("Block_fish3_block_effect_delay_1", "Block_fish3", "block_effect_delay", "1", "bb_3_fish_hover.psd")); // 63
		Rows.Add(new BlockAnimationDataRow("Block_fish4_block_1", "Block_fish4", "block", "1", "bb_4_fish.psd")); // 64
		Rows.Add(new BlockAnimationDataRow("Block_fish4_block_drag_1", "Block_fish4", "block_drag", "1", "bb_4_fish_hover.psd")); // 65
		Rows.Add(new BlockAnimationDataRow("Block_fish4_Connected_1", "Block_fish4", "Connected", "1", "bb_4_fish_Connected.psd")); // 66
		Rows.Add(new BlockAnimationDataRow("Block_fish4_block_explosion_1", "Block_fish4", "block_explosion", "1", "bb_4_fish_hover.psd")); // 67
		Rows.Add(new BlockAnimationDataRow("Block_fish4_block_effect_delay_1", "Block_fish4", "block_effect_delay", "1", "bb_4_fish_hover.psd")); // 68
		Rows.Add(new BlockAnimationDataRow("Block_fish5_block_1", "Block_fish5", "block", "1", "bb_5_fish.psd")); // 69
		Rows.Add(new BlockAnimationDataRow("Block_fish5_block_drag_1", "Block_fish5", "block_drag", "1", "bb_5_fish_hover.psd")); // 70
		Rows.Add(new BlockAnimationDataRow("Block_fish5_Connected_1", "Block_fish5", "Connected", "1", "bb_5_fish_Connected.psd")); // 71
		Rows.Add(new BlockAnimationDataRow("Block_fish5_block_explosion_1", "Block_fish5", "block_explosion", "1", "bb_5_fish_hover.psd")); // 72
		Rows.Add(new BlockAnimationDataRow("Block_fish5_block_effect_delay_1", "Block_fish5", "block_effect_delay", "1", "bb_5_fish_hover.psd")); // 73
		Rows.Add(new BlockAnimationDataRow("Block_fish6_block_1", "Block_fish6", "block", "1", "bb_6_fish.psd")); // 74
		Rows.Add(new BlockAnimationDataRow("Block_fish6_block_drag_1", "Block_fish6", "block_drag", "1", "bb_6_fish_hover.psd")); // 75
		Rows.Add(new BlockAnimationDataRow("Block_fish6_Connected_1", "Block_fish6", "Connected", "1", "bb_6_fish_Connected.psd")); // 76
		Rows.Add(new BlockAnimationDataRow("Block_fish6_block_explosion_1", "Block_fish6", "block_explosion", "1", "bb_6_fish_hover.psd")); // 77
		Rows.Add(new BlockAnimationDataRow("Block_fish6_block_effect_delay_1", "Block_fish6", "block_effect_delay", "1", "bb_6_fish_hover.psd")); // 78
		Rows.Add(new BlockAnimationDataRow("Block_fish7_block_1", "Block_fish7", "block", "1", "bb_7_fish.psd")); // 79
		Rows.Add(new BlockAnimationDataRow("Block_fish7_block_drag_1", "Block_fish7", "block_drag", "1", "bb_7_fish_hover.psd")); // 80
		Rows.Add(new BlockAnimationDataRow("Block_fish7_Connected_1", "Block_fish7", "Connected", "1", "bb_7_fish_Connected.psd")); // 81
		Rows.Add(new BlockAnimationDataRow("Block_fish7_block_explosion_1", "Block_fish7", "block_explosion", "1", "bb_7_fish_hover.psd")); // 82
		Rows.Add(new BlockAnimationDataRow("Block_fish7_block_effect_delay_1", "Block_fish7", "block_effect_delay", "1", "bb_7_fish_hover.psd")); // 83
		// The number field is a string, not an int, and BossAttack counts down from 3. The image
		// suffix matches the number on each block row.
		Rows.Add(new BlockAnimationDataRow("BossAttack_block_3", "BossAttack", "block", "3", "boss_attack_block_3.psd")); // 84
		Rows.Add(new BlockAnimationDataRow("BossAttack_block_2", "BossAttack", "block", "2", "boss_attack_block_2.psd")); // 85
		Rows.Add(new BlockAnimationDataRow("BossAttack_block_1", "BossAttack", "block", "1", "boss_attack_block_1.psd")); // 86
		// The exit row uses number "0" and the fourth image, boss_attack_block_4.psd, so its image
		// suffix does not follow its number.
		Rows.Add(new BlockAnimationDataRow("BossAttack_exit_0", "BossAttack", "exit", "0", "boss_attack_block_4.psd")); // 87
		// For strongbox groups the suffixes are crossed: number 2 uses the _StrongBox_1 image and
		// number 1 uses _StrongBox_2. The same crossing repeats for all seven groups.
		Rows.Add(new BlockAnimationDataRow("strongbox_1_x_block_2", "strongbox_1_x", "block", "2", "Mid_bb_1_StrongBox_1.psd")); // 88
		Rows.Add(new BlockAnimationDataRow("strongbox_1_x_block_1", "strongbox_1_x", "block", "1", "Mid_bb_1_StrongBox_2.psd")); // 89
		Rows.Add(new BlockAnimationDataRow("strongbox_2_x_block_2", "strongbox_2_x", "block", "2", "Mid_bb_2_StrongBox_1.psd")); // 90
		Rows.Add(new BlockAnimationDataRow("strongbox_2_x_block_1", "strongbox_2_x", "block", "1", "Mid_bb_2_StrongBox_2.psd")); // 91
		Rows.Add(new BlockAnimationDataRow("strongbox_3_x_block_2", "strongbox_3_x", "block", "2", "Mid_bb_3_StrongBox_1.psd")); // 92
		Rows.Add(new BlockAnimationDataRow("strongbox_3_x_block_1", "strongbox_3_x", "block", "1", "Mid_bb_3_StrongBox_2.psd")); // 93
		Rows.Add(new BlockAnimationDataRow("strongbox_4_x_block_2", "strongbox_4_x", "block", "2", "Mid_bb_4_StrongBox_1.psd")); // 94
		Rows.Add(new BlockAnimationDataRow("strongbox_4_x_block_1", "strongbox_4_x", "block", "1", "Mid_bb_4_StrongBox_2.psd")); // 95
		Rows.Add(new BlockAnimationDataRow("strongbox_5_x_block_2", "strongbox_5_x", "block", "2", "Mid_bb_5_StrongBox_1.psd")); // 96
		Rows.Add(new BlockAnimationDataRow("strongbox_5_x_block_1", "strongbox_5_x", "block", "1", "Mid_bb_5_StrongBox_2.psd")); // 97
		Rows.Add(new BlockAnimationDataRow("strongbox_6_x_block_2", "strongbox_6_x", "block", "2", "Mid_bb_6_StrongBox_1.psd")); // 98
		Rows.Add(new BlockAnimationDataRow("strongbox_6_x_block_1", "strongbox_6_x", "block", "1", "Mid_bb_6_StrongBox_2.psd")); // 99
		Rows.Add(new BlockAnimationDataRow("strongbox_7_x_block_2", "strongbox_7_x", "block", "2", "Mid_bb_7_StrongBox_1.psd")); // 100
		Rows.Add(new BlockAnimationDataRow("strongbox_7_x_block_1", "strongbox_7_x", "block", "1", "Mid_bb_7_StrongBox_2.psd")); // 101
		// The FishingHole numbers line up with the ice image suffixes, 3 to _ice_3 down to 1 to
		// _ice_1.
		Rows.Add(new BlockAnimationDataRow("FishingHole_block_3", "FishingHole", "block", "3", "Mid_Fishing_ice_3.psd")); // 102
		Rows.Add(new BlockAnimationDataRow("FishingHole_block_2", "FishingHole", "block", "2", "Mid_Fishing_ice_2.psd")); // 103
		Rows.Add(new BlockAnimationDataRow("FishingHole_block_1", "FishingHole", "block", "1", "Mid_Fishing_ice_1.psd")); // 104
		// Both rows of each Mid_bb_N_ColorFlower_2 group name the same _ColorFlower_1 image. The
		// HP2_Start and HP1_Start rows therefore differ in state and number but not in image.
		Rows.Add(new BlockAnimationDataRow("Mid_bb_1_ColorFlower_2_ColorFlower_HP2_Start_2", "Mid_bb_1_ColorFlower_2", "ColorFlower_HP2_Start", "2", "Mid_bb_1_ColorFlower_1.psd")); // 105
		Rows.Add(new BlockAnimationDataRow("Mid_bb_1_ColorFlower_2_ColorFlower_HP1_Start_1", "Mid_bb_1_ColorFlower_2", "ColorFlower_HP1_Start", "1", "Mid_bb_1_ColorFlower_1.psd")); // 106
		Rows.Add(new BlockAnimationDataRow("Mid_bb_2_ColorFlower_2_ColorFlower_HP2_Start_2", "Mid_bb_2_ColorFlower_2", "ColorFlower_HP2_Start", "2", "Mid_bb_2_ColorFlower_1.psd")); // 107
		Rows.Add(new BlockAnimationDataRow("Mid_bb_2_ColorFlower_2_ColorFlower_HP1_Start_1", "Mid_bb_2_ColorFlower_2", "ColorFlower_HP1_Start", "1", "Mid_bb_2_ColorFlower_1.psd")); // 108
		Rows.Add(new BlockAnimationDataRow("Mid_bb_3_ColorFlower_2_ColorFlower_HP2_Start_2", "Mid_bb_3_ColorFlower_2", "ColorFlower_HP2_Start", "2", "Mid_bb_3_ColorFlower_1.psd")); // 109
		Rows.Add(new BlockAnimationDataRow("Mid_bb_3_ColorFlower_2_ColorFlower_HP1_Start_1", "Mid_bb_3_ColorFlower_2", "ColorFlower_HP1_Start", "1", "Mid_bb_3_ColorFlower_1.psd")); // 110
		Rows.Add(new BlockAnimationDataRow("Mid_bb_4_ColorFlower_2_ColorFlower_HP2_Start_2", "Mid_bb_4_ColorFlower_2", "ColorFlower_HP2_Start", "2", "Mid_bb_4_ColorFlower_1.psd")); // 111
		Rows.Add(new BlockAnimationDataRow("Mid_bb_4_ColorFlower_2_ColorFlower_HP1_Start_1", "Mid_bb_4_ColorFlower_2", "ColorFlower_HP1_Start", "1", "Mid_bb_4_ColorFlower_1.psd")); // 112
		Rows.Add(new BlockAnimationDataRow("Mid_bb_5_ColorFlower_2_ColorFlower_HP2_Start_2", "Mid_bb_5_ColorFlower_2", "ColorFlower_HP2_Start", "2", "Mid_bb_5_ColorFlower_1.psd")); // 113
		Rows.Add(new BlockAnimationDataRow("Mid_bb_5_ColorFlower_2_ColorFlower_HP1_Start_1", "Mid_bb_5_ColorFlower_2", "ColorFlower_HP1_Start", "1", "Mid_bb_5_ColorFlower_1.psd")); // 114
		Rows.Add(new BlockAnimationDataRow("Mid_bb_6_ColorFlower_2_ColorFlower_HP2_Start_2", "Mid_bb_6_ColorFlower_2", "ColorFlower_HP2_Start", "2", "Mid_bb_6_ColorFlower_1.psd")); // 115
		Rows.Add(new BlockAnimationDataRow("Mid_bb_6_ColorFlower_2_ColorFlower_HP1_Start_1", "Mid_bb_6_ColorFlower_2", "ColorFlower_HP1_Start", "1", "Mid_bb_6_ColorFlower_1.psd")); // 116
		Rows.Add(new BlockAnimationDataRow("Mid_bb_7_ColorFlower_2_ColorFlower_HP2_Start_2", "Mid_bb_7_ColorFlower_2", "ColorFlower_HP2_Start", "2", "Mid_bb_7_ColorFlower_1.psd")); // 117
		Rows.Add(new BlockAnimationDataRow("Mid_bb_7_ColorFlower_2_ColorFlower_HP1_Start_1", "Mid_bb_7_ColorFlower_2", "ColorFlower_HP1_Start", "1", "Mid_bb_7_ColorFlower_1.psd")); // 118
		// Each Exit_ColorFlowerN row points at the same Mid_bb_N_ColorFlower_1.psd file as the
		// Mid_bb_N rows above, with state ColorFlower_Exit_Block and number 1.
		Rows.Add(new BlockAnimationDataRow("Exit_ColorFlower1_ColorFlower_Exit_Block_1", "Exit_ColorFlower1", "ColorFlower_Exit_Block", "1", "Mid_bb_1_ColorFlower_1.psd")); // 119
		Rows.Add(new BlockAnimationDataRow("Exit_ColorFlower2_ColorFlower_Exit_Block_1", "Exit_ColorFlower2", "ColorFlower_Exit_Block", "1", "Mid_bb_2_ColorFlower_1.psd")); // 120
		Rows.Add(new BlockAnimationDataRow("Exit_ColorFlower3_ColorFlower_Exit_Block_1", "Exit_ColorFlower3", "ColorFlower_Exit_Block", "1", "Mid_bb_3_ColorFlower_1.psd")); // 121
		Rows.Add(new BlockAnimationDataRow("Exit_ColorFlower4_ColorFlower_Exit_Block_1", "Exit_ColorFlower4", "ColorFlower_Exit_Block", "1", "Mid_bb_4_ColorFlower_1.psd")); // 122
		Rows.Add(new BlockAnimationDataRow("Exit_ColorFlower5_ColorFlower_Exit_Block_1", "Exit_ColorFlower5", "ColorFlower_Exit_Block", "1", "Mid_bb_5_ColorFlower_1.psd")); // 123
		Rows.Add(new BlockAnimationDataRow("Exit_ColorFlower6_ColorFlower_Exit_Block_1", "Exit_ColorFlower6", "ColorFlower_Exit_Block", "1", "Mid_bb_6_ColorFlower_1.psd")); // 124
		Rows.Add(new BlockAnimationDataRow("Exit_ColorFlower7_ColorFlower_Exit_Block_1", "Exit_ColorFlower7", "ColorFlower_Exit_Block", "1", "Mid_bb_7_ColorFlower_1.psd")); // 125
		// The Exit_Upper_ColorFlower_N rows also reuse Mid_bb_N_ColorFlower_1.psd. They differ
		// from the Exit_ColorFlowerN rows only in group and state.
		Rows.Add(new BlockAnimationDataRow("Exit_Upper_ColorFlower_1_Upper_ColorFlower_Exit_1", "Exit_Upper_ColorFlower_1", "Upper_ColorFlower_Exit", "1", "Mid_bb_1_ColorFlower_1.psd")); // 126
		Rows.Add(new BlockAnimationDataRow("Exit_Upper_ColorFlower_2_Upper_ColorFlower_Exit_1", "Exit_Upper_ColorFlower_2", "Upper_ColorFlower_Exit", "1", "Mid_bb_2_ColorFlower_1.psd")); // 127
		Rows.Add(new BlockAnimationDataRow("Exit_Upper_ColorFlower_3_Upper_ColorFlower_Exit_1", "Exit_Upper_ColorFlower_3", "Upper_ColorFlower_Exit", "1", "Mid_bb_3_ColorFlower_1.psd")); // 128
		Rows.Add(new BlockAnimationDataRow("Exit_Upper_ColorFlower_4_Upper_ColorFlower_Exit_1", "Exit_Upper_ColorFlower_4", "Upper_ColorFlower_Exit", "1", "Mid_bb_4_ColorFlower_1.psd")); // 129
		Rows.Add(new BlockAnimationDataRow("Exit_Upper_ColorFlower_5_Upper_ColorFlower_Exit_1", "Exit_Upper_ColorFlower_5", "Upper_ColorFlower_Exit", "1", "Mid_bb_5_ColorFlower_1.psd")); // 130
		Rows.Add(new BlockAnimationDataRow("Exit_Upper_ColorFlower_6_Upper_ColorFlower_Exit_1", "Exit_Upper_ColorFlower_6", "Upper_ColorFlower_Exit", "1", "Mid_bb_6_ColorFlower_1.psd")); // 131
		Rows.Add(new BlockAnimationDataRow("Exit_Upper_ColorFlower_7_Upper_ColorFlower_Exit_1", "Exit_Upper_ColorFlower_7", "Upper_ColorFlower_Exit", "1", "Mid_bb_7_ColorFlower_1.psd")); // 132
		// The Mid_StoneBall rows use Mid_FireBall image files, with the same crossed suffixes as
		// the strongbox rows: number 2 uses _1 and number 1 uses _2.
		Rows.Add(new BlockAnimationDataRow("Mid_StoneBall_HP2_Start_2", "Mid_StoneBall", "HP2_Start", "2", "Mid_FireBall_1.psd")); // 133
		Rows.Add(new BlockAnimationDataRow("Mid_StoneBall_HP1_Start_1", "Mid_StoneBall", "HP1_Start", "1", "Mid_FireBall_2.psd")); // 134
		// BossAttack_HP2 names the same two image files as BossAttack_block_2 and
		// BossAttack_block_1 (rows 85 and 86), under a separate group name.
		Rows.Add(new BlockAnimationDataRow("BossAttack_HP2_block_2", "BossAttack_HP2", "block", "2", "boss_attack_block_2.psd")); // 135
		Rows.Add(new BlockAnimationDataRow("BossAttack_HP2_block_1", "BossAttack_HP2", "block", "1", "boss_attack_block_1.psd")); // 136
	}
	/// <summary>
	/// Every read returns the same object. The first read triggers the nested class's static
	/// initializer, which runs the private constructor and fills Rows before the reference is
	/// returned.
	/// </summary>
	public static BlockAnimationData Instance {
		get {
			return NestedBlockAnimationData.instance;
		}
	}

	/// <summary>
	/// Resolves a row by its name text, for example "FishingHole_block_2". System.Enum.Parse with
	/// this overload is case-sensitive, so "fishinghole_block_2" fails. It also accepts a decimal
	/// number string, so "103" gives ordinal 103, the same FishingHole_block_2 row. The parsed
	/// value is cast to int and used as the Rows index, and the row is returned as IGoogle2uRow.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString) {
		IGoogle2uRow result = null;
		try {
			// ArgumentNullException and ArgumentOutOfRangeException both derive from
			// ArgumentException, so the catch below also receives a null string and a numeric
			// string past the end. For example, "200" parses to (rowIds)200, and Rows[200] then
			// throws ArgumentOutOfRangeException.
			result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			// On any ArgumentException the error is logged through the Unity console and result
			// stays null, so callers must check for null instead of catching an exception.
			UnityEngine.Debug.LogError(in_RowString + " is not a member of the " + "rowIds" + " enumeration.");
		}
		return result;
	}

	/// <summary>
	/// Takes the enum value directly, so no string parsing happens. The ordinal is cast to int and
	/// used as the Rows index. For a defined member it returns the same object as GetRow(rowIds),
	/// typed as the interface.
	/// </summary>
	public IGoogle2uRow GetGenRow(rowIds in_RowID) {
		IGoogle2uRow result = null;
		try {
			// For example, rowIds.BossAttack_exit_0 has ordinal 87 and returns the row added with
			// the name "BossAttack_exit_0" and number "0".
			result = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException exception) {
			UnityEngine.Debug.LogError(in_RowID + " not found: " + exception.Message);
		}
		return result;
	}

	/// <summary>
	/// Same lookup as GetGenRow(rowIds) but typed as BlockAnimationDataRow, so callers can use
	/// members of the row type without casting.
	/// </summary>
	public BlockAnimationDataRow GetRow(rowIds in_RowID) {
		BlockAnimationDataRow result = null;
		try {
			// The returned object is the stored element of Rows itself, so it is the same object
			// that every other caller of Instance receives for that id.
			result = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException exception) {
			UnityEngine.Debug.LogError(in_RowID + " not found: " + exception.Message);
		}
		return result;
	}

	/// <summary>
	/// Same parsing path as GetGenRow(string) but returns the concrete row type. Like that method,
	/// it logs and returns null when the text names no row.
	/// </summary>
	public BlockAnimationDataRow GetRow(string in_RowString) {
		BlockAnimationDataRow result = null;
		try {
			// Enum.Parse also combines comma-separated names with a bitwise OR. For example,
			// "Block1_idle_face_off_1, Block1_block_drag_1" gives 1 | 2 = 3, which returns
			// Block1_face_on_1 rather than an error.
			result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			// result stays null here, and the log line names the rejected text and the rowIds
			// enumeration.
			UnityEngine.Debug.LogError(in_RowString + " is not a member of the " + "rowIds" + " enumeration.");
		}
		return result;
	}

	/// <summary>
	/// Holds the single instance in its own type, so creating the table is tied to the first access
	/// of this class and not to the first use of BlockAnimationData itself.
	/// </summary>
	private sealed class NestedBlockAnimationData {
		/// <summary>
		/// The explicit static constructor stops the compiler from marking the type
		/// beforefieldinit. Its static field is therefore initialized only when the class is first
		/// touched, and the only place that touches it is the Instance getter.
		/// </summary>
		static NestedBlockAnimationData() { }
		/// <summary>
		/// The CLR runs a type's static initializer once, so this constructs exactly one
		/// BlockAnimationData and fills Rows once. Being readonly, the field cannot be pointed at
		/// another object afterwards, though the object's public fields stay writable.
		/// </summary>
		internal static readonly BlockAnimationData instance = new BlockAnimationData();
	}
} // class BlockAnimationData
} // namespace Google2u
