/*
 * Holds one row of the mercenary sheet as typed fields. Load reads each column of a DSTable row by
 * name, parses ID, GRADE, TIER, RANK and BOSS with int.Parse before the DSInt cast, and stores the
 * rest as text.
 */
using UnityEngine;

//-----------------------------------------------
// Mercenary_Struct
//
// WorkSheet : GameInfo
// Desc		 : Mercenary data
//
//-----------------------------------------------
public class  Mercenary_Data
{
	public DSInt		ID;
	public string		NAME;
	public string		STRING_NAME;
	public string		STRING_DESC;
	public string		USAGE;
	public DSInt		GRADE;
	public string		SUB_GRADE;
	public DSInt		TIER;
	public DSInt		RANK;
	public string		ICON;
	public string		TEXTURE;
	public string		PRESET;
	public string		VOICE_SET;
	public DSInt		BOSS;

	public Mercenary_Data() {}
	/// <summary>
	/// Assigns fields in declaration order. If int.Parse fails on TIER, for example, ID through
	/// SUB_GRADE come from this row and the later fields stay unchanged.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID =  (DSInt)(int.Parse(table.GetData(row, "ID")));
		NAME					= table.GetData(row, "NAME");
		STRING_NAME				= table.GetData(row, "STRING_NAME");
		STRING_DESC				= table.GetData(row, "STRING_DESC");
		USAGE					= table.GetData(row, "USAGE");
		GRADE =  (DSInt)(int.Parse(table.GetData(row, "GRADE")));
		SUB_GRADE				= table.GetData(row, "SUB_GRADE");
		TIER =  (DSInt)(int.Parse(table.GetData(row, "TIER")));
		RANK =  (DSInt)(int.Parse(table.GetData(row, "RANK")));
		ICON					= table.GetData(row, "ICON");
		TEXTURE					= table.GetData(row, "TEXTURE");
		PRESET					= table.GetData(row, "PRESET");
		VOICE_SET				= table.GetData(row, "VOICE_SET");
		BOSS =  (DSInt)(int.Parse(table.GetData(row, "BOSS")));
	}
}
