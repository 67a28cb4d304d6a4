/*
 * Holds a fixed table of 521 stage rows built in code and hands them out through one shared
 * instance that is created on first use. The private constructor appends one ClientStageDataRow
 * per stage to Rows in exactly the order of the rowIds enum, so an enum value cast to int is that
 * row's list index. rowNames repeats the same order as strings. Callers reach the table through
 * Instance and look rows up either by rowIds value or by name string, which Enum.Parse first turns
 * into the enum value. Failed lookups are logged to the Unity console and return null instead of
 * throwing.
 */
using System;
using System.Collections.Generic;

namespace Google2u {
	/// <summary>
	/// Implements IGoogle2uDB. The class is sealed and its constructor is private, so the only
	/// instance is the one the nested holder class creates. Rows and rowNames are public, mutable
	/// fields on that single object. Any change a caller makes to them, such as adding, removing or
	/// reordering rows, is seen by every other caller. Such a change also breaks the enum-to-index
	/// mapping that the lookup methods depend on.
	/// </summary>
	public sealed class ClientStageData : IGoogle2uDB {
		/// <summary>
		/// Enum of row identifiers
		/// </summary>

		public enum rowIds {stage1,stage2,stage3,stage4,stage5,stage6,stage7,stage8,stage9,stage10,stage11,stage12,stage13,stage14,stage15,stage16,stage17,stage18,stage19,stage20,stage21,stage22,stage23,stage24,stage25,stage26,stage27,stage28,stage29,stage30,stage31,stage32,stage33,stage34,stage35,stage36,stage37,stage38,stage39,stage40,stage41,stage42,stage43,stage44,stage45,stage46,stage47,stage48,stage49,stage50,stage51,stage52,stage53,stage54,stage55,stage56,stage57,stage58,stage59,stage60,bonusstage1,stage61,stage62,stage63,stage64,stage65,stage66,stage67,stage68,stage69,stage70,stage71,stage72,stage73,stage74,stage75,stage76,stage77,stage78,stage79,stage80,stage81,stage82,stage83,stage84,stage85,stage86,stage87,stage88,stage89,stage90,stage91,stage92,stage93,stage94,stage95,stage96,stage97,stage98,stage99,stage100,stage101,stage102,stage103,stage104,stage105,stage106,stage107,stage108,stage109,stage110,stage111,stage112,stage113,stage114,stage115,stage116,stage117,stage118,stage119,stage120,stage121,stage122,stage123,stage124,stage125,stage126,stage127,stage128,stage129,stage130,stage131,stage132,stage133,stage134,stage135,stage136,stage137,stage138,stage139,stage140,stage141,stage142,stage143,stage144,stage145,stage146,stage147,stage148,stage149,stage150,stage151,stage152,stage153,stage154,stage155,stage156,stage157,stage158,stage159,stage160,stage161,stage162,stage163,stage164,stage165,stage166,stage167,stage168,stage169,stage170,stage171,stage172,stage173,stage174,stage175,stage176,stage177,stage178,stage179,stage180,stage181,stage182,stage183,stage184,stage185,stage186,stage187,stage188,stage189,stage190,stage191,stage192,stage193,stage194,stage195,stage196,stage197,stage198,stage199,stage200,stage201,stage202,stage203,stage204,stage205,stage206,stage207,stage208,stage209,stage210,stage211,stage212,stage213,stage214,stage215,stage216,stage217,stage218,stage219,stage220,stage221,stage222,stage223,stage224,stage225,stage226,stage227,stage228,stage229,stage230,stage231,stage232,stage233,stage234,stage235,stage236,stage237,stage238,stage239,stage240,eventstage1,eventstage2,eventstage3,eventstage4,eventstage5,eventstage6,eventstage7,eventstage8,eventstage9,eventstage10,eventstage11,eventstage12,eventstage13,eventstage14,eventstage15,eventstage16,eventstage17,eventstage18,eventstage19,eventstage20,stage241,stage242,stage243,stage244,stage245,stage246,stage247,stage248,stage249,stage250,stage251,stage252,stage253,stage254,stage255,stage256,stage257,stage258,stage259,stage260,stage261,stage262,stage263,stage264,stage265,stage266,stage267,stage268,stage269,stage270,stage271,stage272,stage273,stage274,stage275,stage276,stage277,stage278,stage279,stage280,stage281,stage282,stage283,stage284,stage285,stage286,stage287,stage288,stage289,stage290,stage291,stage292,stage293,stage294,stage295,stage296,stage297,stage298,stage299,stage300,stage301,stage302,stage303,stage304,stage305,stage306,stage307,stage308,stage309,stage310,stage311,stage312,stage313,stage314,stage315,stage316,stage317,stage318,stage319,stage320,stage321,stage322,stage323,stage324,stage325,stage326,stage327,stage328,stage329,stage330,stage331,stage332,stage333,stage334,stage335,stage336,stage337,stage338,stage339,stage340,stage341,stage342,stage343,stage344,stage345,stage346,stage347,stage348,stage349,stage350,stage351,stage352,stage353,stage354,stage355,stage356,stage357,stage358,stage359,stage360,stage361,stage362,stage363,stage364,stage365,stage366,stage367,stage368,stage369,stage370,stage371,stage372,stage373,stage374,stage375,stage376,stage377,stage378,stage379,stage380,stage381,stage382,stage383,stage384,stage385,stage386,stage387,stage388,stage389,stage390,stage391,stage392,stage393,stage394,stage395,stage396,stage397,stage398,stage399,stage400,stage401,stage402,stage403,stage404,stage405,stage406,stage407,stage408,stage409,stage410,stage411,stage412,stage413,stage414,stage415,stage416,stage417,stage418,stage419,stage420,stage421,stage422,stage423,stage424,stage425,stage426,stage427,stage428,stage429,stage430,stage431,stage432,stage433,stage434,stage435,stage436,stage437,stage438,stage439,stage440,stage441,stage442,stage443,stage444,stage445,stage446,stage447,stage448,stage449,stage450,stage451,stage452,stage453,stage454,stage455,stage456,stage457,stage458,stage459,stage460,stage461,stage462,stage463,stage464,stage465,stage466,stage467,stage468,stage469,stage470,stage471,stage472,stage473,stage474,stage475,stage476,stage477,stage478,stage479,stage480,stage481,stage482,stage483,stage484,stage485,stage486,stage487,stage488,stage489,stage490,stage491,stage492,stage493,stage494,stage495,stage496,stage497,stage498,stage499,stage500}

		/// <summary>
		/// Lists the row names as strings in the same order as rowIds, so rowNames[(int)id] equals
		/// id.ToString() for each of the 521 entries. For example, rowNames[60] is "bonusstage1"
		/// and rowNames[241] is "eventstage1". To add, remove or move a row, change the enum, this
		/// array and the constructor's Rows.Add sequence together at the same position. Otherwise
		/// names, enum values and row indexes fall out of step.
		/// </summary>
		public string[] rowNames = {"stage1","stage2","stage3","stage4","stage5","stage6","stage7","stage8","stage9","stage10","stage11","stage12","stage13","stage14","stage15","stage16","stage17","stage18","stage19","stage20","stage21","stage22","stage23","stage24","stage25","stage26","stage27","stage28","stage29","stage30","stage31","stage32","stage33","stage34","stage35","stage36","stage37","stage38","stage39","stage40","stage41","stage42","stage43","stage44","stage45","stage46","stage47","stage48","stage49","stage50","stage51","stage52","stage53","stage54","stage55","stage56","stage57","stage58","stage59","stage60","bonusstage1","stage61","stage62","stage63","stage64","stage65","stage66","stage67","stage68","stage69","stage70","stage71","stage72","stage73","stage74","stage75","stage76","stage77","stage78","stage79","stage80","stage81","stage82","stage83","stage84","stage85","stage86","stage87","stage88","stage89","stage90","stage91","stage92","stage93","stage94","stage95","stage96","stage97","stage98","stage99","stage100","stage101","stage102","stage103","stage104","stage105","stage106","stage107","stage108","stage109","stage110","stage111","stage112","stage113","stage114","stage115","stage116","stage117","stage118","stage119","stage120","stage121","stage122","stage123","stage124","stage125","stage126","stage127","stage128","stage129","stage130","stage131","stage132","stage133","stage134","stage135","stage136","stage137","stage138","stage139","stage140","stage141","stage142","stage143","stage144","stage145","stage146","stage147","stage148","stage149","stage150","stage151","stage152","stage153","stage154","stage155","stage156","stage157","stage158","stage159","stage160","stage161","stage162","stage163","stage164","stage165","stage166","stage167","stage168","stage169","stage170","stage171","stage172","stage173","stage174","stage175","stage176","stage177","stage178","stage179","stage180","stage181","stage182","stage183","stage184","stage185","stage186","stage187","stage188","stage189","stage190","stage191","stage192","stage193","stage194","stage195","stage196","stage197","stage198","stage199","stage200","stage201","stage202","stage203","stage204","stage205","stage206","stage207","stage208","stage209","stage210","stage211","stage212","stage213","stage214","stage215","stage216","stage217","stage218","stage219","stage220","stage221","stage222","stage223","stage224","stage225","stage226","stage227","stage228","stage229","stage230","stage231","stage232","stage233","stage234","stage235","stage236","stage237","stage238","stage239","stage240","eventstage1","eventstage2","eventstage3","eventstage4","eventstage5","eventstage6","eventstage7","eventstage8","eventstage9","eventstage10","eventstage11","eventstage12","eventstage13","eventstage14","eventstage15","eventstage16","eventstage17","eventstage18","eventstage19","eventstage20","stage241","stage242","stage243","stage244","stage245","stage246","stage247","stage248","stage249","stage250","stage251","stage252","stage253","stage254","stage255","stage256","stage257","stage258","stage259","stage260","stage261","stage262","stage263","stage264","stage265","stage266","stage267","stage268","stage269","stage270","stage271","stage272","stage273","stage274","stage275","stage276","stage277","stage278","stage279","stage280","stage281","stage282","stage283","stage284","stage285","stage286","stage287","stage288","stage289","stage290","stage291","stage292","stage293","stage294","stage295","stage296","stage297","stage298","stage299","stage300","stage301","stage302","stage303","stage304","stage305","stage306","stage307","stage308","stage309","stage310","stage311","stage312","stage313","stage314","stage315","stage316","stage317","stage318","stage319","stage320","stage321","stage322","stage323","stage324","stage325","stage326","stage327","stage328","stage329","stage330","stage331","stage332","stage333","stage334","stage335","stage336","stage337","stage338","stage339","stage340","stage341","stage342","stage343","stage344","stage345","stage346","stage347","stage348","stage349","stage350","stage351","stage352","stage353","stage354","stage355","stage356","stage357","stage358","stage359","stage360","stage361","stage362","stage363","stage364","stage365","stage366","stage367","stage368","stage369","stage370","stage371","stage372","stage373","stage374","stage375","stage376","stage377","stage378","stage379","stage380","stage381","stage382","stage383","stage384","stage385","stage386","stage387","stage388","stage389","stage390","stage391","stage392","stage393","stage394","stage395","stage396","stage397","stage398","stage399","stage400","stage401","stage402","stage403","stage404","stage405","stage406","stage407","stage408","stage409","stage410","stage411","stage412","stage413","stage414","stage415","stage416","stage417","stage418","stage419","stage420","stage421","stage422","stage423","stage424","stage425","stage426","stage427","stage428","stage429","stage430","stage431","stage432","stage433","stage434","stage435","stage436","stage437","stage438","stage439","stage440","stage441","stage442","stage443","stage444","stage445","stage446","stage447","stage448","stage449","stage450","stage451","stage452","stage453","stage454","stage455","stage456","stage457","stage458","stage459","stage460","stage461","stage462","stage463","stage464","stage465","stage466","stage467","stage468","stage469","stage470","stage471","stage472","stage473","stage474","stage475","stage476","stage477","stage478","stage479","stage480","stage481","stage482","stage483","stage484","stage485","stage486","stage487","stage488","stage489","stage490","stage491","stage492","stage493","stage494","stage495","stage496","stage497","stage498","stage499","stage500"};
		/// <summary>
		/// Instance is the current instance of the database.
		/// </summary>

