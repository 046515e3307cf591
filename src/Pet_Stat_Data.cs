/*
 * Holds one row of a pet stat table: an ID, an upper-cased NAME used as the key, a LV_BASE1/LV1
 * pair for level 1, and then a LV_BONUS/LV pair for each level from 10 to 80, all parsed as
 * integers.
 */
using UnityEngine;
using System;

public class Pet_Stat_Data
{	
	public DSInt ID;
	public string NAME;	//PK
	public DSInt LV_BASE1;
	public DSInt LV1;
	public DSInt LV_BONUS10;
	public DSInt LV10;
	public DSInt LV_BONUS20;
	public DSInt LV20;
	public DSInt LV_BONUS30;
	public DSInt LV30;
	public DSInt LV_BONUS40;
	public DSInt LV40;
	public DSInt LV_BONUS50;
	public DSInt LV50;
	public DSInt LV_BONUS60;
	public DSInt LV60;
	public DSInt LV_BONUS70;
	public DSInt LV70;
	public DSInt LV_BONUS80;
	public DSInt LV80;
	
	public Pet_Stat_Data(){}
	public void Load(DSTable table, int row)
	{
		// Each field is parsed with int.Parse, so an empty, non-numeric or out-of-range cell
		// throws and leaves the row partly filled, holding only the fields read before it.
		ID = int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME").ToUpper();
		LV_BASE1 = int.Parse(table.GetData(row, "LV_BASE1"));
		LV1 = int.Parse(table.GetData(row, "LV1"));
		LV_BONUS10 = int.Parse(table.GetData(row, "LV_BONUS10"));
		LV10 = int.Parse(table.GetData(row, "LV10"));
		LV_BONUS20 = int.Parse(table.GetData(row, "LV_BONUS20"));
		LV20 = int.Parse(table.GetData(row, "LV20"));
		LV_BONUS30 = int.Parse(table.GetData(row, "LV_BONUS30"));
		LV30 = int.Parse(table.GetData(row, "LV30"));
		LV_BONUS40 = int.Parse(table.GetData(row, "LV_BONUS40"));
		LV40 = int.Parse(table.GetData(row, "LV40"));
		LV_BONUS50 = int.Parse(table.GetData(row, "LV_BONUS50"));
		LV50 = int.Parse(table.GetData(row, "LV50"));
		LV_BONUS60 = int.Parse(table.GetData(row, "LV_BONUS60"));
		LV60 = int.Parse(table.GetData(row, "LV60"));
		LV_BONUS70 = int.Parse(table.GetData(row, "LV_BONUS70"));
		LV70 = int.Parse(table.GetData(row, "LV70"));
		LV_BONUS80 = int.Parse(table.GetData(row, "LV_BONUS80"));
		LV80 = int.Parse(table.GetData(row, "LV80"));
	}
}
