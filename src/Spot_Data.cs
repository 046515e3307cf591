/*
 * Holds one parsed row of a spot table sheet. Load reads each column of a given DSTable row by its
 * header name. It converts numeric columns with int.Parse into DSInt fields, upper-cases NAME and
 * copies each numbered group of columns into a fixed-size array. A Spot_Data is constructed first
 * and then filled by Load. The arrays are allocated by the field initializers and Load only writes
 * their elements, so the same array instances are reused if Load runs again.
 */
using System;
using UnityEngine;

public class Spot_Data
{
	/// <summary>
	/// Numeric fields are assigned straight from int.Parse results, so DSInt must accept an
	/// implicit conversion from int.
	/// </summary>
	public DSInt ID;
	/// <summary>
	/// Load stores this upper-cased, so any comparison against it needs an upper-case value.
	/// </summary>
	public string NAME;
	public string STRING_NAME;
	public string REQUIRE_STAGE;
	public string SPOT_ICON;
	public DSInt COORDINATE_X;
	public DSInt COORDINATE_Y;
	public DSInt ROUND;
	public DSInt RESET;
	public DSInt BOSS_STAGE;
	public DSInt MAP_INDEX;
	public DSInt SPOT_LOOP_RANDOM;
	public string SPOT_LOOP_STRING;
	public string SPOT_LOOP_REWARD;
	public DSInt SPOT_LOOP_VALUE;
	public DSInt SPOT_LOOP_LEVEL;
	public DSInt SPOT_INDEX;
	public string RAID;
	public DSInt EVENT;
	public string HELP_URL;
	/// <summary>
	/// Sixteen slots filled from columns STAGE_01 through STAGE_16. Index i holds column number
	/// i+1, written as a two-digit suffix after an underscore.
	/// </summary>
	public string[] STAGE = new string[16];
	/// <summary>
	/// The six ten-slot arrays below share one numbering. Index k is read from the column whose
	/// suffix is the two-digit number k+1 with no underscore, so index 0 comes from SPOT_REWARD01
	/// and index 9 from SPOT_REWARD10. Slot k of each array therefore belongs to the same numbered
	/// group of columns.
	/// </summary>
	public string[] SPOT_RANDOM_STRING = new string[10];
	public DSInt[] SPOT_REWARD_VALUE = new DSInt[10];
	public DSInt[] SPOT_REWARD_LEVEL = new DSInt[10];
	public DSInt[] SPOT_CLEAR_COUNT = new DSInt[10];
	public DSInt[] SPOT_RANDOM_REWARD = new DSInt[10];
	public string[] SPOT_REWARD = new string[10];
	/// <summary>
	/// Reads every column for the given row. Text columns are copied as returned and numeric ones
	/// go through int.Parse, which throws on non-numeric or out-of-range text such as "3000000000".
	/// If an exception is thrown partway through, the fields assigned before it have already been
	/// overwritten.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID = int.Parse(table.GetData(row, "ID"));
		// ToUpper applies the current culture's casing rules, and this upper-cased form is what
		// any lookup by name must match.
		NAME = table.GetData(row, "NAME").ToUpper();
		STRING_NAME = table.GetData(row, "STRING_NAME");
		REQUIRE_STAGE = table.GetData(row, "REQUIRE_STAGE");
		SPOT_ICON = table.GetData(row, "SPOT_ICON");
		COORDINATE_X = int.Parse(table.GetData(row, "COORDINATE_X"));
		COORDINATE_Y = int.Parse(table.GetData(row, "COORDINATE_Y"));
		ROUND = int.Parse(table.GetData(row, "ROUND"));
		RESET = int.Parse(table.GetData(row, "RESET"));
		BOSS_STAGE = int.Parse(table.GetData(row, "BOSS_STAGE"));
		MAP_INDEX = int.Parse(table.GetData(row, "MAP_INDEX"));
		SPOT_LOOP_RANDOM = int.Parse(table.GetData(row, "SPOT_LOOP_RANDOM"));
		SPOT_LOOP_STRING = table.GetData(row, "SPOT_LOOP_STRING");
		SPOT_LOOP_REWARD = table.GetData(row, "SPOT_LOOP_REWARD");
		SPOT_LOOP_VALUE = int.Parse(table.GetData(row, "SPOT_LOOP_VALUE"));
		SPOT_LOOP_LEVEL = int.Parse(table.GetData(row, "SPOT_LOOP_LEVEL"));
		SPOT_INDEX = int.Parse(table.GetData(row, "SPOT_INDEX"));
		RAID = table.GetData(row, "RAID");
		EVENT = int.Parse(table.GetData(row, "EVENT"));
		HELP_URL = table.GetData(row, "HELP_URL");
		// The indices are fixed, so each array must keep at least the length its initializer gives
		// it. A shorter array makes these writes throw IndexOutOfRangeException.
		STAGE[0] = table.GetData(row, "STAGE_01");
		STAGE[1] = table.GetData(row, "STAGE_02");
		STAGE[2] = table.GetData(row, "STAGE_03");
		STAGE[3] = table.GetData(row, "STAGE_04");
		STAGE[4] = table.GetData(row, "STAGE_05");
		STAGE[5] = table.GetData(row, "STAGE_06");
		STAGE[6] = table.GetData(row, "STAGE_07");
		STAGE[7] = table.GetData(row, "STAGE_08");
		STAGE[8] = table.GetData(row, "STAGE_09");
		STAGE[9] = table.GetData(row, "STAGE_10");
		STAGE[10] = table.GetData(row, "STAGE_11");
		STAGE[11] = table.GetData(row, "STAGE_12");
		STAGE[12] = table.GetData(row, "STAGE_13");
		STAGE[13] = table.GetData(row, "STAGE_14");
		STAGE[14] = table.GetData(row, "STAGE_15");
		STAGE[15] = table.GetData(row, "STAGE_16");
		SPOT_RANDOM_STRING[0] = table.GetData(row, "SPOT_RANDOM_STRING01");
		SPOT_RANDOM_STRING[1] = table.GetData(row, "SPOT_RANDOM_STRING02");
		SPOT_RANDOM_STRING[2] = table.GetData(row, "SPOT_RANDOM_STRING03");
		SPOT_RANDOM_STRING[3] = table.GetData(row, "SPOT_RANDOM_STRING04");
		SPOT_RANDOM_STRING[4] = table.GetData(row, "SPOT_RANDOM_STRING05");
		SPOT_RANDOM_STRING[5] = table.GetData(row, "SPOT_RANDOM_STRING06");
		SPOT_RANDOM_STRING[6] = table.GetData(row, "SPOT_RANDOM_STRING07");
		SPOT_RANDOM_STRING[7] = table.GetData(row, "SPOT_RANDOM_STRING08");
		SPOT_RANDOM_STRING[8] = table.GetData(row, "SPOT_RANDOM_STRING09");
		SPOT_RANDOM_STRING[9] = table.GetData(row, "SPOT_RANDOM_STRING10");
		// If any one of the ten columns in a numeric group holds text int.Parse rejects, the whole
		// Load fails, because int.Parse has no fallback value.
		SPOT_REWARD_VALUE[0] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE01"));
		SPOT_REWARD_VALUE[1] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE02"));
		SPOT_REWARD_VALUE[2] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE03"));
		SPOT_REWARD_VALUE[3] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE04"));
		SPOT_REWARD_VALUE[4] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE05"));
		SPOT_REWARD_VALUE[5] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE06"));
		SPOT_REWARD_VALUE[6] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE07"));
		SPOT_REWARD_VALUE[7] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE08"));
		SPOT_REWARD_VALUE[8] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE09"));
		SPOT_REWARD_VALUE[9] = int.Parse(table.GetData(row, "SPOT_REWARD_VALUE10"));
		SPOT_REWARD_LEVEL[0] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL01"));
		SPOT_REWARD_LEVEL[1] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL02"));
		SPOT_REWARD_LEVEL[2] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL03"));
		SPOT_REWARD_LEVEL[3] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL04"));
		SPOT_REWARD_LEVEL[4] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL05"));
		SPOT_REWARD_LEVEL[5] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL06"));
		SPOT_REWARD_LEVEL[6] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL07"));
		SPOT_REWARD_LEVEL[7] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL08"));
		SPOT_REWARD_LEVEL[8] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL09"));
		SPOT_REWARD_LEVEL[9] = int.Parse(table.GetData(row, "SPOT_REWARD_LEVEL10"));
		SPOT_CLEAR_COUNT[0] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT01"));
		SPOT_CLEAR_COUNT[1] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT02"));
		SPOT_CLEAR_COUNT[2] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT03"));
		SPOT_CLEAR_COUNT[3] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT04"));
		SPOT_CLEAR_COUNT[4] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT05"));
		SPOT_CLEAR_COUNT[5] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT06"));
		SPOT_CLEAR_COUNT[6] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT07"));
		SPOT_CLEAR_COUNT[7] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT08"));
		SPOT_CLEAR_COUNT[8] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT09"));
		SPOT_CLEAR_COUNT[9] = int.Parse(table.GetData(row, "SPOT_CLEAR_COUNT10"));
		SPOT_RANDOM_REWARD[0] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD01"));
		SPOT_RANDOM_REWARD[1] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD02"));
		SPOT_RANDOM_REWARD[2] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD03"));
		SPOT_RANDOM_REWARD[3] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD04"));
		SPOT_RANDOM_REWARD[4] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD05"));
		SPOT_RANDOM_REWARD[5] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD06"));
		SPOT_RANDOM_REWARD[6] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD07"));
		SPOT_RANDOM_REWARD[7] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD08"));
		SPOT_RANDOM_REWARD[8] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD09"));
		SPOT_RANDOM_REWARD[9] = int.Parse(table.GetData(row, "SPOT_RANDOM_REWARD10"));
		// SPOT_REWARD is kept as text, while SPOT_RANDOM_REWARD above is parsed as numbers, so the
		// two ten-slot reward groups hold different kinds of value.
		SPOT_REWARD[0] = table.GetData(row, "SPOT_REWARD01");
		SPOT_REWARD[1] = table.GetData(row, "SPOT_REWARD02");
		SPOT_REWARD[2] = table.GetData(row, "SPOT_REWARD03");
		SPOT_REWARD[3] = table.GetData(row, "SPOT_REWARD04");
		SPOT_REWARD[4] = table.GetData(row, "SPOT_REWARD05");
		SPOT_REWARD[5] = table.GetData(row, "SPOT_REWARD06");
		SPOT_REWARD[6] = table.GetData(row, "SPOT_REWARD07");
		SPOT_REWARD[7] = table.GetData(row, "SPOT_REWARD08");
		SPOT_REWARD[8] = table.GetData(row, "SPOT_REWARD09");
		SPOT_REWARD[9] = table.GetData(row, "SPOT_REWARD10");
	}
};
