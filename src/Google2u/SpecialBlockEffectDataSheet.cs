/*
 * Holds a fixed table of sixteen rows, each with eight float timing values, keyed by the rowIds
 * enum. The SpecialBlockEffectData constructor builds every row from string literals, and each
 * row's constructor parses those strings into its fields. The table exists as one shared instance
 * reached through Instance, which a nested holder class creates on first access. Lookups turn an
 * enum value, or a name parsed into one, into a list index, so the enum order and the Rows order
 * must stay the same. Rows give their values back as strings, either by position or by column
 * name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	/// <summary>
	/// One parsed row of the table; fields are public and the row is serializable, so Unity can
	/// show and store them directly.
	/// </summary>
	[System.Serializable]
	public class SpecialBlockEffectDataRow : IGoogle2uRow
	{
		public float _WaitDeletingDuration;
		public float _AfterDeletingDuration;
		public float _AfterExplosionDuration;
		public float _IntervalDeletingDuration;
		public float _ExtraDuration;
		public float _WaitDeletingDuration_To;
		public float _AfterDeletingDuration_To;
		public float _AfterExplosionDuration_To;

		static Dictionary<string, int> _errorList;

		/// <summary>
		/// Parses the eight value strings in field order with NumberStyles.Any and the invariant
		/// culture, so "0.3" reads as 0.3 on any device locale. __ID is accepted but not stored. On
		/// a null or unparsable string the error is logged, construction goes on, and that field
		/// keeps its default of 0.
		/// </summary>
		public SpecialBlockEffectDataRow( 
			
			 string __ID

			, string __WaitDeletingDuration

			, string __AfterDeletingDuration

			, string __AfterExplosionDuration

			, string __IntervalDeletingDuration

			, string __ExtraDuration

			, string __WaitDeletingDuration_To

			, string __AfterDeletingDuration_To

			, string __AfterExplosionDuration_To
	 
			)
		{
			// Scratch output shared by every TryParse below; it is only copied into a field after
			// a successful parse, so a failed parse never leaks the previous column's value.
			float value;

			if (float.TryParse(__WaitDeletingDuration, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_WaitDeletingDuration = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _WaitDeletingDuration string: " + __WaitDeletingDuration + " to float");
			}

			if (float.TryParse(__AfterDeletingDuration, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_AfterDeletingDuration = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _AfterDeletingDuration string: " + __AfterDeletingDuration + " to float");
			}

			if (float.TryParse(__AfterExplosionDuration, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_AfterExplosionDuration = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _AfterExplosionDuration string: " + __AfterExplosionDuration + " to float");
			}

			if (float.TryParse(__IntervalDeletingDuration, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_IntervalDeletingDuration = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _IntervalDeletingDuration string: " + __IntervalDeletingDuration + " to float");
			}

			if (float.TryParse(__ExtraDuration, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_ExtraDuration = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _ExtraDuration string: " + __ExtraDuration + " to float");
			}

			if (float.TryParse(__WaitDeletingDuration_To, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_WaitDeletingDuration_To = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _WaitDeletingDuration_To string: " + __WaitDeletingDuration_To + " to float");
			}

			if (float.TryParse(__AfterDeletingDuration_To, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_AfterDeletingDuration_To = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _AfterDeletingDuration_To string: " + __AfterDeletingDuration_To + " to float");
			}

			if (float.TryParse(__AfterExplosionDuration_To, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat, out value))
			{
				_AfterExplosionDuration_To = value;
			}
			else
			{
				Debug.LogError("Failed To Convert _AfterExplosionDuration_To string: " + __AfterExplosionDuration_To + " to float");
			}
		}

		/// <summary>
		/// Fixed at 8 to match the cases 0 to 7 in GetStringDataByIndex; the row ID is not counted
		/// as a column.
		/// </summary>
		public int Length { get { return 8; } }
		/// <summary>
		/// Positional access goes through GetStringDataByIndex, so row[5] returns
		/// _WaitDeletingDuration_To as text.
		/// </summary>
		public string this[int i] { get { return GetStringDataByIndex(i); } }

		/// <summary>
		/// Index order is the field order. Any index outside 0 to 7 falls through the switch and
		/// returns an empty string instead of throwing. float.ToString() uses the current culture,
		/// so under a comma-decimal locale 0.3 comes back as "0,3" even though parsing used the
		/// invariant culture.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
			string retVal = string.Empty;

			switch (index)
			{
				case 0: retVal = _WaitDeletingDuration.ToString(); break;
				case 1: retVal = _AfterDeletingDuration.ToString(); break;
				case 2: retVal = _AfterExplosionDuration.ToString(); break;
				case 3: retVal = _IntervalDeletingDuration.ToString(); break;
				case 4: retVal = _ExtraDuration.ToString(); break;
				case 5: retVal = _WaitDeletingDuration_To.ToString(); break;
				case 6: retVal = _AfterDeletingDuration_To.ToString(); break;
				case 7: retVal = _AfterExplosionDuration_To.ToString(); break;
			}

			return retVal;
		}

		/// <summary>
		/// Column names are the field names without the leading underscore, and the match is
		/// case-sensitive. An unknown or differently cased name, such as "waitDeletingDuration",
		/// returns an empty string.
		/// </summary>
		public string GetStringData(string colID)
		{
			string retVal = string.Empty;
			
			switch (colID)
			{
				case "WaitDeletingDuration": retVal = _WaitDeletingDuration.ToString(); break;
				case "AfterDeletingDuration": retVal = _AfterDeletingDuration.ToString(); break;
				case "AfterExplosionDuration": retVal = _AfterExplosionDuration.ToString(); break;
				case "IntervalDeletingDuration": retVal = _IntervalDeletingDuration.ToString(); break;
				case "ExtraDuration": retVal = _ExtraDuration.ToString(); break;
				case "WaitDeletingDuration_To": retVal = _WaitDeletingDuration_To.ToString(); break;
				case "AfterDeletingDuration_To": retVal = _AfterDeletingDuration_To.ToString(); break;
				case "AfterExplosionDuration_To": retVal = _AfterExplosionDuration_To.ToString(); break;
			}
			return retVal;
		}

		/// <summary>
		/// Builds a one-line dump such as "{WaitDeletingDuration : 0} {AfterDeletingDuration : 0.3}
		/// ..." with a trailing space after the last brace.
		/// </summary>
		public override string ToString()
		{
			string retVal = string.Empty;
			retVal += "{" + "WaitDeletingDuration" + " : " + _WaitDeletingDuration.ToString() + "} ";
			retVal += "{" + "AfterDeletingDuration" + " : " + _AfterDeletingDuration.ToString() + "} ";
			retVal += "{" + "AfterExplosionDuration" + " : " + _AfterExplosionDuration.ToString() + "} ";
			retVal += "{" + "IntervalDeletingDuration" + " : " + _IntervalDeletingDuration.ToString() + "} ";
			retVal += "{" + "ExtraDuration" + " : " + _ExtraDuration.ToString() + "} ";
			retVal += "{" + "WaitDeletingDuration_To" + " : " + _WaitDeletingDuration_To.ToString() + "} ";
			retVal += "{" + "AfterDeletingDuration_To" + " : " + _AfterDeletingDuration_To.ToString() + "} ";
			retVal += "{" + "AfterExplosionDuration_To" + " : " + _AfterExplosionDuration_To.ToString() + "} ";
			return retVal;
		}
	}

	public sealed class SpecialBlockEffectData : IGoogle2uDB
	{
		/// <summary>
		/// Each member's numeric value is its index into Rows. For example, BLOCK_BOMB is 2, so it
		/// selects the third row added in the constructor. Reordering or inserting members without
		/// changing the constructor would make lookups return the wrong row.
		/// </summary>
		public enum rowIds 
		{ 
			BLOCK_NORMAL
			, BLOCK_RAINBOW
			, BLOCK_BOMB
			, BLOCK_ROW_BOMB
			, BLOCK_COLUMN_BOMB
			, BLOCK_CROSS_BOMB
			, BLOCK_GUIDED_MISSILE
			, BLOCK_COLORING
			, MIX_BOMB_BOMB
			, MIX_BOMB_COLUMN
			, MIX_BOMB_ROW
			, MIX_BOMB_CROSS
			, MIX_COLUMN_ROW
			, MIX_CROSS_CORSS
			, MIX_RAINBOW_RAINBOW
			, MIX_RAINBOW_OTHERS
			 
		} ;

		/// <summary>
		/// Same names in the same order as rowIds.
		/// </summary>
		public string[] rowNames = { "BLOCK_NORMAL", "BLOCK_RAINBOW", "BLOCK_BOMB", "BLOCK_ROW_BOMB", "BLOCK_COLUMN_BOMB", "BLOCK_CROSS_BOMB", "BLOCK_GUIDED_MISSILE", "BLOCK_COLORING", "MIX_BOMB_BOMB", "MIX_BOMB_COLUMN", "MIX_BOMB_ROW", "MIX_BOMB_CROSS", "MIX_COLUMN_ROW", "MIX_CROSS_CORSS", "MIX_RAINBOW_RAINBOW", "MIX_RAINBOW_OTHERS"  };
		/// <summary>
		/// Filled only by the constructor. It is public, so callers can still change it, and that
		/// would shift the enum-to-index mapping.
		/// </summary>
		public List<SpecialBlockEffectDataRow> Rows = new List<SpecialBlockEffectDataRow>();

		/// <summary>
		/// Private, so the nested holder is the only place an instance is created. Each call passes
		/// the ID, then the eight values in field order. For example, BLOCK_RAINBOW sets
		/// _AfterDeletingDuration and _AfterExplosionDuration to 0.3 and _ExtraDuration to 1.3, and
		/// leaves the rest at 0.
		/// </summary>
		SpecialBlockEffectData() 
		{
			
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_NORMAL" , "0" , "0" , "0.3" , "0" , "0" , "0" , "0" , "0.3")); // 0
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_RAINBOW" , "0" , "0.3" , "0.3" , "0" , "1.3" , "0" , "0" , "0")); // 1
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_BOMB" , "0" , "0" , "0" , "0.1" , "0" , "0" , "0.1" , "0.3")); // 2
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_ROW_BOMB" , "0" , "0.3" , "0" , "0.05" , "0" , "0" , "0.1" , "0.05")); // 3
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_COLUMN_BOMB" , "0" , "0.3" , "0" , "0.05" , "0" , "0" , "0.1" , "0.05")); // 4
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_CROSS_BOMB" , "0" , "0.3" , "0" , "0.05" , "0" , "0" , "0.1" , "0.05")); // 5
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_GUIDED_MISSILE" , "0" , "0" , "0.3" , "0.1" , "0" , "0" , "0" , "0.3")); // 6
			Rows.Add(new SpecialBlockEffectDataRow( "BLOCK_COLORING" , "0" , "0" , "0.3" , "0.1" , "0" , "0" , "0" , "0.3")); // 7
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_BOMB_BOMB" , "0.7" , "0" , "0.3" , "0.1" , "0" , "0" , "0" , "0.3")); // 8
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_BOMB_COLUMN" , "0.7" , "0.3" , "0.3" , "0.05" , "0" , "0" , "0.3" , "0.05")); // 9
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_BOMB_ROW" , "0.7" , "0.3" , "0.3" , "0.05" , "0" , "0" , "0.3" , "0.05")); // 10
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_BOMB_CROSS" , "0.7" , "0.3" , "0.3" , "0.05" , "0" , "0" , "0.3" , "0.05")); // 11
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_COLUMN_ROW" , "0.7" , "0.3" , "0.3" , "0.05" , "0" , "0" , "0.3" , "0.05")); // 12
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_CROSS_CORSS" , "0.7" , "0.3" , "0.3" , "0.05" , "0" , "0" , "0.3" , "0.05")); // 13
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_RAINBOW_RAINBOW" , "0.7" , "1.5" , "0.3" , "0.2" , "0" , "0" , "0.3" , "0.3")); // 14
			Rows.Add(new SpecialBlockEffectDataRow( "MIX_RAINBOW_OTHERS" , "0.7" , "0.3" , "0.3" , "0.1" , "1.3" , "0" , "0.3" , "0.3")); // 15
			 
		}

		/// <summary>
		/// Every caller gets the same object; the table is built when this getter first touches the
		/// nested class.
		/// </summary>
		public static SpecialBlockEffectData Instance
		{
			get 
			{
				return NestedSpecialBlockEffectData.instance;
			}
		}

		/// <summary>
		/// Enum.Parse is case-sensitive and also accepts numeric strings, so "3" selects
		/// BLOCK_ROW_BOMB. A null, empty or unknown name throws an ArgumentException subtype, which
		/// is caught and logged, and the method returns null. A numeric string past 15 makes the
		/// list indexer throw ArgumentOutOfRangeException, which is also an ArgumentException and
		/// is handled the same way.
		/// </summary>
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow retVal = null;
			try
			{
				retVal = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return retVal;
		}

		/// <summary>
		/// Uses the enum's numeric value directly as the list index, with no name parsing.
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow retVal = null;
			try
			{
				retVal = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return retVal;
		}

		/// <summary>
		/// Same lookup as the enum overload of GetGenRow, but returns the concrete row type so
		/// callers can read the float fields without casting.
		/// </summary>
		public SpecialBlockEffectDataRow GetRow(rowIds in_RowID)
		{
			SpecialBlockEffectDataRow retVal = null;
			try
			{
				retVal = Rows[(int)in_RowID];
			}
			catch (KeyNotFoundException e)
			{
				Debug.LogError(in_RowID + " not found: " + e.Message);
			}
			return retVal;
		}
		
		/// <summary>
		/// Same parsing and error handling as the string overload of GetGenRow, returning the
		/// concrete row type; callers must handle a null result.
		/// </summary>
		public SpecialBlockEffectDataRow GetRow(string in_RowString)
		{
			SpecialBlockEffectDataRow retVal = null;
			try
			{
				retVal = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch (System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return retVal;
		}
		
		/// <summary>
		/// Lazy-holder pattern: the CLR runs this type's initializer once, on first access, and
		/// guards it so concurrent first calls still build only one table.
		/// </summary>
		class NestedSpecialBlockEffectData
		{
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforeFieldInit
			static NestedSpecialBlockEffectData()
			{
			}

			/// <summary>
			/// Built here rather than in the outer class, so the sixteen rows are parsed only when
			/// Instance is first read.
			/// </summary>
			internal static readonly SpecialBlockEffectData instance = new SpecialBlockEffectData();
		}
	}
}
