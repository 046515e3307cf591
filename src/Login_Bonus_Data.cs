/*
 * Holds one row of a login bonus sheet as typed fields, filled by Load from a DSTable row that is
 * addressed by column name. The thirty-element arrays are created once with the object, and Load
 * writes into them in place. Slot i of every array comes from the columns whose two-digit suffix
 * is i + 1. Integer columns go through int.Parse and then a cast to DSInt, while text columns are
 * stored as GetData returns them. A caller constructs the object, calls Load for a row, and then
 * reads the public fields directly.
 */
using UnityEngine;

//-----------------------------------------------
// Login_Bonus_Struct
//
// WorkSheet : GameInfo
// Desc		 : Login_Bonus data
//
//-----------------------------------------------
public class  Login_Bonus_Data
{
	/// <summary>
	/// Parsed from the MONTH column. It is the first field Load assigns, so if parsing fails here
	/// every other field keeps the value it held before the call.
	/// </summary>
	public DSInt		MONTH;
	/// <summary>
	/// Stored exactly as GetData returns it; Load does no parsing, trimming or checking on this
	/// column.
	/// </summary>
	public string		REWARD_URL;
	/// <summary>
	/// This initializer allocates the array, not Load, so repeated Load calls overwrite the same
	/// array and anyone holding a reference to it sees the new values. Slot 0 holds REWARD_ICON_01
	/// and slot 29 holds REWARD_ICON_30. Before Load runs, every element is null.
	/// </summary>
	public string[] 	REWARD_ICON_ = new string[30];
	/// <summary>
	/// Slot i is filled from the LOGIN_RANDOM_REWARD_ column with suffix i + 1, parsed through
	/// int.Parse before the DSInt cast. For example, slot 9 comes from LOGIN_RANDOM_REWARD_10.
	/// </summary>
	public DSInt[]		LOGIN_RANDOM_REWARD_ = new DSInt[30];
	/// <summary>
	/// Text array filled in the same slot order as LOGIN_RANDOM_REWARD_, so index 4 in both arrays
	/// comes from columns ending in 05.
	/// </summary>
	public string[] 	LOGIN_RANDOM_STRING_ = new string[30];
	/// <summary>
	/// Raw text from the LOGIN_REWARD_ columns, lined up slot for slot with LOGIN_REWARD_VALUE_ and
	/// LOGIN_REWARD_LEVEL_.
	/// </summary>
	public string[] 	LOGIN_REWARD_ = new string[30];
	/// <summary>
	/// One integer column per slot. An entry that is not a whole number within the int range makes
	/// int.Parse throw, which stops Load at that column.
	/// </summary>
	public DSInt[]		LOGIN_REWARD_VALUE_ = new DSInt[30];
	/// <summary>
	/// Load fills this array last, so it is complete only when every earlier column has parsed
	/// without an exception.
	/// </summary>
	public DSInt[]		LOGIN_REWARD_LEVEL_ = new DSInt[30];

