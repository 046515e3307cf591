/*
 * Holds one row of a pet stat adjustment table, keyed by TYPE, which Load upper-cases; the five
 * stat columns are parsed as integers and the two display strings are kept as read.
 */
using UnityEngine;
using System;

public class Pet_Stat_Adj_Data
{	
	public string TYPE;	//PK
	public string STRING_NAME;
	public DSInt ATK;
	public DSInt DEF;
	public DSInt HP;
	public DSInt ACC;
	public DSInt EVA;
	public string COLOR;
	
	public Pet_Stat_Adj_Data(){}
	public void Load(DSTable table, int row)
	{
		TYPE = table.GetData(row, "TYPE").ToUpper();
		STRING_NAME = table.GetData(row, "STRING_NAME");
		ATK = int.Parse(table.GetData(row, "ATK"));
		DEF = int.Parse(table.GetData(row, "DEF"));
		HP = int.Parse(table.GetData(row, "HP"));
		ACC = int.Parse(table.GetData(row, "ACC"));
		EVA = int.Parse(table.GetData(row, "EVA"));
		COLOR = table.GetData(row, "COLOR");
	}
}
