/*
 * Copies one row of a loaded DSTable into typed fields. Each numeric column is parsed with
 * int.Parse and cast to DSInt, and each text column is kept as the string GetData returns.
 */
using System;

public class Arena_Data
{
	public DSInt               TIER ;
	public String              STRING ;
	public DSInt               RANK2_REQUIRE_POINT ;
	public DSInt               RANK3_REQUIRE_POINT ;
	public DSInt               RANK4_REQUIRE_POINT ;
	public DSInt               RANK5_REQUIRE_POINT ;
	public DSInt               NEXT_TIER_REQUIRE_POINT ;
	public String              TEXTURE_FEMALE ;
	public String              TEXTURE_MALE ;

	public Arena_Data()
	{
	}

	/// <summary>
	/// Reads columns by name from the given row. If a numeric cell is not valid integer text,
	/// int.Parse throws, and the fields assigned before that cell keep their new values.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		TIER =             (DSInt)int.Parse (table.GetData (row, "TIER"));
		STRING =            table.GetData (row, "STRING");
		RANK2_REQUIRE_POINT = (DSInt)int.Parse (table.GetData (row, "RANK2_REQUIRE_POINT"));
		RANK3_REQUIRE_POINT = (DSInt)int.Parse (table.GetData (row, "RANK3_REQUIRE_POINT"));
		RANK4_REQUIRE_POINT = (DSInt)int.Parse (table.GetData (row, "RANK4_REQUIRE_POINT"));
		RANK5_REQUIRE_POINT = (DSInt)int.Parse (table.GetData (row, "RANK5_REQUIRE_POINT"));
		NEXT_TIER_REQUIRE_POINT = (DSInt)int.Parse (table.GetData (row, "NEXT_TIER_REQUIRE_POINT"));
		TEXTURE_FEMALE =    table.GetData (row, "TEXTURE_FEMALE");
		TEXTURE_MALE =      table.GetData (row, "TEXTURE_MALE");

	}
}
