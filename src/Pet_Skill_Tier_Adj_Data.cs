/*
 * Holds one row of a pet skill tier adjustment table, read by Load with NAME upper-cased and each
 * level column parsed as an integer.
 */
using UnityEngine;
using System;

public class Pet_Skill_Tier_Adj_Data
{	
	public DSInt ID;
	public string NAME;	//PK
	/// <summary>
	/// Index 0 holds column LV1, and index n from 1 to 8 holds LV(n*10), so LV[4] comes from LV40.
	/// </summary>
	public DSInt[] LV = new DSInt[9];
	
	public Pet_Skill_Tier_Adj_Data(){}
	public void Load(DSTable table, int row)
	{
		ID = int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME").ToUpper();
		LV[0] = int.Parse(table.GetData(row, "LV1"));
		LV[1] = int.Parse(table.GetData(row, "LV10"));
		LV[2] = int.Parse(table.GetData(row, "LV20"));
		LV[3] = int.Parse(table.GetData(row, "LV30"));
		LV[4] = int.Parse(table.GetData(row, "LV40"));
		LV[5] = int.Parse(table.GetData(row, "LV50"));
		LV[6] = int.Parse(table.GetData(row, "LV60"));
		LV[7] = int.Parse(table.GetData(row, "LV70"));
		LV[8] = int.Parse(table.GetData(row, "LV80"));
	}
}