		public static ClientStageData Instance {
				// Reading Instance is the first use of the nested holder type, so the runtime runs
				// that type's initializer on the first get and not before. That initializer builds
				// the whole 521-row table. Later gets return the same object without rebuilding
				// anything.
				get {
					// Returns the holder's readonly static field. There is no setter and no reset,
					// so the rows built on first access stay for the life of the application
					// domain. Anything a caller adds to or removes from Rows through this
					// reference persists for all later callers.
					return NestedClientStageData.instance;
				}
		}
		/// <summary>
		/// Rows is the list of rows in the Google2u Db.
		/// </summary>

		public List<ClientStageDataRow> Rows = new List<ClientStageDataRow>();
		/// <summary>
		/// ClientStageData private ctor that initializes the rows.
		/// </summary>

		private ClientStageData() {
			// Each call passes nine strings by position. The first is the row name, and it matches
			// the rowIds member at the same index, which is what lets the lookup methods use the
			// enum value as a list index; stage1 lands at index 0. This is one of only five rows
			// whose eighth and ninth arguments are non-empty. In each of those five rows the two
			// values are identical, here ACHIEVEMENT_ID_1 in both. This row keeps SOE_MOVE_STAGE
			// as its fifth argument.
			Rows.Add(new ClientStageDataRow ("stage1","Background_Field 1","100","","SOE_MOVE_STAGE","stage1","","ACHIEVEMENT_ID_1","ACHIEVEMENT_ID_1"));
			// Most rows follow this shape: a background string, "100" as the third argument (the
			// same in every row of the table), an empty fourth argument, SOE_MOVE_STAGE as the
			// fifth, the row name repeated as the sixth, and empty strings for the last three. The
			// constructor keeps every value as a string and does no conversion or checking of its
			// own.
			Rows.Add(new ClientStageDataRow ("stage2","Background_Field 1","100","","SOE_MOVE_STAGE","stage2","","",""));
			Rows.Add(new ClientStageDataRow ("stage3","Background_Field 1","100","","SOE_MOVE_STAGE","stage3","","",""));
			Rows.Add(new ClientStageDataRow ("stage4","Background_Field 1","100","","SOE_MOVE_STAGE","stage4","","",""));
			// stage5 ends the run of rows that share "Background_Field 1" and is the first row
			// whose fifth argument is SOE_MOVE_THEME. In the numbered stage sequence, that value
			// marks the last stage before the background string changes, for example stage15,
			// stage30, stage170 and stage500. The bonus and event rows never carry it.
			Rows.Add(new ClientStageDataRow ("stage5","Background_Field 1","100","","SOE_MOVE_THEME","stage5","","ACHIEVEMENT_ID_2","ACHIEVEMENT_ID_2"));
			// One of only two rows whose fifth argument is SOE_HAVE_SPECIAL_EFFECT instead of
			// SOE_MOVE_STAGE or SOE_MOVE_THEME, and one of only two with a non-empty seventh
			// argument ("1.75" here). Its sixth argument is not just the row name. It is a single
			// string of tokens separated by comma and space: it starts with stage6 and continues
			// with other tokens, including stage7, stage8 and stage9. The constructor passes it
			// unsplit. This is also the first row with "Background_Field 2".
			Rows.Add(new ClientStageDataRow ("stage6","Background_Field 2","100","","SOE_HAVE_SPECIAL_EFFECT","stage6, Bear_Field_Anim, Bear_NPC_idle, Bear_Field_stageopen, stage7, stage8, stage9","1.75","",""));
			Rows.Add(new ClientStageDataRow ("stage7","Background_Field 2","100","","SOE_MOVE_STAGE","stage7","","",""));
			// stage8 and stage13 are the only two rows with a non-empty fourth argument, and both
			// use "boss1". Every other row passes an empty string there, so code that reads this
			// column sees an empty string for the other 519 rows.
			Rows.Add(new ClientStageDataRow ("stage8","Background_Field 2","100","boss1","SOE_MOVE_STAGE","stage8","","",""));
			// The second and last SOE_HAVE_SPECIAL_EFFECT row. Like stage6, its sixth argument is
			// a comma-and-space separated string that starts with its own name, here followed by
			// three more tokens. Its seventh argument is "2" rather than empty. These two rows are
			// the only ones where the sixth argument differs from the first, so comparing those
			// two columns for equality finds a mismatch only here and at stage6.
			Rows.Add(new ClientStageDataRow ("stage9","Background_Field 2","100","","SOE_HAVE_SPECIAL_EFFECT","stage9, BullShark_Field_Anim, BullShark_Field_idle, BullShark_Field_stageopen","2","",""));
			Rows.Add(new ClientStageDataRow ("stage10","Background_Field 2","100","","SOE_MOVE_STAGE","stage10","","",""));
			Rows.Add(new ClientStageDataRow ("stage11","Background_Field 2","100","","SOE_MOVE_STAGE","stage11","","",""));
			Rows.Add(new ClientStageDataRow ("stage12","Background_Field 2","100","","SOE_MOVE_STAGE","stage12","","",""));
			// The second "boss1" row. It keeps SOE_MOVE_STAGE as its fifth argument, just as
			// stage8 does, so the fourth and fifth columns vary independently in this table.
			Rows.Add(new ClientStageDataRow ("stage13","Background_Field 2","100","boss1","SOE_MOVE_STAGE","stage13","","",""));
			Rows.Add(new ClientStageDataRow ("stage14","Background_Field 2","100","","SOE_MOVE_STAGE","stage14","","",""));
			// stage15 ends the "Background_Field 2" run with SOE_MOVE_THEME and carries
			// ACHIEVEMENT_ID_3 in its eighth and ninth arguments. The five rows with achievement
			// values are stage1, stage5, stage15, stage30 and stage45, numbered 1 to 5 in that
			// order. The "Background_Field 2" run here is ten rows long, stage6 to stage15.
			Rows.Add(new ClientStageDataRow ("stage15","Background_Field 2","100","","SOE_MOVE_THEME","stage15","","ACHIEVEMENT_ID_3","ACHIEVEMENT_ID_3"));
			Rows.Add(new ClientStageDataRow ("stage16","Background_Field 3","100","","SOE_MOVE_STAGE","stage16","","",""));
			Rows.Add(new ClientStageDataRow ("stage17","Background_Field 3","100","","SOE_MOVE_STAGE","stage17","","",""));
			Rows.Add(new ClientStageDataRow ("stage18","Background_Field 3","100","","SOE_MOVE_STAGE","stage18","","",""));
			Rows.Add(new ClientStageDataRow ("stage19","Background_Field 3","100","","SOE_MOVE_STAGE","stage19","","",""));
			Rows.Add(new ClientStageDataRow ("stage20","Background_Field 3","100","","SOE_MOVE_STAGE","stage20","","",""));
			Rows.Add(new ClientStageDataRow ("stage21","Background_Field 3","100","","SOE_MOVE_STAGE","stage21","","",""));
			Rows.Add(new ClientStageDataRow ("stage22","Background_Field 3","100","","SOE_MOVE_STAGE","stage22","","",""));
			Rows.Add(new ClientStageDataRow ("stage23","Background_Field 3","100","","SOE_MOVE_STAGE","stage23","","",""));
			Rows.Add(new ClientStageDataRow ("stage24","Background_Field 3","100","","SOE_MOVE_STAGE","stage24","","",""));
			Rows.Add(new ClientStageDataRow ("stage25","Background_Field 3","100","","SOE_MOVE_STAGE","stage25","","",""));
			Rows.Add(new ClientStageDataRow ("stage26","Background_Field 3","100","","SOE_MOVE_STAGE","stage26","","",""));
			Rows.Add(new ClientStageDataRow ("stage27","Background_Field 3","100","","SOE_MOVE_STAGE","stage27","","",""));
			Rows.Add(new ClientStageDataRow ("stage28","Background_Field 3","100","","SOE_MOVE_STAGE","stage28","","",""));
			Rows.Add(new ClientStageDataRow ("stage29","Background_Field 3","100","","SOE_MOVE_STAGE","stage29","","",""));
			// ACHIEVEMENT_ID_4 sits on an SOE_MOVE_THEME row, as IDs 2, 3 and 5 do on theirs. ID 1
			// is the exception: it is on stage1, which uses SOE_MOVE_STAGE. The "Background_Field
			// 3" run that ends here is fifteen rows long, stage16 to stage30.
			Rows.Add(new ClientStageDataRow ("stage30","Background_Field 3","100","","SOE_MOVE_THEME","stage30","","ACHIEVEMENT_ID_4","ACHIEVEMENT_ID_4"));
			Rows.Add(new ClientStageDataRow ("stage31","Background_Field 4","100","","SOE_MOVE_STAGE","stage31","","",""));
			Rows.Add(new ClientStageDataRow ("stage32","Background_Field 4","100","","SOE_MOVE_STAGE","stage32","","",""));
			Rows.Add(new ClientStageDataRow ("stage33","Background_Field 4","100","","SOE_MOVE_STAGE","stage33","","",""));
			Rows.Add(new ClientStageDataRow ("stage34","Background_Field 4","100","","SOE_MOVE_STAGE","stage34","","",""));
			Rows.Add(new ClientStageDataRow ("stage35","Background_Field 4","100","","SOE_MOVE_STAGE","stage35","","",""));
			Rows.Add(new ClientStageDataRow ("stage36","Background_Field 4","100","","SOE_MOVE_STAGE","stage36","","",""));
			Rows.Add(new ClientStageDataRow ("stage37","Background_Field 4","100","","SOE_MOVE_STAGE","stage37","","",""));
			Rows.Add(new ClientStageDataRow ("stage38","Background_Field 4","100","","SOE_MOVE_STAGE","stage38","","",""));
			Rows.Add(new ClientStageDataRow ("stage39","Background_Field 4","100","","SOE_MOVE_STAGE","stage39","","",""));
			Rows.Add(new ClientStageDataRow ("stage40","Background_Field 4","100","","SOE_MOVE_STAGE","stage40","","",""));
			Rows.Add(new ClientStageDataRow ("stage41","Background_Field 4","100","","SOE_MOVE_STAGE","stage41","","",""));
			Rows.Add(new ClientStageDataRow ("stage42","Background_Field 4","100","","SOE_MOVE_STAGE","stage42","","",""));
			Rows.Add(new ClientStageDataRow ("stage43","Background_Field 4","100","","SOE_MOVE_STAGE","stage43","","",""));
			Rows.Add(new ClientStageDataRow ("stage44","Background_Field 4","100","","SOE_MOVE_STAGE","stage44","","",""));
			// The last row with achievement values. Every later row passes empty strings in the
			// eighth and ninth positions, including later SOE_MOVE_THEME rows such as stage60 and
			// stage75.
			Rows.Add(new ClientStageDataRow ("stage45","Background_Field 4","100","","SOE_MOVE_THEME","stage45","","ACHIEVEMENT_ID_5","ACHIEVEMENT_ID_5"));
			Rows.Add(new ClientStageDataRow ("stage46","Background_Field 5","100","","SOE_MOVE_STAGE","stage46","","",""));
			Rows.Add(new ClientStageDataRow ("stage47","Background_Field 5","100","","SOE_MOVE_STAGE","stage47","","",""));
			Rows.Add(new ClientStageDataRow ("stage48","Background_Field 5","100","","SOE_MOVE_STAGE","stage48","","",""));
			Rows.Add(new ClientStageDataRow ("stage49","Background_Field 5","100","","SOE_MOVE_STAGE","stage49","","",""));
			Rows.Add(new ClientStageDataRow ("stage50","Background_Field 5","100","","SOE_MOVE_STAGE","stage50","","",""));
			Rows.Add(new ClientStageDataRow ("stage51","Background_Field 5","100","","SOE_MOVE_STAGE","stage51","","",""));
			Rows.Add(new ClientStageDataRow ("stage52","Background_Field 5","100","","SOE_MOVE_STAGE","stage52","","",""));
			Rows.Add(new ClientStageDataRow ("stage53","Background_Field 5","100","","SOE_MOVE_STAGE","stage53","","",""));
			Rows.Add(new ClientStageDataRow ("stage54","Background_Field 5","100","","SOE_MOVE_STAGE","stage54","","",""));
			Rows.Add(new ClientStageDataRow ("stage55","Background_Field 5","100","","SOE_MOVE_STAGE","stage55","","",""));
			Rows.Add(new ClientStageDataRow ("stage56","Background_Field 5","100","","SOE_MOVE_STAGE","stage56","","",""));
			Rows.Add(new ClientStageDataRow ("stage57","Background_Field 5","100","","SOE_MOVE_STAGE","stage57","","",""));
			Rows.Add(new ClientStageDataRow ("stage58","Background_Field 5","100","","SOE_MOVE_STAGE","stage58","","",""));
			Rows.Add(new ClientStageDataRow ("stage59","Background_Field 5","100","","SOE_MOVE_STAGE","stage59","","",""));
			// stage60 is at index 59. It is the last row whose index is its stage number minus
			// one, because no extra row comes before it. It ends the "Background_Field 5" run with
			// SOE_MOVE_THEME, but unlike the theme rows before it, it has no achievement values.
			Rows.Add(new ClientStageDataRow ("stage60","Background_Field 5","100","","SOE_MOVE_THEME","stage60","","",""));
			// bonusstage1 sits between stage60 and stage61 in the enum, in rowNames and here, so
			// it takes index 60 and moves every later stage up by one. It reuses "Background_Field
			// 2" and SOE_MOVE_STAGE, so this one-row entry repeats an earlier background in the
			// middle of the sequence. Removing or moving it would change the index of all 460 rows
			// after it. Any int saved from a rowIds value would then point to a different row.
			Rows.Add(new ClientStageDataRow ("bonusstage1","Background_Field 2","100","","SOE_MOVE_STAGE","bonusstage1","","",""));
			// Starts the "Background_Field 6" run. For stage numbers 61 to 240, the list index
			// equals the stage number because exactly one extra row comes before them. For
			// example, stage61 is at index 61 and stage120 is at index 120.
			Rows.Add(new ClientStageDataRow ("stage61","Background_Field 6","100","","SOE_MOVE_STAGE","stage61","","",""));
			Rows.Add(new ClientStageDataRow ("stage62","Background_Field 6","100","","SOE_MOVE_STAGE","stage62","","",""));
			Rows.Add(new ClientStageDataRow ("stage63","Background_Field 6","100","","SOE_MOVE_STAGE","stage63","","",""));
			Rows.Add(new ClientStageDataRow ("stage64","Background_Field 6","100","","SOE_MOVE_STAGE","stage64","","",""));
			Rows.Add(new ClientStageDataRow ("stage65","Background_Field 6","100","","SOE_MOVE_STAGE","stage65","","",""));
			Rows.Add(new ClientStageDataRow ("stage66","Background_Field 6","100","","SOE_MOVE_STAGE","stage66","","",""));
			Rows.Add(new ClientStageDataRow ("stage67","Background_Field 6","100","","SOE_MOVE_STAGE","stage67","","",""));
			Rows.Add(new ClientStageDataRow ("stage68","Background_Field 6","100","","SOE_MOVE_STAGE","stage68","","",""));
			Rows.Add(new ClientStageDataRow ("stage69","Background_Field 6","100","","SOE_MOVE_STAGE","stage69","","",""));
			Rows.Add(new ClientStageDataRow ("stage70","Background_Field 6","100","","SOE_MOVE_STAGE","stage70","","",""));
			Rows.Add(new ClientStageDataRow ("stage71","Background_Field 6","100","","SOE_MOVE_STAGE","stage71","","",""));
			Rows.Add(new ClientStageDataRow ("stage72","Background_Field 6","100","","SOE_MOVE_STAGE","stage72","","",""));
			Rows.Add(new ClientStageDataRow ("stage73","Background_Field 6","100","","SOE_MOVE_STAGE","stage73","","",""));
			Rows.Add(new ClientStageDataRow ("stage74","Background_Field 6","100","","SOE_MOVE_STAGE","stage74","","",""));
			// From stage61 through stage150, each background runs for fifteen rows (stage61 to
			// stage75, stage76 to stage90, and so on). Each run ends on an SOE_MOVE_THEME row
			// whose index equals its stage number; here stage75 is at index 75.
			Rows.Add(new ClientStageDataRow ("stage75","Background_Field 6","100","","SOE_MOVE_THEME","stage75","","",""));
			Rows.Add(new ClientStageDataRow ("stage76","Background_Field 7","100","","SOE_MOVE_STAGE","stage76","","",""));
			Rows.Add(new ClientStageDataRow ("stage77","Background_Field 7","100","","SOE_MOVE_STAGE","stage77","","",""));
			Rows.Add(new ClientStageDataRow ("stage78","Background_Field 7","100","","SOE_MOVE_STAGE","stage78","","",""));
			Rows.Add(new ClientStageDataRow ("stage79","Background_Field 7","100","","SOE_MOVE_STAGE","stage79","","",""));
			Rows.Add(new ClientStageDataRow ("stage80","Background_Field 7","100","","SOE_MOVE_STAGE","stage80","","",""));
			Rows.Add(new ClientStageDataRow ("stage81","Background_Field 7","100","","SOE_MOVE_STAGE","stage81","","",""));
			Rows.Add(new ClientStageDataRow ("stage82","Background_Field 7","100","","SOE_MOVE_STAGE","stage82","","",""));
			Rows.Add(new ClientStageDataRow ("stage83","Background_Field 7","100","","SOE_MOVE_STAGE","stage83","","",""));
			Rows.Add(new ClientStageDataRow ("stage84","Background_Field 7","100","","SOE_MOVE_STAGE","stage84","","",""));
			Rows.Add(new ClientStageDataRow ("stage85","Background_Field 7","100","","SOE_MOVE_STAGE","stage85","","",""));
			Rows.Add(new ClientStageDataRow ("stage86","Background_Field 7","100","","SOE_MOVE_STAGE","stage86","","",""));
			Rows.Add(new ClientStageDataRow ("stage87","Background_Field 7","100","","SOE_MOVE_STAGE","stage87","","",""));
			Rows.Add(new ClientStageDataRow ("stage88","Background_Field 7","100","","SOE_MOVE_STAGE","stage88","","",""));
			Rows.Add(new ClientStageDataRow ("stage89","Background_Field 7","100","","SOE_MOVE_STAGE","stage89","","",""));
			Rows.Add(new ClientStageDataRow ("stage90","Background_Field 7","100","","SOE_MOVE_THEME","stage90","","",""));
			Rows.Add(new ClientStageDataRow ("stage91","Background_Field 8","100","","SOE_MOVE_STAGE","stage91","","",""));
			Rows.Add(new ClientStageDataRow ("stage92","Background_Field 8","100","","SOE_MOVE_STAGE","stage92","","",""));
			Rows.Add(new ClientStageDataRow ("stage93","Background_Field 8","100","","SOE_MOVE_STAGE","stage93","","",""));
			Rows.Add(new ClientStageDataRow ("stage94","Background_Field 8","100","","SOE_MOVE_STAGE","stage94","","",""));
			Rows.Add(new ClientStageDataRow ("stage95","Background_Field 8","100","","SOE_MOVE_STAGE","stage95","","",""));
			Rows.Add(new ClientStageDataRow ("stage96","Background_Field 8","100","","SOE_MOVE_STAGE","stage96","","",""));
			Rows.Add(new ClientStageDataRow ("stage97","Background_Field 8","100","","SOE_MOVE_STAGE","stage97","","",""));
			Rows.Add(new ClientStageDataRow ("stage98","Background_Field 8","100","","SOE_MOVE_STAGE","stage98","","",""));
			Rows.Add(new ClientStageDataRow ("stage99","Background_Field 8","100","","SOE_MOVE_STAGE","stage99","","",""));
			Rows.Add(new ClientStageDataRow ("stage100","Background_Field 8","100","","SOE_MOVE_STAGE","stage100","","",""));
			Rows.Add(new ClientStageDataRow ("stage101","Background_Field 8","100","","SOE_MOVE_STAGE","stage101","","",""));
			Rows.Add(new ClientStageDataRow ("stage102","Background_Field 8","100","","SOE_MOVE_STAGE","stage102","","",""));
			Rows.Add(new ClientStageDataRow ("stage103","Background_Field 8","100","","SOE_MOVE_STAGE","stage103","","",""));
			Rows.Add(new ClientStageDataRow ("stage104","Background_Field 8","100","","SOE_MOVE_STAGE","stage104","","",""));
			Rows.Add(new ClientStageDataRow ("stage105","Background_Field 8","100","","SOE_MOVE_THEME","stage105","","",""));
			Rows.Add(new ClientStageDataRow ("stage106","Background_Field 9","100","","SOE_MOVE_STAGE","stage106","","",""));
			Rows.Add(new ClientStageDataRow ("stage107","Background_Field 9","100","","SOE_MOVE_STAGE","stage107","","",""));
			Rows.Add(new ClientStageDataRow ("stage108","Background_Field 9","100","","SOE_MOVE_STAGE","stage108","","",""));
			Rows.Add(new ClientStageDataRow ("stage109","Background_Field 9","100","","SOE_MOVE_STAGE","stage109","","",""));
			Rows.Add(new ClientStageDataRow ("stage110","Background_Field 9","100","","SOE_MOVE_STAGE","stage110","","",""));
			Rows.Add(new ClientStageDataRow ("stage111","Background_Field 9","100","","SOE_MOVE_STAGE","stage111","","",""));
			Rows.Add(new ClientStageDataRow ("stage112","Background_Field 9","100","","SOE_MOVE_STAGE","stage112","","",""));
			Rows.Add(new ClientStageDataRow ("stage113","Background_Field 9","100","","SOE_MOVE_STAGE","stage113","","",""));
			Rows.Add(new ClientStageDataRow ("stage114","Background_Field 9","100","","SOE_MOVE_STAGE","stage114","","",""));
			Rows.Add(new ClientStageDataRow ("stage115","Background_Field 9","100","","SOE_MOVE_STAGE","stage115","","",""));
			Rows.Add(new ClientStageDataRow ("stage116","Background_Field 9","100","","SOE_MOVE_STAGE","stage116","","",""));
			Rows.Add(new ClientStageDataRow ("stage117","Background_Field 9","100","","SOE_MOVE_STAGE","stage117","","",""));
			Rows.Add(new ClientStageDataRow ("stage118","Background_Field 9","100","","SOE_MOVE_STAGE","stage118","","",""));
			Rows.Add(new ClientStageDataRow ("stage119","Background_Field 9","100","","SOE_MOVE_STAGE","stage119","","",""));
			Rows.Add(new ClientStageDataRow ("stage120","Background_Field 9","100","","SOE_MOVE_THEME","stage120","","",""));
			Rows.Add(new ClientStageDataRow ("stage121","Background_Field 10","100","","SOE_MOVE_STAGE","stage121","","",""));
			Rows.Add(new ClientStageDataRow ("stage122","Background_Field 10","100","","SOE_MOVE_STAGE","stage122","","",""));
			Rows.Add(new ClientStageDataRow ("stage123","Background_Field 10","100","","SOE_MOVE_STAGE","stage123","","",""));
			Rows.Add(new ClientStageDataRow ("stage124","Background_Field 10","100","","SOE_MOVE_STAGE","stage124","","",""));
			Rows.Add(new ClientStageDataRow ("stage125","Background_Field 10","100","","SOE_MOVE_STAGE","stage125","","",""));
			Rows.Add(new ClientStageDataRow ("stage126","Background_Field 10","100","","SOE_MOVE_STAGE","stage126","","",""));
			Rows.Add(new ClientStageDataRow ("stage127","Background_Field 10","100","","SOE_MOVE_STAGE","stage127","","",""));
			Rows.Add(new ClientStageDataRow ("stage128","Background_Field 10","100","","SOE_MOVE_STAGE","stage128","","",""));
			Rows.Add(new ClientStageDataRow ("stage129","Background_Field 10","100","","SOE_MOVE_STAGE","stage129","","",""));
			Rows.Add(new ClientStageDataRow ("stage130","Background_Field 10","100","","SOE_MOVE_STAGE","stage130","","",""));
			Rows.Add(new ClientStageDataRow ("stage131","Background_Field 10","100","","SOE_MOVE_STAGE","stage131","","",""));
			Rows.Add(new ClientStageDataRow ("stage132","Background_Field 10","100","","SOE_MOVE_STAGE","stage132","","",""));
			Rows.Add(new ClientStageDataRow ("stage133","Background_Field 10","100","","SOE_MOVE_STAGE","stage133","","",""));
			Rows.Add(new ClientStageDataRow ("stage134","Background_Field 10","100","","SOE_MOVE_STAGE","stage134","","",""));
			Rows.Add(new ClientStageDataRow ("stage135","Background_Field 10","100","","SOE_MOVE_THEME","stage135","","",""));
			Rows.Add(new ClientStageDataRow ("stage136","Background_Field 11","100","","SOE_MOVE_STAGE","stage136","","",""));
			Rows.Add(new ClientStageDataRow ("stage137","Background_Field 11","100","","SOE_MOVE_STAGE","stage137","","",""));
			Rows.Add(new ClientStageDataRow ("stage138","Background_Field 11","100","","SOE_MOVE_STAGE","stage138","","",""));
			Rows.Add(new ClientStageDataRow ("stage139","Background_Field 11","100","","SOE_MOVE_STAGE","stage139","","",""));
			Rows.Add(new ClientStageDataRow ("stage140","Background_Field 11","100","","SOE_MOVE_STAGE","stage140","","",""));
			Rows.Add(new ClientStageDataRow ("stage141","Background_Field 11","100","","SOE_MOVE_STAGE","stage141","","",""));
			Rows.Add(new ClientStageDataRow ("stage142","Background_Field 11","100","","SOE_MOVE_STAGE","stage142","","",""));
			Rows.Add(new ClientStageDataRow ("stage143","Background_Field 11","100","","SOE_MOVE_STAGE","stage143","","",""));
			Rows.Add(new ClientStageDataRow ("stage144","Background_Field 11","100","","SOE_MOVE_STAGE","stage144","","",""));
			Rows.Add(new ClientStageDataRow ("stage145","Background_Field 11","100","","SOE_MOVE_STAGE","stage145","","",""));
			Rows.Add(new ClientStageDataRow ("stage146","Background_Field 11","100","","SOE_MOVE_STAGE","stage146","","",""));
			Rows.Add(new ClientStageDataRow ("stage147","Background_Field 11","100","","SOE_MOVE_STAGE","stage147","","",""));
			Rows.Add(new ClientStageDataRow ("stage148","Background_Field 11","100","","SOE_MOVE_STAGE","stage148","","",""));
			Rows.Add(new ClientStageDataRow ("stage149","Background_Field 11","100","","SOE_MOVE_STAGE","stage149","","",""));
			// The last of the fifteen-row runs ends here at index 150. The next background,
			// "Background_Field 12", runs for twenty rows, stage151 to stage170.
			Rows.Add(new ClientStageDataRow ("stage150","Background_Field 11","100","","SOE_MOVE_THEME","stage150","","",""));
			Rows.Add(new ClientStageDataRow ("stage151","Background_Field 12","100","","SOE_MOVE_STAGE","stage151","","",""));
			Rows.Add(new ClientStageDataRow ("stage152","Background_Field 12","100","","SOE_MOVE_STAGE","stage152","","",""));
			Rows.Add(new ClientStageDataRow ("stage153","Background_Field 12","100","","SOE_MOVE_STAGE","stage153","","",""));
			Rows.Add(new ClientStageDataRow ("stage154","Background_Field 12","100","","SOE_MOVE_STAGE","stage154","","",""));
			Rows.Add(new ClientStageDataRow ("stage155","Background_Field 12","100","","SOE_MOVE_STAGE","stage155","","",""));
			Rows.Add(new ClientStageDataRow ("stage156","Background_Field 12","100","","SOE_MOVE_STAGE","stage156","","",""));
			Rows.Add(new ClientStageDataRow ("stage157","Background_Field 12","100","","SOE_MOVE_STAGE","stage157","","",""));
			Rows.Add(new ClientStageDataRow ("stage158","Background_Field 12","100","","SOE_MOVE_STAGE","stage158","","",""));
			Rows.Add(new ClientStageDataRow ("stage159","Background_Field 12","100","","SOE_MOVE_STAGE","stage159","","",""));
			Rows.Add(new ClientStageDataRow ("stage160","Background_Field 12","100","","SOE_MOVE_STAGE","stage160","","",""));
			Rows.Add(new ClientStageDataRow ("stage161","Background_Field 12","100","","SOE_MOVE_STAGE","stage161","","",""));
			Rows.Add(new ClientStageDataRow ("stage162","Background_Field 12","100","","SOE_MOVE_STAGE","stage162","","",""));
			Rows.Add(new ClientStageDataRow ("stage163","Background_Field 12","100","","SOE_MOVE_STAGE","stage163","","",""));
			Rows.Add(new ClientStageDataRow ("stage164","Background_Field 12","100","","SOE_MOVE_STAGE","stage164","","",""));
			Rows.Add(new ClientStageDataRow ("stage165","Background_Field 12","100","","SOE_MOVE_STAGE","stage165","","",""));
			Rows.Add(new ClientStageDataRow ("stage166","Background_Field 12","100","","SOE_MOVE_STAGE","stage166","","",""));
			Rows.Add(new ClientStageDataRow ("stage167","Background_Field 12","100","","SOE_MOVE_STAGE","stage167","","",""));
			Rows.Add(new ClientStageDataRow ("stage168","Background_Field 12","100","","SOE_MOVE_STAGE","stage168","","",""));
			Rows.Add(new ClientStageDataRow ("stage169","Background_Field 12","100","","SOE_MOVE_STAGE","stage169","","",""));
			// Ends the first twenty-row run. Twenty-row runs continue through "Background_Field
			// 17" and then through the second pass over "Background_Field 1" to "Background_Field
			// 9".
			Rows.Add(new ClientStageDataRow ("stage170","Background_Field 12","100","","SOE_MOVE_THEME","stage170","","",""));
			Rows.Add(new ClientStageDataRow ("stage171","Background_Field 13","100","","SOE_MOVE_STAGE","stage171","","",""));
			Rows.Add(new ClientStageDataRow ("stage172","Background_Field 13","100","","SOE_MOVE_STAGE","stage172","","",""));
			Rows.Add(new ClientStageDataRow ("stage173","Background_Field 13","100","","SOE_MOVE_STAGE","stage173","","",""));
			Rows.Add(new ClientStageDataRow ("stage174","Background_Field 13","100","","SOE_MOVE_STAGE","stage174","","",""));
			Rows.Add(new ClientStageDataRow ("stage175","Background_Field 13","100","","SOE_MOVE_STAGE","stage175","","",""));
			Rows.Add(new ClientStageDataRow ("stage176","Background_Field 13","100","","SOE_MOVE_STAGE","stage176","","",""));
			Rows.Add(new ClientStageDataRow ("stage177","Background_Field 13","100","","SOE_MOVE_STAGE","stage177","","",""));
			Rows.Add(new ClientStageDataRow ("stage178","Background_Field 13","100","","SOE_MOVE_STAGE","stage178","","",""));
			Rows.Add(new ClientStageDataRow ("stage179","Background_Field 13","100","","SOE_MOVE_STAGE","stage179","","",""));
			Rows.Add(new ClientStageDataRow ("stage180","Background_Field 13","100","","SOE_MOVE_STAGE","stage180","","",""));
			Rows.Add(new ClientStageDataRow ("stage181","Background_Field 13","100","","SOE_MOVE_STAGE","stage181","","",""));
			Rows.Add(new ClientStageDataRow ("stage182","Background_Field 13","100","","SOE_MOVE_STAGE","stage182","","",""));
			Rows.Add(new ClientStageDataRow ("stage183","Background_Field 13","100","","SOE_MOVE_STAGE","stage183","","",""));
			Rows.Add(new ClientStageDataRow ("stage184","Background_Field 13","100","","SOE_MOVE_STAGE","stage184","","",""));
			Rows.Add(new ClientStageDataRow ("stage185","Background_Field 13","100","","SOE_MOVE_STAGE","stage185","","",""));
			Rows.Add(new ClientStageDataRow ("stage186","Background_Field 13","100","","SOE_MOVE_STAGE","stage186","","",""));
			Rows.Add(new ClientStageDataRow ("stage187","Background_Field 13","100","","SOE_MOVE_STAGE","stage187","","",""));
			Rows.Add(new ClientStageDataRow ("stage188","Background_Field 13","100","","SOE_MOVE_STAGE","stage188","","",""));
			Rows.Add(new ClientStageDataRow ("stage189","Background_Field 13","100","","SOE_MOVE_STAGE","stage189","","",""));
			Rows.Add(new ClientStageDataRow ("stage190","Background_Field 13","100","","SOE_MOVE_THEME","stage190","","",""));
			Rows.Add(new ClientStageDataRow ("stage191","Background_Field 14","100","","SOE_MOVE_STAGE","stage191","","",""));
			Rows.Add(new ClientStageDataRow ("stage192","Background_Field 14","100","","SOE_MOVE_STAGE","stage192","","",""));
			Rows.Add(new ClientStageDataRow ("stage193","Background_Field 14","100","","SOE_MOVE_STAGE","stage193","","",""));
			Rows.Add(new ClientStageDataRow ("stage194","Background_Field 14","100","","SOE_MOVE_STAGE","stage194","","",""));
			Rows.Add(new ClientStageDataRow ("stage195","Background_Field 14","100","","SOE_MOVE_STAGE","stage195","","",""));
			Rows.Add(new ClientStageDataRow ("stage196","Background_Field 14","100","","SOE_MOVE_STAGE","stage196","","",""));
			Rows.Add(new ClientStageDataRow ("stage197","Background_Field 14","100","","SOE_MOVE_STAGE","stage197","","",""));
			Rows.Add(new ClientStageDataRow ("stage198","Background_Field 14","100","","SOE_MOVE_STAGE","stage198","","",""));
			Rows.Add(new ClientStageDataRow ("stage199","Background_Field 14","100","","SOE_MOVE_STAGE","stage199","","",""));
			Rows.Add(new ClientStageDataRow ("stage200","Background_Field 14","100","","SOE_MOVE_STAGE","stage200","","",""));
			Rows.Add(new ClientStageDataRow ("stage201","Background_Field 14","100","","SOE_MOVE_STAGE","stage201","","",""));
			Rows.Add(new ClientStageDataRow ("stage202","Background_Field 14","100","","SOE_MOVE_STAGE","stage202","","",""));
			Rows.Add(new ClientStageDataRow ("stage203","Background_Field 14","100","","SOE_MOVE_STAGE","stage203","","",""));
			Rows.Add(new ClientStageDataRow ("stage204","Background_Field 14","100","","SOE_MOVE_STAGE","stage204","","",""));
			Rows.Add(new ClientStageDataRow ("stage205","Background_Field 14","100","","SOE_MOVE_STAGE","stage205","","",""));
			Rows.Add(new ClientStageDataRow ("stage206","Background_Field 14","100","","SOE_MOVE_STAGE","stage206","","",""));
			Rows.Add(new ClientStageDataRow ("stage207","Background_Field 14","100","","SOE_MOVE_STAGE","stage207","","",""));
			Rows.Add(new ClientStageDataRow ("stage208","Background_Field 14","100","","SOE_MOVE_STAGE","stage208","","",""));
			Rows.Add(new ClientStageDataRow ("stage209","Background_Field 14","100","","SOE_MOVE_STAGE","stage209","","",""));
			Rows.Add(new ClientStageDataRow ("stage210","Background_Field 14","100","","SOE_MOVE_THEME","stage210","","",""));
			Rows.Add(new ClientStageDataRow ("stage211","Background_Field 15","100","","SOE_MOVE_STAGE","stage211","","",""));
			Rows.Add(new ClientStageDataRow ("stage212","Background_Field 15","100","","SOE_MOVE_STAGE","stage212","","",""));
			Rows.Add(new ClientStageDataRow ("stage213","Background_Field 15","100","","SOE_MOVE_STAGE","stage213","","",""));
			Rows.Add(new ClientStageDataRow ("stage214","Background_Field 15","100","","SOE_MOVE_STAGE","stage214","","",""));
			Rows.Add(new ClientStageDataRow ("stage215","Background_Field 15","100","","SOE_MOVE_STAGE","stage215","","",""));
			Rows.Add(new ClientStageDataRow ("stage216","Background_Field 15","100","","SOE_MOVE_STAGE","stage216","","",""));
			Rows.Add(new ClientStageDataRow ("stage217","Background_Field 15","100","","SOE_MOVE_STAGE","stage217","","",""));
			Rows.Add(new ClientStageDataRow ("stage218","Background_Field 15","100","","SOE_MOVE_STAGE","stage218","","",""));
			Rows.Add(new ClientStageDataRow ("stage219","Background_Field 15","100","","SOE_MOVE_STAGE","stage219","","",""));
			Rows.Add(new ClientStageDataRow ("stage220","Background_Field 15","100","","SOE_MOVE_STAGE","stage220","","",""));
			Rows.Add(new ClientStageDataRow ("stage221","Background_Field 15","100","","SOE_MOVE_STAGE","stage221","","",""));
			Rows.Add(new ClientStageDataRow ("stage222","Background_Field 15","100","","SOE_MOVE_STAGE","stage222","","",""));
			Rows.Add(new ClientStageDataRow ("stage223","Background_Field 15","100","","SOE_MOVE_STAGE","stage223","","",""));
			Rows.Add(new ClientStageDataRow ("stage224","Background_Field 15","100","","SOE_MOVE_STAGE","stage224","","",""));
			Rows.Add(new ClientStageDataRow ("stage225","Background_Field 15","100","","SOE_MOVE_STAGE","stage225","","",""));
			Rows.Add(new ClientStageDataRow ("stage226","Background_Field 15","100","","SOE_MOVE_STAGE","stage226","","",""));
			Rows.Add(new ClientStageDataRow ("stage227","Background_Field 15","100","","SOE_MOVE_STAGE","stage227","","",""));
			Rows.Add(new ClientStageDataRow ("stage228","Background_Field 15","100","","SOE_MOVE_STAGE","stage228","","",""));
			Rows.Add(new ClientStageDataRow ("stage229","Background_Field 15","100","","SOE_MOVE_STAGE","stage229","","",""));
			Rows.Add(new ClientStageDataRow ("stage230","Background_Field 15","100","","SOE_MOVE_THEME","stage230","","",""));
			// Start of "Background_Field 16". Only ten of its rows, stage231 to stage240, come
			// before the event block. The other ten, stage241 to stage250, come after it.
			Rows.Add(new ClientStageDataRow ("stage231","Background_Field 16","100","","SOE_MOVE_STAGE","stage231","","",""));
			Rows.Add(new ClientStageDataRow ("stage232","Background_Field 16","100","","SOE_MOVE_STAGE","stage232","","",""));
			Rows.Add(new ClientStageDataRow ("stage233","Background_Field 16","100","","SOE_MOVE_STAGE","stage233","","",""));
			Rows.Add(new ClientStageDataRow ("stage234","Background_Field 16","100","","SOE_MOVE_STAGE","stage234","","",""));
			Rows.Add(new ClientStageDataRow ("stage235","Background_Field 16","100","","SOE_MOVE_STAGE","stage235","","",""));
			Rows.Add(new ClientStageDataRow ("stage236","Background_Field 16","100","","SOE_MOVE_STAGE","stage236","","",""));
			Rows.Add(new ClientStageDataRow ("stage237","Background_Field 16","100","","SOE_MOVE_STAGE","stage237","","",""));
			Rows.Add(new ClientStageDataRow ("stage238","Background_Field 16","100","","SOE_MOVE_STAGE","stage238","","",""));
			Rows.Add(new ClientStageDataRow ("stage239","Background_Field 16","100","","SOE_MOVE_STAGE","stage239","","",""));
			// Ends the first half of the "Background_Field 16" stages, but it keeps
			// SOE_MOVE_STAGE. The theme row for this background is stage250, which comes after the
			// event rows. This row is at index 240, the last index that equals its stage number.
			Rows.Add(new ClientStageDataRow ("stage240","Background_Field 16","100","","SOE_MOVE_STAGE","stage240","","",""));
			// The twenty event rows sit at indexes 241 to 260, between stage240 and stage241,
			// matching their place in the enum. eventstageK is at index 240 + K, so eventstage20
			// is at index 260. Every one of them uses the string "Background_BounsField" with
			// exactly that spelling, and SOE_MOVE_STAGE. None uses SOE_MOVE_THEME.
			Rows.Add(new ClientStageDataRow ("eventstage1","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage1","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage2","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage2","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage3","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage3","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage4","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage4","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage5","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage5","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage6","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage6","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage7","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage7","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage8","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage8","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage9","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage9","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage10","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage10","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage11","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage11","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage12","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage12","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage13","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage13","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage14","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage14","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage15","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage15","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage16","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage16","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage17","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage17","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage18","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage18","","",""));
			Rows.Add(new ClientStageDataRow ("eventstage19","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage19","","",""));
			// The last event row, at index 260. Together with bonusstage1, the event rows put 21
			// extra entries ahead of every later stage. Any lookup keyed on a stage number
			// therefore has to go through the name or rowIds value, not the number alone.
			Rows.Add(new ClientStageDataRow ("eventstage20","Background_BounsField","100","","SOE_MOVE_STAGE","eventstage20","","",""));
			// From here on, the index is the stage number plus 20. For stage241: 241 minus 1 is
			// 240, plus the 21 extra rows (bonusstage1 and eventstage1 to eventstage20) gives 261.
			// Likewise, stage300 is at index 320 and stage500 at index 520, the last valid index.
			// This row resumes "Background_Field 16", so that background's rows are not contiguous
			// in the list.
			Rows.Add(new ClientStageDataRow ("stage241","Background_Field 16","100","","SOE_MOVE_STAGE","stage241","","",""));
			Rows.Add(new ClientStageDataRow ("stage242","Background_Field 16","100","","SOE_MOVE_STAGE","stage242","","",""));
			Rows.Add(new ClientStageDataRow ("stage243","Background_Field 16","100","","SOE_MOVE_STAGE","stage243","","",""));
			Rows.Add(new ClientStageDataRow ("stage244","Background_Field 16","100","","SOE_MOVE_STAGE","stage244","","",""));
			Rows.Add(new ClientStageDataRow ("stage245","Background_Field 16","100","","SOE_MOVE_STAGE","stage245","","",""));
			Rows.Add(new ClientStageDataRow ("stage246","Background_Field 16","100","","SOE_MOVE_STAGE","stage246","","",""));
			Rows.Add(new ClientStageDataRow ("stage247","Background_Field 16","100","","SOE_MOVE_STAGE","stage247","","",""));
			Rows.Add(new ClientStageDataRow ("stage248","Background_Field 16","100","","SOE_MOVE_STAGE","stage248","","",""));
			Rows.Add(new ClientStageDataRow ("stage249","Background_Field 16","100","","SOE_MOVE_STAGE","stage249","","",""));
			// Ends "Background_Field 16". Counting across the event gap, it is the twentieth
			// numbered stage with that background (stage231 to stage250). It sits at index 270.
			Rows.Add(new ClientStageDataRow ("stage250","Background_Field 16","100","","SOE_MOVE_THEME","stage250","","",""));
			Rows.Add(new ClientStageDataRow ("stage251","Background_Field 17","100","","SOE_MOVE_STAGE","stage251","","",""));
			Rows.Add(new ClientStageDataRow ("stage252","Background_Field 17","100","","SOE_MOVE_STAGE","stage252","","",""));
			Rows.Add(new ClientStageDataRow ("stage253","Background_Field 17","100","","SOE_MOVE_STAGE","stage253","","",""));
			Rows.Add(new ClientStageDataRow ("stage254","Background_Field 17","100","","SOE_MOVE_STAGE","stage254","","",""));
			Rows.Add(new ClientStageDataRow ("stage255","Background_Field 17","100","","SOE_MOVE_STAGE","stage255","","",""));
			Rows.Add(new ClientStageDataRow ("stage256","Background_Field 17","100","","SOE_MOVE_STAGE","stage256","","",""));
			Rows.Add(new ClientStageDataRow ("stage257","Background_Field 17","100","","SOE_MOVE_STAGE","stage257","","",""));
			Rows.Add(new ClientStageDataRow ("stage258","Background_Field 17","100","","SOE_MOVE_STAGE","stage258","","",""));
			Rows.Add(new ClientStageDataRow ("stage259","Background_Field 17","100","","SOE_MOVE_STAGE","stage259","","",""));
			Rows.Add(new ClientStageDataRow ("stage260","Background_Field 17","100","","SOE_MOVE_STAGE","stage260","","",""));
			Rows.Add(new ClientStageDataRow ("stage261","Background_Field 17","100","","SOE_MOVE_STAGE","stage261","","",""));
			Rows.Add(new ClientStageDataRow ("stage262","Background_Field 17","100","","SOE_MOVE_STAGE","stage262","","",""));
			Rows.Add(new ClientStageDataRow ("stage263","Background_Field 17","100","","SOE_MOVE_STAGE","stage263","","",""));
			Rows.Add(new ClientStageDataRow ("stage264","Background_Field 17","100","","SOE_MOVE_STAGE","stage264","","",""));
			Rows.Add(new ClientStageDataRow ("stage265","Background_Field 17","100","","SOE_MOVE_STAGE","stage265","","",""));
			Rows.Add(new ClientStageDataRow ("stage266","Background_Field 17","100","","SOE_MOVE_STAGE","stage266","","",""));
			Rows.Add(new ClientStageDataRow ("stage267","Background_Field 17","100","","SOE_MOVE_STAGE","stage267","","",""));
			Rows.Add(new ClientStageDataRow ("stage268","Background_Field 17","100","","SOE_MOVE_STAGE","stage268","","",""));
			Rows.Add(new ClientStageDataRow ("stage269","Background_Field 17","100","","SOE_MOVE_STAGE","stage269","","",""));
			// The last row with "Background_Field 17", the highest-numbered background string in
			// the table. The index here is 290.
			Rows.Add(new ClientStageDataRow ("stage270","Background_Field 17","100","","SOE_MOVE_THEME","stage270","","",""));
			// Background strings restart at "Background_Field 1" here and count up again. So a
			// background value alone does not identify a row: stage1 to stage5 and stage271 to
			// stage290 both carry "Background_Field 1". Only the first argument, the row name,
			// differs across all 521 rows.
			Rows.Add(new ClientStageDataRow ("stage271","Background_Field 1","100","","SOE_MOVE_STAGE","stage271","","",""));
			Rows.Add(new ClientStageDataRow ("stage272","Background_Field 1","100","","SOE_MOVE_STAGE","stage272","","",""));
			Rows.Add(new ClientStageDataRow ("stage273","Background_Field 1","100","","SOE_MOVE_STAGE","stage273","","",""));
			Rows.Add(new ClientStageDataRow ("stage274","Background_Field 1","100","","SOE_MOVE_STAGE","stage274","","",""));
			Rows.Add(new ClientStageDataRow ("stage275","Background_Field 1","100","","SOE_MOVE_STAGE","stage275","","",""));
			Rows.Add(new ClientStageDataRow ("stage276","Background_Field 1","100","","SOE_MOVE_STAGE","stage276","","",""));
			Rows.Add(new ClientStageDataRow ("stage277","Background_Field 1","100","","SOE_MOVE_STAGE","stage277","","",""));
			Rows.Add(new ClientStageDataRow ("stage278","Background_Field 1","100","","SOE_MOVE_STAGE","stage278","","",""));
			Rows.Add(new ClientStageDataRow ("stage279","Background_Field 1","100","","SOE_MOVE_STAGE","stage279","","",""));
			Rows.Add(new ClientStageDataRow ("stage280","Background_Field 1","100","","SOE_MOVE_STAGE","stage280","","",""));
			Rows.Add(new ClientStageDataRow ("stage281","Background_Field 1","100","","SOE_MOVE_STAGE","stage281","","",""));
			Rows.Add(new ClientStageDataRow ("stage282","Background_Field 1","100","","SOE_MOVE_STAGE","stage282","","",""));
			Rows.Add(new ClientStageDataRow ("stage283","Background_Field 1","100","","SOE_MOVE_STAGE","stage283","","",""));
			Rows.Add(new ClientStageDataRow ("stage284","Background_Field 1","100","","SOE_MOVE_STAGE","stage284","","",""));
			Rows.Add(new ClientStageDataRow ("stage285","Background_Field 1","100","","SOE_MOVE_STAGE","stage285","","",""));
			Rows.Add(new ClientStageDataRow ("stage286","Background_Field 1","100","","SOE_MOVE_STAGE","stage286","","",""));
			Rows.Add(new ClientStageDataRow ("stage287","Background_Field 1","100","","SOE_MOVE_STAGE","stage287","","",""));
			Rows.Add(new ClientStageDataRow ("stage288","Background_Field 1","100","","SOE_MOVE_STAGE","stage288","","",""));
			Rows.Add(new ClientStageDataRow ("stage289","Background_Field 1","100","","SOE_MOVE_STAGE","stage289","","",""));
			// In this second pass, theme rows fall every twenty stages: stage290, stage310,
			// stage330 and so on up to stage450. Each one has empty fourth, seventh, eighth and
			// ninth arguments, like the plain stage rows around it.
			Rows.Add(new ClientStageDataRow ("stage290","Background_Field 1","100","","SOE_MOVE_THEME","stage290","","",""));
			Rows.Add(new ClientStageDataRow ("stage291","Background_Field 2","100","","SOE_MOVE_STAGE","stage291","","",""));
			Rows.Add(new ClientStageDataRow ("stage292","Background_Field 2","100","","SOE_MOVE_STAGE","stage292","","",""));
			Rows.Add(new ClientStageDataRow ("stage293","Background_Field 2","100","","SOE_MOVE_STAGE","stage293","","",""));
			Rows.Add(new ClientStageDataRow ("stage294","Background_Field 2","100","","SOE_MOVE_STAGE","stage294","","",""));
			Rows.Add(new ClientStageDataRow ("stage295","Background_Field 2","100","","SOE_MOVE_STAGE","stage295","","",""));
			Rows.Add(new ClientStageDataRow ("stage296","Background_Field 2","100","","SOE_MOVE_STAGE","stage296","","",""));
			Rows.Add(new ClientStageDataRow ("stage297","Background_Field 2","100","","SOE_MOVE_STAGE","stage297","","",""));
			Rows.Add(new ClientStageDataRow ("stage298","Background_Field 2","100","","SOE_MOVE_STAGE","stage298","","",""));
			Rows.Add(new ClientStageDataRow ("stage299","Background_Field 2","100","","SOE_MOVE_STAGE","stage299","","",""));
			Rows.Add(new ClientStageDataRow ("stage300","Background_Field 2","100","","SOE_MOVE_STAGE","stage300","","",""));
			Rows.Add(new ClientStageDataRow ("stage301","Background_Field 2","100","","SOE_MOVE_STAGE","stage301","","",""));
			Rows.Add(new ClientStageDataRow ("stage302","Background_Field 2","100","","SOE_MOVE_STAGE","stage302","","",""));
			Rows.Add(new ClientStageDataRow ("stage303","Background_Field 2","100","","SOE_MOVE_STAGE","stage303","","",""));
			Rows.Add(new ClientStageDataRow ("stage304","Background_Field 2","100","","SOE_MOVE_STAGE","stage304","","",""));
			Rows.Add(new ClientStageDataRow ("stage305","Background_Field 2","100","","SOE_MOVE_STAGE","stage305","","",""));
			Rows.Add(new ClientStageDataRow ("stage306","Background_Field 2","100","","SOE_MOVE_STAGE","stage306","","",""));
			Rows.Add(new ClientStageDataRow ("stage307","Background_Field 2","100","","SOE_MOVE_STAGE","stage307","","",""));
			Rows.Add(new ClientStageDataRow ("stage308","Background_Field 2","100","","SOE_MOVE_STAGE","stage308","","",""));
			Rows.Add(new ClientStageDataRow ("stage309","Background_Field 2","100","","SOE_MOVE_STAGE","stage309","","",""));
			Rows.Add(new ClientStageDataRow ("stage310","Background_Field 2","100","","SOE_MOVE_THEME","stage310","","",""));
			Rows.Add(new ClientStageDataRow ("stage311","Background_Field 3","100","","SOE_MOVE_STAGE","stage311","","",""));
			Rows.Add(new ClientStageDataRow ("stage312","Background_Field 3","100","","SOE_MOVE_STAGE","stage312","","",""));
			Rows.Add(new ClientStageDataRow ("stage313","Background_Field 3","100","","SOE_MOVE_STAGE","stage313","","",""));
			Rows.Add(new ClientStageDataRow ("stage314","Background_Field 3","100","","SOE_MOVE_STAGE","stage314","","",""));
			Rows.Add(new ClientStageDataRow ("stage315","Background_Field 3","100","","SOE_MOVE_STAGE","stage315","","",""));
			Rows.Add(new ClientStageDataRow ("stage316","Background_Field 3","100","","SOE_MOVE_STAGE","stage316","","",""));
			Rows.Add(new ClientStageDataRow ("stage317","Background_Field 3","100","","SOE_MOVE_STAGE","stage317","","",""));
			Rows.Add(new ClientStageDataRow ("stage318","Background_Field 3","100","","SOE_MOVE_STAGE","stage318","","",""));
			Rows.Add(new ClientStageDataRow ("stage319","Background_Field 3","100","","SOE_MOVE_STAGE","stage319","","",""));
			Rows.Add(new ClientStageDataRow ("stage320","Background_Field 3","100","","SOE_MOVE_STAGE","stage320","","",""));
			Rows.Add(new ClientStageDataRow ("stage321","Background_Field 3","100","","SOE_MOVE_STAGE","stage321","","",""));
			Rows.Add(new ClientStageDataRow ("stage322","Background_Field 3","100","","SOE_MOVE_STAGE","stage322","","",""));
			Rows.Add(new ClientStageDataRow ("stage323","Background_Field 3","100","","SOE_MOVE_STAGE","stage323","","",""));
			Rows.Add(new ClientStageDataRow ("stage324","Background_Field 3","100","","SOE_MOVE_STAGE","stage324","","",""));
			Rows.Add(new ClientStageDataRow ("stage325","Background_Field 3","100","","SOE_MOVE_STAGE","stage325","","",""));
			Rows.Add(new ClientStageDataRow ("stage326","Background_Field 3","100","","SOE_MOVE_STAGE","stage326","","",""));
			Rows.Add(new ClientStageDataRow ("stage327","Background_Field 3","100","","SOE_MOVE_STAGE","stage327","","",""));
			Rows.Add(new ClientStageDataRow ("stage328","Background_Field 3","100","","SOE_MOVE_STAGE","stage328","","",""));
			Rows.Add(new ClientStageDataRow ("stage329","Background_Field 3","100","","SOE_MOVE_STAGE","stage329","","",""));
			Rows.Add(new ClientStageDataRow ("stage330","Background_Field 3","100","","SOE_MOVE_THEME","stage330","","",""));
			Rows.Add(new ClientStageDataRow ("stage331","Background_Field 4","100","","SOE_MOVE_STAGE","stage331","","",""));
			Rows.Add(new ClientStageDataRow ("stage332","Background_Field 4","100","","SOE_MOVE_STAGE","stage332","","",""));
			Rows.Add(new ClientStageDataRow ("stage333","Background_Field 4","100","","SOE_MOVE_STAGE","stage333","","",""));
			Rows.Add(new ClientStageDataRow ("stage334","Background_Field 4","100","","SOE_MOVE_STAGE","stage334","","",""));
			Rows.Add(new ClientStageDataRow ("stage335","Background_Field 4","100","","SOE_MOVE_STAGE","stage335","","",""));
			Rows.Add(new ClientStageDataRow ("stage336","Background_Field 4","100","","SOE_MOVE_STAGE","stage336","","",""));
			Rows.Add(new ClientStageDataRow ("stage337","Background_Field 4","100","","SOE_MOVE_STAGE","stage337","","",""));
			Rows.Add(new ClientStageDataRow ("stage338","Background_Field 4","100","","SOE_MOVE_STAGE","stage338","","",""));
			Rows.Add(new ClientStageDataRow ("stage339","Background_Field 4","100","","SOE_MOVE_STAGE","stage339","","",""));
			Rows.Add(new ClientStageDataRow ("stage340","Background_Field 4","100","","SOE_MOVE_STAGE","stage340","","",""));
			Rows.Add(new ClientStageDataRow ("stage341","Background_Field 4","100","","SOE_MOVE_STAGE","stage341","","",""));
			Rows.Add(new ClientStageDataRow ("stage342","Background_Field 4","100","","SOE_MOVE_STAGE","stage342","","",""));
			Rows.Add(new ClientStageDataRow ("stage343","Background_Field 4","100","","SOE_MOVE_STAGE","stage343","","",""));
			Rows.Add(new ClientStageDataRow ("stage344","Background_Field 4","100","","SOE_MOVE_STAGE","stage344","","",""));
			Rows.Add(new ClientStageDataRow ("stage345","Background_Field 4","100","","SOE_MOVE_STAGE","stage345","","",""));
			Rows.Add(new ClientStageDataRow ("stage346","Background_Field 4","100","","SOE_MOVE_STAGE","stage346","","",""));
			Rows.Add(new ClientStageDataRow ("stage347","Background_Field 4","100","","SOE_MOVE_STAGE","stage347","","",""));
			Rows.Add(new ClientStageDataRow ("stage348","Background_Field 4","100","","SOE_MOVE_STAGE","stage348","","",""));
			Rows.Add(new ClientStageDataRow ("stage349","Background_Field 4","100","","SOE_MOVE_STAGE","stage349","","",""));
			Rows.Add(new ClientStageDataRow ("stage350","Background_Field 4","100","","SOE_MOVE_THEME","stage350","","",""));
			Rows.Add(new ClientStageDataRow ("stage351","Background_Field 5","100","","SOE_MOVE_STAGE","stage351","","",""));
			Rows.Add(new ClientStageDataRow ("stage352","Background_Field 5","100","","SOE_MOVE_STAGE","stage352","","",""));
			Rows.Add(new ClientStageDataRow ("stage353","Background_Field 5","100","","SOE_MOVE_STAGE","stage353","","",""));
			Rows.Add(new ClientStageDataRow ("stage354","Background_Field 5","100","","SOE_MOVE_STAGE","stage354","","",""));
			Rows.Add(new ClientStageDataRow ("stage355","Background_Field 5","100","","SOE_MOVE_STAGE","stage355","","",""));
			Rows.Add(new ClientStageDataRow ("stage356","Background_Field 5","100","","SOE_MOVE_STAGE","stage356","","",""));
			Rows.Add(new ClientStageDataRow ("stage357","Background_Field 5","100","","SOE_MOVE_STAGE","stage357","","",""));
			Rows.Add(new ClientStageDataRow ("stage358","Background_Field 5","100","","SOE_MOVE_STAGE","stage358","","",""));
			Rows.Add(new ClientStageDataRow ("stage359","Background_Field 5","100","","SOE_MOVE_STAGE","stage359","","",""));
			Rows.Add(new ClientStageDataRow ("stage360","Background_Field 5","100","","SOE_MOVE_STAGE","stage360","","",""));
			Rows.Add(new ClientStageDataRow ("stage361","Background_Field 5","100","","SOE_MOVE_STAGE","stage361","","",""));
			Rows.Add(new ClientStageDataRow ("stage362","Background_Field 5","100","","SOE_MOVE_STAGE","stage362","","",""));
			Rows.Add(new ClientStageDataRow ("stage363","Background_Field 5","100","","SOE_MOVE_STAGE","stage363","","",""));
			Rows.Add(new ClientStageDataRow ("stage364","Background_Field 5","100","","SOE_MOVE_STAGE","stage364","","",""));
			Rows.Add(new ClientStageDataRow ("stage365","Background_Field 5","100","","SOE_MOVE_STAGE","stage365","","",""));
			Rows.Add(new ClientStageDataRow ("stage366","Background_Field 5","100","","SOE_MOVE_STAGE","stage366","","",""));
			Rows.Add(new ClientStageDataRow ("stage367","Background_Field 5","100","","SOE_MOVE_STAGE","stage367","","",""));
			Rows.Add(new ClientStageDataRow ("stage368","Background_Field 5","100","","SOE_MOVE_STAGE","stage368","","",""));
			Rows.Add(new ClientStageDataRow ("stage369","Background_Field 5","100","","SOE_MOVE_STAGE","stage369","","",""));
			Rows.Add(new ClientStageDataRow ("stage370","Background_Field 5","100","","SOE_MOVE_THEME","stage370","","",""));
			Rows.Add(new ClientStageDataRow ("stage371","Background_Field 6","100","","SOE_MOVE_STAGE","stage371","","",""));
			Rows.Add(new ClientStageDataRow ("stage372","Background_Field 6","100","","SOE_MOVE_STAGE","stage372","","",""));
			Rows.Add(new ClientStageDataRow ("stage373","Background_Field 6","100","","SOE_MOVE_STAGE","stage373","","",""));
			Rows.Add(new ClientStageDataRow ("stage374","Background_Field 6","100","","SOE_MOVE_STAGE","stage374","","",""));
			Rows.Add(new ClientStageDataRow ("stage375","Background_Field 6","100","","SOE_MOVE_STAGE","stage375","","",""));
			Rows.Add(new ClientStageDataRow ("stage376","Background_Field 6","100","","SOE_MOVE_STAGE","stage376","","",""));
			Rows.Add(new ClientStageDataRow ("stage377","Background_Field 6","100","","SOE_MOVE_STAGE","stage377","","",""));
			Rows.Add(new ClientStageDataRow ("stage378","Background_Field 6","100","","SOE_MOVE_STAGE","stage378","","",""));
			Rows.Add(new ClientStageDataRow ("stage379","Background_Field 6","100","","SOE_MOVE_STAGE","stage379","","",""));
			Rows.Add(new ClientStageDataRow ("stage380","Background_Field 6","100","","SOE_MOVE_STAGE","stage380","","",""));
			Rows.Add(new ClientStageDataRow ("stage381","Background_Field 6","100","","SOE_MOVE_STAGE","stage381","","",""));
			Rows.Add(new ClientStageDataRow ("stage382","Background_Field 6","100","","SOE_MOVE_STAGE","stage382","","",""));
			Rows.Add(new ClientStageDataRow ("stage383","Background_Field 6","100","","SOE_MOVE_STAGE","stage383","","",""));
			Rows.Add(new ClientStageDataRow ("stage384","Background_Field 6","100","","SOE_MOVE_STAGE","stage384","","",""));
			Rows.Add(new ClientStageDataRow ("stage385","Background_Field 6","100","","SOE_MOVE_STAGE","stage385","","",""));
			Rows.Add(new ClientStageDataRow ("stage386","Background_Field 6","100","","SOE_MOVE_STAGE","stage386","","",""));
			Rows.Add(new ClientStageDataRow ("stage387","Background_Field 6","100","","SOE_MOVE_STAGE","stage387","","",""));
			Rows.Add(new ClientStageDataRow ("stage388","Background_Field 6","100","","SOE_MOVE_STAGE","stage388","","",""));
			Rows.Add(new ClientStageDataRow ("stage389","Background_Field 6","100","","SOE_MOVE_STAGE","stage389","","",""));
			Rows.Add(new ClientStageDataRow ("stage390","Background_Field 6","100","","SOE_MOVE_THEME","stage390","","",""));
			Rows.Add(new ClientStageDataRow ("stage391","Background_Field 7","100","","SOE_MOVE_STAGE","stage391","","",""));
			Rows.Add(new ClientStageDataRow ("stage392","Background_Field 7","100","","SOE_MOVE_STAGE","stage392","","",""));
			Rows.Add(new ClientStageDataRow ("stage393","Background_Field 7","100","","SOE_MOVE_STAGE","stage393","","",""));
			Rows.Add(new ClientStageDataRow ("stage394","Background_Field 7","100","","SOE_MOVE_STAGE","stage394","","",""));
			Rows.Add(new ClientStageDataRow ("stage395","Background_Field 7","100","","SOE_MOVE_STAGE","stage395","","",""));
			Rows.Add(new ClientStageDataRow ("stage396","Background_Field 7","100","","SOE_MOVE_STAGE","stage396","","",""));
			Rows.Add(new ClientStageDataRow ("stage397","Background_Field 7","100","","SOE_MOVE_STAGE","stage397","","",""));
			Rows.Add(new ClientStageDataRow ("stage398","Background_Field 7","100","","SOE_MOVE_STAGE","stage398","","",""));
			Rows.Add(new ClientStageDataRow ("stage399","Background_Field 7","100","","SOE_MOVE_STAGE","stage399","","",""));
			Rows.Add(new ClientStageDataRow ("stage400","Background_Field 7","100","","SOE_MOVE_STAGE","stage400","","",""));
			Rows.Add(new ClientStageDataRow ("stage401","Background_Field 7","100","","SOE_MOVE_STAGE","stage401","","",""));
			Rows.Add(new ClientStageDataRow ("stage402","Background_Field 7","100","","SOE_MOVE_STAGE","stage402","","",""));
			Rows.Add(new ClientStageDataRow ("stage403","Background_Field 7","100","","SOE_MOVE_STAGE","stage403","","",""));
			Rows.Add(new ClientStageDataRow ("stage404","Background_Field 7","100","","SOE_MOVE_STAGE","stage404","","",""));
			Rows.Add(new ClientStageDataRow ("stage405","Background_Field 7","100","","SOE_MOVE_STAGE","stage405","","",""));
			Rows.Add(new ClientStageDataRow ("stage406","Background_Field 7","100","","SOE_MOVE_STAGE","stage406","","",""));
			Rows.Add(new ClientStageDataRow ("stage407","Background_Field 7","100","","SOE_MOVE_STAGE","stage407","","",""));
			Rows.Add(new ClientStageDataRow ("stage408","Background_Field 7","100","","SOE_MOVE_STAGE","stage408","","",""));
			Rows.Add(new ClientStageDataRow ("stage409","Background_Field 7","100","","SOE_MOVE_STAGE","stage409","","",""));
			Rows.Add(new ClientStageDataRow ("stage410","Background_Field 7","100","","SOE_MOVE_THEME","stage410","","",""));
			Rows.Add(new ClientStageDataRow ("stage411","Background_Field 8","100","","SOE_MOVE_STAGE","stage411","","",""));
			Rows.Add(new ClientStageDataRow ("stage412","Background_Field 8","100","","SOE_MOVE_STAGE","stage412","","",""));
			Rows.Add(new ClientStageDataRow ("stage413","Background_Field 8","100","","SOE_MOVE_STAGE","stage413","","",""));
			Rows.Add(new ClientStageDataRow ("stage414","Background_Field 8","100","","SOE_MOVE_STAGE","stage414","","",""));
			Rows.Add(new ClientStageDataRow ("stage415","Background_Field 8","100","","SOE_MOVE_STAGE","stage415","","",""));
			Rows.Add(new ClientStageDataRow ("stage416","Background_Field 8","100","","SOE_MOVE_STAGE","stage416","","",""));
			Rows.Add(new ClientStageDataRow ("stage417","Background_Field 8","100","","SOE_MOVE_STAGE","stage417","","",""));
			Rows.Add(new ClientStageDataRow ("stage418","Background_Field 8","100","","SOE_MOVE_STAGE","stage418","","",""));
			Rows.Add(new ClientStageDataRow ("stage419","Background_Field 8","100","","SOE_MOVE_STAGE","stage419","","",""));
			Rows.Add(new ClientStageDataRow ("stage420","Background_Field 8","100","","SOE_MOVE_STAGE","stage420","","",""));
			Rows.Add(new ClientStageDataRow ("stage421","Background_Field 8","100","","SOE_MOVE_STAGE","stage421","","",""));
			Rows.Add(new ClientStageDataRow ("stage422","Background_Field 8","100","","SOE_MOVE_STAGE","stage422","","",""));
			Rows.Add(new ClientStageDataRow ("stage423","Background_Field 8","100","","SOE_MOVE_STAGE","stage423","","",""));
			Rows.Add(new ClientStageDataRow ("stage424","Background_Field 8","100","","SOE_MOVE_STAGE","stage424","","",""));
			Rows.Add(new ClientStageDataRow ("stage425","Background_Field 8","100","","SOE_MOVE_STAGE","stage425","","",""));
			Rows.Add(new ClientStageDataRow ("stage426","Background_Field 8","100","","SOE_MOVE_STAGE","stage426","","",""));
			Rows.Add(new ClientStageDataRow ("stage427","Background_Field 8","100","","SOE_MOVE_STAGE","stage427","","",""));
			Rows.Add(new ClientStageDataRow ("stage428","Background_Field 8","100","","SOE_MOVE_STAGE","stage428","","",""));
			Rows.Add(new ClientStageDataRow ("stage429","Background_Field 8","100","","SOE_MOVE_STAGE","stage429","","",""));
			Rows.Add(new ClientStageDataRow ("stage430","Background_Field 8","100","","SOE_MOVE_THEME","stage430","","",""));
			Rows.Add(new ClientStageDataRow ("stage431","Background_Field 9","100","","SOE_MOVE_STAGE","stage431","","",""));
			Rows.Add(new ClientStageDataRow ("stage432","Background_Field 9","100","","SOE_MOVE_STAGE","stage432","","",""));
			Rows.Add(new ClientStageDataRow ("stage433","Background_Field 9","100","","SOE_MOVE_STAGE","stage433","","",""));
			Rows.Add(new ClientStageDataRow ("stage434","Background_Field 9","100","","SOE_MOVE_STAGE","stage434","","",""));
			Rows.Add(new ClientStageDataRow ("stage435","Background_Field 9","100","","SOE_MOVE_STAGE","stage435","","",""));
			Rows.Add(new ClientStageDataRow ("stage436","Background_Field 9","100","","SOE_MOVE_STAGE","stage436","","",""));
			Rows.Add(new ClientStageDataRow ("stage437","Background_Field 9","100","","SOE_MOVE_STAGE","stage437","","",""));
			Rows.Add(new ClientStageDataRow ("stage438","Background_Field 9","100","","SOE_MOVE_STAGE","stage438","","",""));
			Rows.Add(new ClientStageDataRow ("stage439","Background_Field 9","100","","SOE_MOVE_STAGE","stage439","","",""));
			Rows.Add(new ClientStageDataRow ("stage440","Background_Field 9","100","","SOE_MOVE_STAGE","stage440","","",""));
			Rows.Add(new ClientStageDataRow ("stage441","Background_Field 9","100","","SOE_MOVE_STAGE","stage441","","",""));
			Rows.Add(new ClientStageDataRow ("stage442","Background_Field 9","100","","SOE_MOVE_STAGE","stage442","","",""));
			Rows.Add(new ClientStageDataRow ("stage443","Background_Field 9","100","","SOE_MOVE_STAGE","stage443","","",""));
			Rows.Add(new ClientStageDataRow ("stage444","Background_Field 9","100","","SOE_MOVE_STAGE","stage444","","",""));
			Rows.Add(new ClientStageDataRow ("stage445","Background_Field 9","100","","SOE_MOVE_STAGE","stage445","","",""));
			Rows.Add(new ClientStageDataRow ("stage446","Background_Field 9","100","","SOE_MOVE_STAGE","stage446","","",""));
			Rows.Add(new ClientStageDataRow ("stage447","Background_Field 9","100","","SOE_MOVE_STAGE","stage447","","",""));
			Rows.Add(new ClientStageDataRow ("stage448","Background_Field 9","100","","SOE_MOVE_STAGE","stage448","","",""));
			Rows.Add(new ClientStageDataRow ("stage449","Background_Field 9","100","","SOE_MOVE_STAGE","stage449","","",""));
			// The last two backgrounds, "Background_Field 10" and "Background_Field 11", run for
			// twenty-five rows each (stage451 to stage475 and stage476 to stage500) instead of
			// twenty.
			Rows.Add(new ClientStageDataRow ("stage450","Background_Field 9","100","","SOE_MOVE_THEME","stage450","","",""));
			Rows.Add(new ClientStageDataRow ("stage451","Background_Field 10","100","","SOE_MOVE_STAGE","stage451","","",""));
			Rows.Add(new ClientStageDataRow ("stage452","Background_Field 10","100","","SOE_MOVE_STAGE","stage452","","",""));
			Rows.Add(new ClientStageDataRow ("stage453","Background_Field 10","100","","SOE_MOVE_STAGE","stage453","","",""));
			Rows.Add(new ClientStageDataRow ("stage454","Background_Field 10","100","","SOE_MOVE_STAGE","stage454","","",""));
			Rows.Add(new ClientStageDataRow ("stage455","Background_Field 10","100","","SOE_MOVE_STAGE","stage455","","",""));
			Rows.Add(new ClientStageDataRow ("stage456","Background_Field 10","100","","SOE_MOVE_STAGE","stage456","","",""));
			Rows.Add(new ClientStageDataRow ("stage457","Background_Field 10","100","","SOE_MOVE_STAGE","stage457","","",""));
			Rows.Add(new ClientStageDataRow ("stage458","Background_Field 10","100","","SOE_MOVE_STAGE","stage458","","",""));
			Rows.Add(new ClientStageDataRow ("stage459","Background_Field 10","100","","SOE_MOVE_STAGE","stage459","","",""));
			Rows.Add(new ClientStageDataRow ("stage460","Background_Field 10","100","","SOE_MOVE_STAGE","stage460","","",""));
			Rows.Add(new ClientStageDataRow ("stage461","Background_Field 10","100","","SOE_MOVE_STAGE","stage461","","",""));
			Rows.Add(new ClientStageDataRow ("stage462","Background_Field 10","100","","SOE_MOVE_STAGE","stage462","","",""));
			Rows.Add(new ClientStageDataRow ("stage463","Background_Field 10","100","","SOE_MOVE_STAGE","stage463","","",""));
			Rows.Add(new ClientStageDataRow ("stage464","Background_Field 10","100","","SOE_MOVE_STAGE","stage464","","",""));
			Rows.Add(new ClientStageDataRow ("stage465","Background_Field 10","100","","SOE_MOVE_STAGE","stage465","","",""));
			Rows.Add(new ClientStageDataRow ("stage466","Background_Field 10","100","","SOE_MOVE_STAGE","stage466","","",""));
			Rows.Add(new ClientStageDataRow ("stage467","Background_Field 10","100","","SOE_MOVE_STAGE","stage467","","",""));
			Rows.Add(new ClientStageDataRow ("stage468","Background_Field 10","100","","SOE_MOVE_STAGE","stage468","","",""));
			Rows.Add(new ClientStageDataRow ("stage469","Background_Field 10","100","","SOE_MOVE_STAGE","stage469","","",""));
			Rows.Add(new ClientStageDataRow ("stage470","Background_Field 10","100","","SOE_MOVE_STAGE","stage470","","",""));
			Rows.Add(new ClientStageDataRow ("stage471","Background_Field 10","100","","SOE_MOVE_STAGE","stage471","","",""));
			Rows.Add(new ClientStageDataRow ("stage472","Background_Field 10","100","","SOE_MOVE_STAGE","stage472","","",""));
			Rows.Add(new ClientStageDataRow ("stage473","Background_Field 10","100","","SOE_MOVE_STAGE","stage473","","",""));
			Rows.Add(new ClientStageDataRow ("stage474","Background_Field 10","100","","SOE_MOVE_STAGE","stage474","","",""));
			// Ends the "Background_Field 10" run at index 495 (475 + 20) with SOE_MOVE_THEME.
			Rows.Add(new ClientStageDataRow ("stage475","Background_Field 10","100","","SOE_MOVE_THEME","stage475","","",""));
			// The first of the twenty-five "Background_Field 11" rows. The last of them, stage500,
			// is also the last row in the list.
			Rows.Add(new ClientStageDataRow ("stage476","Background_Field 11","100","","SOE_MOVE_STAGE","stage476","","",""));
			Rows.Add(new ClientStageDataRow ("stage477","Background_Field 11","100","","SOE_MOVE_STAGE","stage477","","",""));
			Rows.Add(new ClientStageDataRow ("stage478","Background_Field 11","100","","SOE_MOVE_STAGE","stage478","","",""));
			Rows.Add(new ClientStageDataRow ("stage479","Background_Field 11","100","","SOE_MOVE_STAGE","stage479","","",""));
			Rows.Add(new ClientStageDataRow ("stage480","Background_Field 11","100","","SOE_MOVE_STAGE","stage480","","",""));
			Rows.Add(new ClientStageDataRow ("stage481","Background_Field 11","100","","SOE_MOVE_STAGE","stage481","","",""));
			Rows.Add(new ClientStageDataRow ("stage482","Background_Field 11","100","","SOE_MOVE_STAGE","stage482","","",""));
			Rows.Add(new ClientStageDataRow ("stage483","Background_Field 11","100","","SOE_MOVE_STAGE","stage483","","",""));
			Rows.Add(new ClientStageDataRow ("stage484","Background_Field 11","100","","SOE_MOVE_STAGE","stage484","","",""));
			Rows.Add(new ClientStageDataRow ("stage485","Background_Field 11","100","","SOE_MOVE_STAGE","stage485","","",""));
			Rows.Add(new ClientStageDataRow ("stage486","Background_Field 11","100","","SOE_MOVE_STAGE","stage486","","",""));
			Rows.Add(new ClientStageDataRow ("stage487","Background_Field 11","100","","SOE_MOVE_STAGE","stage487","","",""));
			Rows.Add(new ClientStageDataRow ("stage488","Background_Field 11","100","","SOE_MOVE_STAGE","stage488","","",""));
			Rows.Add(new ClientStageDataRow ("stage489","Background_Field 11","100","","SOE_MOVE_STAGE","stage489","","",""));
			Rows.Add(new ClientStageDataRow ("stage490","Background_Field 11","100","","SOE_MOVE_STAGE","stage490","","",""));
			Rows.Add(new ClientStageDataRow ("stage491","Background_Field 11","100","","SOE_MOVE_STAGE","stage491","","",""));
			Rows.Add(new ClientStageDataRow ("stage492","Background_Field 11","100","","SOE_MOVE_STAGE","stage492","","",""));
			Rows.Add(new ClientStageDataRow ("stage493","Background_Field 11","100","","SOE_MOVE_STAGE","stage493","","",""));
			Rows.Add(new ClientStageDataRow ("stage494","Background_Field 11","100","","SOE_MOVE_STAGE","stage494","","",""));
			Rows.Add(new ClientStageDataRow ("stage495","Background_Field 11","100","","SOE_MOVE_STAGE","stage495","","",""));
			Rows.Add(new ClientStageDataRow ("stage496","Background_Field 11","100","","SOE_MOVE_STAGE","stage496","","",""));
			Rows.Add(new ClientStageDataRow ("stage497","Background_Field 11","100","","SOE_MOVE_STAGE","stage497","","",""));
			Rows.Add(new ClientStageDataRow ("stage498","Background_Field 11","100","","SOE_MOVE_STAGE","stage498","","",""));
			Rows.Add(new ClientStageDataRow ("stage499","Background_Field 11","100","","SOE_MOVE_STAGE","stage499","","",""));
			// The final row, at index 520; Rows.Count is 521 once the constructor finishes. A row
			// appended after this one needs a matching rowIds member and rowNames entry at the end
			// of both. Otherwise no rowIds value maps to it, and a name lookup for it fails with a
			// logged error.
			Rows.Add(new ClientStageDataRow ("stage500","Background_Field 11","100","","SOE_MOVE_THEME","stage500","","",""));
		}
		/// <summary>
		/// A holder whose only job is to own the single ClientStageData. Because it is private and
		/// nested, it can call the private constructor. Because its static field is set by its type
		/// initializer, the table is built when this type is first used, which happens through
		/// Instance.
		/// </summary>
		private class NestedClientStageData {
			/// <summary>
			/// Declaring a static constructor, even an empty one, takes away beforefieldinit
			/// semantics from this type. The static field initializer then runs exactly when the
			/// type is first accessed, not at an earlier point the runtime might pick. Reading
			/// Instance therefore decides when the 521 rows get built.
			/// </summary>
			static NestedClientStageData() {}

