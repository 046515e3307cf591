/// <summary>
/// Item_Refine table data.
/// </summary>
public class Item_Refine_Data
{
	/// <summary>
	/// Parsed from the LEVEL column; Item_Refine_Table uses it, cast to int, as the dictionary key.
	/// </summary>
	public DSInt	LEVEL;
	/// <summary>
	/// Each of the four arrays is indexed by column group: slot 0 is read from a COMMON_ column, 1
	/// from RARE_, 2 from LEGEND_ and 3 from UNIQUE_. For example, FEED_COST[2] holds
	/// LEGEND_FEED_COST.
	/// </summary>
	public DSInt[]	REQ_EXP	= new DSInt[4];
	public DSInt[]	FEED_EXP	= new DSInt[4];
	public DSInt[]	BASE_COST	= new DSInt[4];
	public DSInt[]	FEED_COST	= new DSInt[4];
	
	public Item_Refine_Data()
	{
	}
	
	/// <summary>
	/// Fills every field from one table row through int.Parse. A cell that isn't a valid integer
	/// throws, and any fields assigned before it keep their new values.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		LEVEL	= (DSInt)int.Parse(table.GetData(row, "LEVEL"));
		REQ_EXP[0]	= (DSInt)int.Parse(table.GetData(row, "COMMON_REQ_EXP"));
		REQ_EXP[1]	= (DSInt)int.Parse(table.GetData(row, "RARE_REQ_EXP"));
		REQ_EXP[2]	= (DSInt)int.Parse(table.GetData(row, "LEGEND_REQ_EXP"));
		REQ_EXP[3]	= (DSInt)int.Parse(table.GetData(row, "UNIQUE_REQ_EXP"));
		FEED_EXP[0]	= (DSInt)int.Parse(table.GetData(row, "COMMON_FEED_EXP"));
		FEED_EXP[1]	= (DSInt)int.Parse(table.GetData(row, "RARE_FEED_EXP"));
		FEED_EXP[2]	= (DSInt)int.Parse(table.GetData(row, "LEGEND_FEED_EXP"));
		FEED_EXP[3]	= (DSInt)int.Parse(table.GetData(row, "UNIQUE_FEED_EXP"));
		BASE_COST[0]	= (DSInt)int.Parse(table.GetData(row, "COMMON_BASE_COST"));
		BASE_COST[1]	= (DSInt)int.Parse(table.GetData(row, "RARE_BASE_COST"));
		BASE_COST[2]	= (DSInt)int.Parse(table.GetData(row, "LEGEND_BASE_COST"));
		BASE_COST[3]	= (DSInt)int.Parse(table.GetData(row, "UNIQUE_BASE_COST"));
		FEED_COST[0]	= (DSInt)int.Parse(table.GetData(row, "COMMON_FEED_COST"));
		FEED_COST[1]	= (DSInt)int.Parse(table.GetData(row, "RARE_FEED_COST"));
		FEED_COST[2]	= (DSInt)int.Parse(table.GetData(row, "LEGEND_FEED_COST"));
		FEED_COST[3]	= (DSInt)int.Parse(table.GetData(row, "UNIQUE_FEED_COST"));
	}
}