	/// <summary>
	/// Leaves all fields at their defaults. The arrays already exist from the field initializers,
	/// so Load can index into them right away.
	/// </summary>
	public Login_Bonus_Data() {}
	/// <summary>
	/// Reads one row of the table in a fixed order: MONTH, then REWARD_URL, then the six arrays one
	/// after another, each from suffix 01 to 30. Every column is looked up by its exact name, so
	/// renaming a sheet column means changing the matching string here. If any int.Parse throws,
	/// the fields assigned before that column keep their new values and the rest keep whatever they
	/// held, leaving the object mixed between two rows.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		// int.Parse uses the current culture and accepts surrounding whitespace and a leading
		// sign. Text such as 3.0, or a value beyond the Int32 range, throws instead of being
		// rounded or clipped.
		MONTH =  (DSInt)(int.Parse(table.GetData(row, "MONTH")));
		REWARD_URL				= table.GetData(row, "REWARD_URL");
		// Index and column suffix differ by one: REWARD_ICON_[0] reads REWARD_ICON_01. The suffix
		// is always two digits, so slot 8 reads 09 and slot 10 reads 11.
		REWARD_ICON_[0] =   	table.GetData(row, "REWARD_ICON_01");
		REWARD_ICON_[1] =   	table.GetData(row, "REWARD_ICON_02");
		REWARD_ICON_[2] =   	table.GetData(row, "REWARD_ICON_03");
		REWARD_ICON_[3] =   	table.GetData(row, "REWARD_ICON_04");
		REWARD_ICON_[4] =   	table.GetData(row, "REWARD_ICON_05");
		REWARD_ICON_[5] =   	table.GetData(row, "REWARD_ICON_06");
		REWARD_ICON_[6] =   	table.GetData(row, "REWARD_ICON_07");
		REWARD_ICON_[7] =   	table.GetData(row, "REWARD_ICON_08");
		REWARD_ICON_[8] =   	table.GetData(row, "REWARD_ICON_09");
		REWARD_ICON_[9] =   	table.GetData(row, "REWARD_ICON_10");
		REWARD_ICON_[10] =   	table.GetData(row, "REWARD_ICON_11");
		REWARD_ICON_[11] =   	table.GetData(row, "REWARD_ICON_12");
		REWARD_ICON_[12] =   	table.GetData(row, "REWARD_ICON_13");
		REWARD_ICON_[13] =   	table.GetData(row, "REWARD_ICON_14");
		REWARD_ICON_[14] =   	table.GetData(row, "REWARD_ICON_15");
		REWARD_ICON_[15] =   	table.GetData(row, "REWARD_ICON_16");
		REWARD_ICON_[16] =   	table.GetData(row, "REWARD_ICON_17");
		REWARD_ICON_[17] =   	table.GetData(row, "REWARD_ICON_18");
		REWARD_ICON_[18] =   	table.GetData(row, "REWARD_ICON_19");
		REWARD_ICON_[19] =   	table.GetData(row, "REWARD_ICON_20");
		REWARD_ICON_[20] =   	table.GetData(row, "REWARD_ICON_21");
		REWARD_ICON_[21] =   	table.GetData(row, "REWARD_ICON_22");
		REWARD_ICON_[22] =   	table.GetData(row, "REWARD_ICON_23");
		REWARD_ICON_[23] =   	table.GetData(row, "REWARD_ICON_24");
		REWARD_ICON_[24] =   	table.GetData(row, "REWARD_ICON_25");
		REWARD_ICON_[25] =   	table.GetData(row, "REWARD_ICON_26");
		REWARD_ICON_[26] =   	table.GetData(row, "REWARD_ICON_27");
		REWARD_ICON_[27] =   	table.GetData(row, "REWARD_ICON_28");
		REWARD_ICON_[28] =   	table.GetData(row, "REWARD_ICON_29");
		// Slot 29 is the last valid index of the thirty-element array. A thirty-first column would
		// need a larger array and another line here.
		REWARD_ICON_[29] =   	table.GetData(row, "REWARD_ICON_30");
		// The random reward integers start here. Each goes through int.Parse and then the DSInt
		// cast, the same path MONTH takes.
		LOGIN_RANDOM_REWARD_[0] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_01")));
		LOGIN_RANDOM_REWARD_[1] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_02")));
		LOGIN_RANDOM_REWARD_[2] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_03")));
		LOGIN_RANDOM_REWARD_[3] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_04")));
		LOGIN_RANDOM_REWARD_[4] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_05")));
		LOGIN_RANDOM_REWARD_[5] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_06")));
		LOGIN_RANDOM_REWARD_[6] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_07")));
		LOGIN_RANDOM_REWARD_[7] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_08")));
		LOGIN_RANDOM_REWARD_[8] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_09")));
		LOGIN_RANDOM_REWARD_[9] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_10")));
		LOGIN_RANDOM_REWARD_[10] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_11")));
		LOGIN_RANDOM_REWARD_[11] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_12")));
		LOGIN_RANDOM_REWARD_[12] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_13")));
		LOGIN_RANDOM_REWARD_[13] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_14")));
		LOGIN_RANDOM_REWARD_[14] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_15")));
		LOGIN_RANDOM_REWARD_[15] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_16")));
		LOGIN_RANDOM_REWARD_[16] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_17")));
		LOGIN_RANDOM_REWARD_[17] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_18")));
		LOGIN_RANDOM_REWARD_[18] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_19")));
		LOGIN_RANDOM_REWARD_[19] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_20")));
		LOGIN_RANDOM_REWARD_[20] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_21")));
		LOGIN_RANDOM_REWARD_[21] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_22")));
		LOGIN_RANDOM_REWARD_[22] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_23")));
		LOGIN_RANDOM_REWARD_[23] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_24")));
		LOGIN_RANDOM_REWARD_[24] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_25")));
		LOGIN_RANDOM_REWARD_[25] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_26")));
		LOGIN_RANDOM_REWARD_[26] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_27")));
		LOGIN_RANDOM_REWARD_[27] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_28")));
		LOGIN_RANDOM_REWARD_[28] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_29")));
		// Once this line runs, every slot of LOGIN_RANDOM_REWARD_ holds a value parsed during this
		// call.
		LOGIN_RANDOM_REWARD_[29] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_RANDOM_REWARD_30")));
		// Text columns with the same suffixes. There is no parsing, so these lines cannot throw
		// from int.Parse.
		LOGIN_RANDOM_STRING_[0] =   	table.GetData(row, "LOGIN_RANDOM_STRING_01");
		LOGIN_RANDOM_STRING_[1] =   	table.GetData(row, "LOGIN_RANDOM_STRING_02");
		LOGIN_RANDOM_STRING_[2] =   	table.GetData(row, "LOGIN_RANDOM_STRING_03");
		LOGIN_RANDOM_STRING_[3] =   	table.GetData(row, "LOGIN_RANDOM_STRING_04");
		LOGIN_RANDOM_STRING_[4] =   	table.GetData(row, "LOGIN_RANDOM_STRING_05");
		LOGIN_RANDOM_STRING_[5] =   	table.GetData(row, "LOGIN_RANDOM_STRING_06");
		LOGIN_RANDOM_STRING_[6] =   	table.GetData(row, "LOGIN_RANDOM_STRING_07");
		LOGIN_RANDOM_STRING_[7] =   	table.GetData(row, "LOGIN_RANDOM_STRING_08");
		LOGIN_RANDOM_STRING_[8] =   	table.GetData(row, "LOGIN_RANDOM_STRING_09");
		LOGIN_RANDOM_STRING_[9] =   	table.GetData(row, "LOGIN_RANDOM_STRING_10");
		LOGIN_RANDOM_STRING_[10] =   	table.GetData(row, "LOGIN_RANDOM_STRING_11");
		LOGIN_RANDOM_STRING_[11] =   	table.GetData(row, "LOGIN_RANDOM_STRING_12");
		LOGIN_RANDOM_STRING_[12] =   	table.GetData(row, "LOGIN_RANDOM_STRING_13");
		LOGIN_RANDOM_STRING_[13] =   	table.GetData(row, "LOGIN_RANDOM_STRING_14");
		LOGIN_RANDOM_STRING_[14] =   	table.GetData(row, "LOGIN_RANDOM_STRING_15");
		LOGIN_RANDOM_STRING_[15] =   	table.GetData(row, "LOGIN_RANDOM_STRING_16");
		LOGIN_RANDOM_STRING_[16] =   	table.GetData(row, "LOGIN_RANDOM_STRING_17");
		LOGIN_RANDOM_STRING_[17] =   	table.GetData(row, "LOGIN_RANDOM_STRING_18");
		LOGIN_RANDOM_STRING_[18] =   	table.GetData(row, "LOGIN_RANDOM_STRING_19");
		LOGIN_RANDOM_STRING_[19] =   	table.GetData(row, "LOGIN_RANDOM_STRING_20");
		LOGIN_RANDOM_STRING_[20] =   	table.GetData(row, "LOGIN_RANDOM_STRING_21");
		LOGIN_RANDOM_STRING_[21] =   	table.GetData(row, "LOGIN_RANDOM_STRING_22");
		LOGIN_RANDOM_STRING_[22] =   	table.GetData(row, "LOGIN_RANDOM_STRING_23");
		LOGIN_RANDOM_STRING_[23] =   	table.GetData(row, "LOGIN_RANDOM_STRING_24");
		LOGIN_RANDOM_STRING_[24] =   	table.GetData(row, "LOGIN_RANDOM_STRING_25");
		LOGIN_RANDOM_STRING_[25] =   	table.GetData(row, "LOGIN_RANDOM_STRING_26");
		LOGIN_RANDOM_STRING_[26] =   	table.GetData(row, "LOGIN_RANDOM_STRING_27");
		LOGIN_RANDOM_STRING_[27] =   	table.GetData(row, "LOGIN_RANDOM_STRING_28");
		LOGIN_RANDOM_STRING_[28] =   	table.GetData(row, "LOGIN_RANDOM_STRING_29");
		LOGIN_RANDOM_STRING_[29] =   	table.GetData(row, "LOGIN_RANDOM_STRING_30");
		// The LOGIN_REWARD_ text is read before its VALUE and LEVEL integers, so a parse failure
		// further down still leaves this array fully updated from the new row.
		LOGIN_REWARD_[0] =   	table.GetData(row, "LOGIN_REWARD_01");
		LOGIN_REWARD_[1] =   	table.GetData(row, "LOGIN_REWARD_02");
		LOGIN_REWARD_[2] =   	table.GetData(row, "LOGIN_REWARD_03");
		LOGIN_REWARD_[3] =   	table.GetData(row, "LOGIN_REWARD_04");
		LOGIN_REWARD_[4] =   	table.GetData(row, "LOGIN_REWARD_05");
		LOGIN_REWARD_[5] =   	table.GetData(row, "LOGIN_REWARD_06");
		LOGIN_REWARD_[6] =   	table.GetData(row, "LOGIN_REWARD_07");
		LOGIN_REWARD_[7] =   	table.GetData(row, "LOGIN_REWARD_08");
		LOGIN_REWARD_[8] =   	table.GetData(row, "LOGIN_REWARD_09");
		LOGIN_REWARD_[9] =   	table.GetData(row, "LOGIN_REWARD_10");
		LOGIN_REWARD_[10] =   	table.GetData(row, "LOGIN_REWARD_11");
		LOGIN_REWARD_[11] =   	table.GetData(row, "LOGIN_REWARD_12");
		LOGIN_REWARD_[12] =   	table.GetData(row, "LOGIN_REWARD_13");
		LOGIN_REWARD_[13] =   	table.GetData(row, "LOGIN_REWARD_14");
		LOGIN_REWARD_[14] =   	table.GetData(row, "LOGIN_REWARD_15");
		LOGIN_REWARD_[15] =   	table.GetData(row, "LOGIN_REWARD_16");
		LOGIN_REWARD_[16] =   	table.GetData(row, "LOGIN_REWARD_17");
		LOGIN_REWARD_[17] =   	table.GetData(row, "LOGIN_REWARD_18");
		LOGIN_REWARD_[18] =   	table.GetData(row, "LOGIN_REWARD_19");
		LOGIN_REWARD_[19] =   	table.GetData(row, "LOGIN_REWARD_20");
		LOGIN_REWARD_[20] =   	table.GetData(row, "LOGIN_REWARD_21");
		LOGIN_REWARD_[21] =   	table.GetData(row, "LOGIN_REWARD_22");
		LOGIN_REWARD_[22] =   	table.GetData(row, "LOGIN_REWARD_23");
		LOGIN_REWARD_[23] =   	table.GetData(row, "LOGIN_REWARD_24");
		LOGIN_REWARD_[24] =   	table.GetData(row, "LOGIN_REWARD_25");
		LOGIN_REWARD_[25] =   	table.GetData(row, "LOGIN_REWARD_26");
		LOGIN_REWARD_[26] =   	table.GetData(row, "LOGIN_REWARD_27");
		LOGIN_REWARD_[27] =   	table.GetData(row, "LOGIN_REWARD_28");
		LOGIN_REWARD_[28] =   	table.GetData(row, "LOGIN_REWARD_29");
		LOGIN_REWARD_[29] =   	table.GetData(row, "LOGIN_REWARD_30");
		// Slot 0 here pairs with LOGIN_REWARD_[0] and LOGIN_REWARD_LEVEL_[0], because all three
		// read columns ending in 01.
		LOGIN_REWARD_VALUE_[0] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_01")));
		LOGIN_REWARD_VALUE_[1] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_02")));
		LOGIN_REWARD_VALUE_[2] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_03")));
		LOGIN_REWARD_VALUE_[3] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_04")));
		LOGIN_REWARD_VALUE_[4] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_05")));
		LOGIN_REWARD_VALUE_[5] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_06")));
		LOGIN_REWARD_VALUE_[6] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_07")));
		LOGIN_REWARD_VALUE_[7] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_08")));
		LOGIN_REWARD_VALUE_[8] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_09")));
		LOGIN_REWARD_VALUE_[9] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_10")));
		LOGIN_REWARD_VALUE_[10] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_11")));
		LOGIN_REWARD_VALUE_[11] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_12")));
		LOGIN_REWARD_VALUE_[12] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_13")));
		LOGIN_REWARD_VALUE_[13] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_14")));
		LOGIN_REWARD_VALUE_[14] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_15")));
		LOGIN_REWARD_VALUE_[15] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_16")));
		LOGIN_REWARD_VALUE_[16] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_17")));
		LOGIN_REWARD_VALUE_[17] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_18")));
		LOGIN_REWARD_VALUE_[18] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_19")));
		LOGIN_REWARD_VALUE_[19] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_20")));
		LOGIN_REWARD_VALUE_[20] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_21")));
		LOGIN_REWARD_VALUE_[21] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_22")));
		LOGIN_REWARD_VALUE_[22] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_23")));
		LOGIN_REWARD_VALUE_[23] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_24")));
		LOGIN_REWARD_VALUE_[24] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_25")));
		LOGIN_REWARD_VALUE_[25] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_26")));
		LOGIN_REWARD_VALUE_[26] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_27")));
		LOGIN_REWARD_VALUE_[27] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_28")));
		LOGIN_REWARD_VALUE_[28] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_29")));
		LOGIN_REWARD_VALUE_[29] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_VALUE_30")));
		// Final block. A failure on LOGIN_REWARD_LEVEL_15, for example, leaves slots 0 to 13 of
		// this array from the new row and slots 14 to 29 from before the call.
		LOGIN_REWARD_LEVEL_[0] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_01")));
		LOGIN_REWARD_LEVEL_[1] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_02")));
		LOGIN_REWARD_LEVEL_[2] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_03")));
		LOGIN_REWARD_LEVEL_[3] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_04")));
		LOGIN_REWARD_LEVEL_[4] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_05")));
		LOGIN_REWARD_LEVEL_[5] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_06")));
		LOGIN_REWARD_LEVEL_[6] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_07")));
		LOGIN_REWARD_LEVEL_[7] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_08")));
		LOGIN_REWARD_LEVEL_[8] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_09")));
		LOGIN_REWARD_LEVEL_[9] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_10")));
		LOGIN_REWARD_LEVEL_[10] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_11")));
		LOGIN_REWARD_LEVEL_[11] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_12")));
		LOGIN_REWARD_LEVEL_[12] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_13")));
		LOGIN_REWARD_LEVEL_[13] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_14")));
		LOGIN_REWARD_LEVEL_[14] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_15")));
		LOGIN_REWARD_LEVEL_[15] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_16")));
		LOGIN_REWARD_LEVEL_[16] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_17")));
		LOGIN_REWARD_LEVEL_[17] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_18")));
		LOGIN_REWARD_LEVEL_[18] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_19")));
		LOGIN_REWARD_LEVEL_[19] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_20")));
		LOGIN_REWARD_LEVEL_[20] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_21")));
		LOGIN_REWARD_LEVEL_[21] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_22")));
		LOGIN_REWARD_LEVEL_[22] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_23")));
		LOGIN_REWARD_LEVEL_[23] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_24")));
		LOGIN_REWARD_LEVEL_[24] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_25")));
		LOGIN_REWARD_LEVEL_[25] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_26")));
		LOGIN_REWARD_LEVEL_[26] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_27")));
		LOGIN_REWARD_LEVEL_[27] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_28")));
		LOGIN_REWARD_LEVEL_[28] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_29")));
		// This is the last assignment in Load; once it runs, the whole object reflects the given
		// row.
		LOGIN_REWARD_LEVEL_[29] =  (DSInt)(int.Parse(table.GetData(row, "LOGIN_REWARD_LEVEL_30")));
	}
}