			/// <summary>
			/// Created once by the type initializer. If the ClientStageData constructor threw, the
			/// runtime would wrap the exception in TypeInitializationException. Every later read of
			/// Instance would throw again, because a failed type initializer is not retried.
			/// </summary>
			internal static readonly ClientStageData instance =new ClientStageData();
		}

		/// <summary>
		/// Returns the row as the IGoogle2uRow interface, so generic code can handle rows from any
		/// table that implements it. It indexes Rows directly with the enum's integer value, so the
		/// result is correct only while Rows keeps enum order. Example: rowIds.eventstage1 is 241,
		/// which gives the eventstage1 row.
		/// </summary>
		public IGoogle2uRow GetGenRow ( rowIds in_RowID ) {
			// Starts as null so that null is what the caller receives when the catch branch runs.
			IGoogle2uRow theRow = null;
			// The try covers only the index step. Logging is the only handling; there is no retry
			// and no fallback row.
			try {
				// The lookup is a plain list index: constant time, with no search by name. An enum
				// value of 261 returns whatever object sits at Rows[261]. That is stage241 only as
				// long as no caller has inserted or removed rows in the shared list.
				theRow = Rows[(int) in_RowID ];
			} catch (System.Collections.Generic.KeyNotFoundException e ) {
				// Logs the enum value's name, or its number if no member has that value, together
				// with the exception message, then falls through to return null.
				UnityEngine.Debug.LogError( in_RowID +" not found: "+ e.Message );
			}
			// A null return means the catch branch ran. A caller that uses the result without
			// checking gets a NullReferenceException later, away from the logged error.
			return theRow;
		}

