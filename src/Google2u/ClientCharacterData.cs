/*
 * Holds a fixed, in-memory table of character rows and hands them out by ID. The private
 * constructor fills Rows with one ClientCharacterDataRow per rowIds member, passing every column
 * as text. The single instance is built on the first read of Instance. Lookups turn an enum value,
 * or a string parsed into one, into its integer and use that directly as a list index, so the
 * order of rowIds, rowNames and the Add calls must stay identical.
 */
using UnityEngine;
using Google2u;
using System.Collections.Generic;  // Lists

namespace Google2u
{
public sealed class ClientCharacterData : IGoogle2uDB {
	/// <summary>
	/// Each member's underlying value, from character1 = 0 to turtle3 = 18, is the position of its
	/// row in Rows. A new member must sit at the same position as its Add call and its rowNames
	/// entry.
	/// </summary>
	public enum rowIds {
		character1,
		mama1,
		mama2,
		mama3,
		bear1,
		bear2,
		bear3,
		octopus1,
		octopus2,
		octopus3,
		seal1,
		seal2,
		seal3,
		sealion1,
		sealion2,
		sealion3,
		turtle1,
		turtle2,
		turtle3
     }

	/// <summary>
	/// Same names in the same order as rowIds, so rowNames[(int)id] is the text form of id. The
	/// public Rows list declared after it is filled only by the constructor. Because lookups index
	/// it by position, inserting into or removing from it at runtime puts later rows under the
	/// wrong ID.
	/// </summary>
	public string[] rowNames = new string[] {
		"character1",
		"mama1",
		"mama2",
		"mama3",
		"bear1",
		"bear2",
		"bear3",
		"octopus1",
		"octopus2",
		"octopus3",
		"seal1",
		"seal2",
		"seal3",
		"sealion1",
		"sealion2",
		"sealion3",
		"turtle1",
		"turtle2",
		"turtle3"
};	public List<ClientCharacterDataRow> Rows = new List<ClientCharacterDataRow> ();
	/// <summary>
	/// Private, so the only instance is the one created through the nested holder. Adds the 19 rows
	/// in enum order, each from eleven strings whose first is the row ID matching the enum name.
	/// </summary>
	ClientCharacterData () {
		// Index 0, reached by rowIds.character1 or "character1". Its sixth column lists 30 values,
		// where the other rows list 11.
		Rows.Add(new ClientCharacterDataRow(
			"character1",
			"papa_1",
			"Bear_Card_Game",
			"Bear_Card",
			"0.2",
			"50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50,50",
			"active_score_up_1, active_score_up_1, active_score_up_1, active_score_up_1, active_score_up_1",
			"",
			"none, none, passive_add_turn, passive_add_turn, passive_add_turn",
			"",
			"papa_1_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"mama1",
			"mama1_name",
			"Mama_Card_Game",
			"Mama_Card",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_1, active_score_up_1, active_score_up_1",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"mama1_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"mama2",
			"mama2_name",
			"Mama_Card_Game_1",
			"Mama_Card_1",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_row,active_create_block_row,active_create_block_row",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"mama2_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"mama3",
			"mama3_name",
			"Mama_Card_Game_2",
			"Mama_Card_2",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_cross,active_create_block_cross,active_create_block_cross",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"mama3_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"bear1",
			"bear1_name",
			"Bear_Card_Game",
			"Bear_Card",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_2, active_score_up_2, active_score_up_2",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"bear1_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"bear2",
			"bear2_name",
			"Bear_Card_Game_1",
			"Bear_Card_1",
			"0.2",
			"45,44,43,42,41,40,39,38,37,36,35",
			"active_attack_disturb_block_random_1,active_attack_disturb_block_random_1,active_attack_disturb_block_random_1",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"bear2_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"bear3",
			"bear3_name",
			"Bear_Card_Game_2",
			"Bear_Card_2",
			"0.2",
			"50,49,48,47,46,45,44,43,42,41,40",
			"active_attack_disturb_block_random_2,active_attack_disturb_block_random_2,active_attack_disturb_block_random_2",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"bear3_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"octopus1",
			"octopus1_name",
			"Octopus_Card_Game",
			"Octopus_Card",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_1, active_score_up_1, active_score_up_1",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"octopus1_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"octopus2",
			"octopus2_name",
			"Octopus_Card_Game_1",
			"Octopus_Card_1",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_cross,active_create_block_cross,active_create_block_cross",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"octopus2_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"octopus3",
			"octopus3_name",
			"Octopus_Card_Game_2",
			"Octopus_Card_2",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_33,active_create_block_33,active_create_block_33",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"octopus3_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"seal1",
			"seal1_name",
			"Seal_Card_Game",
			"Seal_Card",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_2, active_score_up_2, active_score_up_2",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"seal1_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"seal2",
			"seal2_name",
			"Seal_Card_Game_1",
			"Seal_Card_1",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_4, active_score_up_4, active_score_up_4",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"seal2_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"seal3",
			"seal3_name",
			"Seal_Card_Game_2",
			"Seal_Card_2",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_5, active_score_up_5, active_score_up_5",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"seal3_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"sealion1",
			"sealion1_name",
			"SeaLion_Card_Game",
			"SeaLion_Card",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_2, active_score_up_2, active_score_up_2",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"sealion1_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"sealion2",
			"sealion2_name",
			"SeaLion_Card_Game_1",
			"SeaLion_Card_1",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_column,active_create_block_column,active_create_block_column",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"sealion2_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"sealion3",
			"sealion3_name",
			"SeaLion_Card_Game_2",
			"SeaLion_Card_2",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_cross,active_create_block_cross,active_create_block_cross",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"sealion3_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"turtle1",
			"turtle1_name",
			"Turtle_Card_Game",
			"Turtle_Card",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_score_up_2, active_score_up_2, active_score_up_2",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"turtle1_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"turtle2",
			"turtle2_name",
			"Turtle_Card_Game_1",
			"Tutle_Card_1",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_row,active_create_block_row,active_create_block_row",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"turtle2_desc"
		));
		Rows.Add(new ClientCharacterDataRow(
			"turtle3",
			"turtle3_name",
			"Turtle_Card_Game_2",
			"Tutle_Card_2",
			"0.2",
			"40,39,38,37,36,35,34,33,32,31,30",
			"active_create_block_cross,active_create_block_cross,active_create_block_cross",
			"",
			"none, passive_add_turn, passive_add_turn",
			"",
			"turtle3_desc"
		));
	}

