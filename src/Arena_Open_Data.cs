/*
 * Holds one DSTable row: GROUP is parsed to an integer, and the two banner columns and URL are
 * kept as text.
 */
using System;

public class Arena_Open_Data
{
	public DSInt               GROUP ;
	public String              OPEN_BANNER ;
	public String              CLOSE_BANNER ;
	public String              URL ;

	public Arena_Open_Data()
	{
	}

	public void Load(DSTable table, int row)
	{
		GROUP =            (DSInt)int.Parse (table.GetData (row, "GROUP"));
		OPEN_BANNER =       table.GetData (row, "OPEN_BANNER");
		CLOSE_BANNER =      table.GetData (row, "CLOSE_BANNER");
		URL =               table.GetData (row, "URL");
	}
}
