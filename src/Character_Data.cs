/*
 * Loads one DSTable row into fields, parsing ID as an integer and keeping the other columns as
 * text.
 */
using System;

public class Character_Data
{
	public DSInt               ID ;
	public String              NAME ;
	public String              STRING ;
	public String              GENDER ;
	public String[]              ICON = new String[3];
	public String[]              PORTRAIT = new String[3];

	public Character_Data()
	{
	}

	public void Load(DSTable table, int row)
	{
		ID =               (DSInt)int.Parse (table.GetData (row, "ID"));
		NAME =              table.GetData (row, "NAME");
		STRING =            table.GetData (row, "STRING");
		GENDER =            table.GetData (row, "GENDER");

		// The ICON and PORTRAIT arrays take the WAR, ROG and MAG columns in that order, so index 0
		// is WAR, 1 is ROG and 2 is MAG.
		ICON[0] = table.GetData (row, "ICON_WAR");
		ICON[1] = table.GetData (row, "ICON_ROG");
		ICON[2] = table.GetData (row, "ICON_MAG");

		PORTRAIT[0] = table.GetData (row, "PORTRAIT_WAR");
		PORTRAIT[1] = table.GetData (row, "PORTRAIT_ROG");
		PORTRAIT[2] = table.GetData (row, "PORTRAIT_MAG");
	}
}
