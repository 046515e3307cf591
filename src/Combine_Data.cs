/*
 * Loads one DSTable row: ID, TYPE, INDEX and GRADE are parsed as integers, and TITLE_STR is kept
 * as text.
 */
using System;

public class Combine_Data
{
	public DSInt               ID ;
	public DSInt               TYPE ;
	public DSInt               INDEX ;
	public String              TITLE_STR ;
	public DSInt               GRADE ;
	public DSInt[]              COL_ID = new DSInt[3];

	public Combine_Data()
	{
	}

	public void Load(DSTable table, int row)
	{
		ID =               (DSInt)int.Parse (table.GetData (row, "ID"));
		TYPE =             (DSInt)int.Parse (table.GetData (row, "TYPE"));
		INDEX =            (DSInt)int.Parse (table.GetData (row, "INDEX"));
		TITLE_STR =         table.GetData (row, "TITLE_STR");
		GRADE =            (DSInt)int.Parse (table.GetData (row, "GRADE"));
		// COL_ID gathers three integer columns by fixed slot: COL_WAR into 0, COL_ROG into 1 and
		// COL_MAG into 2. Each must parse, or Load throws.
		COL_ID[0] = (DSInt)int.Parse (table.GetData (row, "COL_WAR"));
		COL_ID[1] = (DSInt)int.Parse (table.GetData (row, "COL_ROG"));
		COL_ID[2] = (DSInt)int.Parse (table.GetData (row, "COL_MAG"));
	}
}