		/// <summary>
		/// Turns the name into a rowIds value with Enum.Parse and then indexes Rows with it, so
		/// "stage1" gives index 0 and "stage241" gives 261. The match is case-sensitive, so
		/// "Stage1" fails. Enum.Parse also accepts digit strings, so "60" gives index 60, the
		/// bonusstage1 row, even though no row has that name.
		/// </summary>
		public IGoogle2uRow GetGenRow ( string in_RowString ) {
			// The local's declared type is the interface, so the concrete row stored in Rows is
			// returned through IGoogle2uRow with no extra conversion.
			IGoogle2uRow theRow = null;
			try {
				// Three failure cases all end in the catch, because each exception is an
				// ArgumentException or derives from one. They are an unknown or empty name, a null
				// argument (ArgumentNullException), and a digit string past the last row, such as
				// "600", which makes the list throw ArgumentOutOfRangeException. A comma-separated
				// string such as "stage1, stage2" parses as the bitwise OR of the two values, 0 |
				// 1 = 1, which gives the stage2 row.
				theRow = Rows[(int) System.Enum.Parse( typeof(rowIds),  in_RowString) ];
			} catch (System.ArgumentException ) {
				// The message says the string is not a rowIds member even when the cause was an
				// out-of-range digit string, so the log text does not tell the cases apart. The
				// method then returns null.
				UnityEngine.Debug.LogError( in_RowString +" is not a member of the rowIds enumeration." );
			}
			// Same null contract as the enum overload: a row on success, null after a logged
			// failure.
			return theRow;
		}