	private class NestedClientCharacterData { 
		/// <summary>
		/// An explicit static constructor, even an empty one, keeps the runtime from marking the
		/// class beforefieldinit. The instance is therefore built only when Instance is first read,
		/// and the runtime runs that initialiser once, so concurrent first reads share one object.
		/// </summary>
		static NestedClientCharacterData () {}
		internal static readonly ClientCharacterData instance = new ClientCharacterData();
	}

	/// <summary>
	/// Every call returns the same object, and the first call also builds all the rows.
	/// </summary>
	public static ClientCharacterData Instance {
			get {
			return NestedClientCharacterData.instance;
		}
	}
	/// <summary>
	/// Lookup for callers that work through IGoogle2uRow. Enum.Parse is case-sensitive here:
	/// "Bear2" fails, while "bear2" gives value 5 and returns Rows[5], the sixth row added. A name
	/// the enum lacks, or a null string (ArgumentNullException derives from ArgumentException), is
	/// logged and returns null.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString) {
		IGoogle2uRow thisRow = null;
		try {
			thisRow = (IGoogle2uRow)Rows[(int)System.Enum.Parse(typeof(rowIds),in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
		}
		return thisRow;
	}
	/// <summary>
	/// Casts the enum to its integer and indexes Rows with no parsing, so rowIds.turtle3 gives
	/// index 18, the last row.
	/// </summary>
	public IGoogle2uRow GetGenRow(rowIds in_RowID) {

		IGoogle2uRow thisRow = null;
		try {
			thisRow = (IGoogle2uRow)Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return thisRow;
	}
	/// <summary>
	/// Same index lookup as the enum GetGenRow, but returns the concrete row type so its fields can
	/// be read without a cast.
	/// </summary>
	public ClientCharacterDataRow GetRow(rowIds in_RowID) {
		ClientCharacterDataRow thisRow = null;
		try {
			thisRow = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e) {
			Debug.LogError (in_RowID + " not found: " + e.Message);
		}
		return thisRow;
	}
	/// <summary>
	/// Concrete-typed twin of the string GetGenRow. A name that Enum.Parse rejects is logged and
	/// returns null.
	/// </summary>
	public ClientCharacterDataRow GetRow(string in_RowString) {
		ClientCharacterDataRow thisRow = null;
		try {
			thisRow = Rows[(int)System.Enum.Parse(typeof(rowIds),in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
		}
		return thisRow;
	}
}
}