		/// <summary>
		/// Same lookup as the enum GetGenRow, but it returns the concrete ClientStageDataRow, so
		/// callers get the row's own members without a cast. Both methods read the same Rows list,
		/// so for one rowIds value they return the same object.
		/// </summary>
		public ClientStageDataRow GetRow(rowIds in_RowID) {
			// Null until the index step succeeds. The catch leaves it null, and that null is what
			// the caller gets back.
			ClientStageDataRow theRow = null;
			try {
				// Rows is a List<ClientStageDataRow>, so this assignment needs no cast. For
				// rowIds.stage500 the index is 520, the last element.
				theRow = Rows[(int) in_RowID ];
			} catch (System.Collections.Generic.KeyNotFoundException e ) {
				// Logs the same text as the interface-returning enum overload, so the log does not
				// show which of the two methods failed.
				UnityEngine.Debug.LogError( in_RowID +" not found: "+ e.Message );
			}
			return theRow;
		}

		/// <summary>
		/// The string-keyed version that returns the concrete type. It parses exactly like the
		/// string GetGenRow: names are case-sensitive, digit strings are taken as indexes, and
		/// comma-separated names are combined with OR.
		/// </summary>
		public ClientStageDataRow GetRow(string in_RowString) {
			ClientStageDataRow theRow = null;
			try {
				// For "eventstage20", Enum.Parse gives 260 and Rows[260] is that row. For "stage8"
				// it gives 7, one of the two rows with "boss1".
				theRow = Rows[(int) System.Enum.Parse( typeof(rowIds),  in_RowString) ];
			} catch (System.ArgumentException ) {
				// Catching ArgumentException here also covers null input, since
				// ArgumentNullException derives from it. Exceptions outside that family pass
				// through to the caller.
				UnityEngine.Debug.LogError( in_RowString +" is not a member of the rowIds enumeration." );
			}
			// Returns null after a logged failure. Otherwise it returns the same object held in
			// Rows, so changes a caller makes to that row are seen by every later lookup of it.
			return theRow;
		}
	}


}
