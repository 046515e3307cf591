/*
 * Holds one row of a pet skill group table, which Load fills from a DSTable row by column name.
 * NAME is upper-cased as it is read, while the other string columns are kept exactly as they
 * appear.
 */
using UnityEngine;
using System;

public class Pet_Skill_Group_Data
{	
	public DSInt ID;
	public string NAME;	//PK
	public string SLOT;
	public DSInt CHAIN_RATE;
	public DSInt COUNTER_RATE;
	public string SKILL;
	/// <summary>
	/// Twenty-four entries, four per tier for tiers 1 to 6: column SKILL_TIERt_k lands at index
	/// (t-1)*4+k, so SKILL_TIER3_2 goes to index 10. Load fills every index.
	/// </summary>
	public string[] SKILL_TIER_ADJ = new string[24];
	
	public Pet_Skill_Group_Data(){}
	public void Load(DSTable table, int row)
	{
		// int.Parse throws on text that is not a whole number or lies outside the int range, so
		// one bad numeric cell aborts the load of this row and of whatever called it.
		ID = int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME").ToUpper();
		SLOT = table.GetData(row, "SLOT");
		CHAIN_RATE = int.Parse(table.GetData(row, "CHAIN_RATE"));
		COUNTER_RATE = int.Parse(table.GetData(row, "COUNTER_RATE"));
		SKILL = table.GetData(row, "SKILL");
		SKILL_TIER_ADJ[0] = table.GetData(row, "SKILL_TIER1_0");
		SKILL_TIER_ADJ[1] = table.GetData(row, "SKILL_TIER1_1");
		SKILL_TIER_ADJ[2] = table.GetData(row, "SKILL_TIER1_2");
		SKILL_TIER_ADJ[3] = table.GetData(row, "SKILL_TIER1_3");
		SKILL_TIER_ADJ[4] = table.GetData(row, "SKILL_TIER2_0");
		SKILL_TIER_ADJ[5] = table.GetData(row, "SKILL_TIER2_1");
		SKILL_TIER_ADJ[6] = table.GetData(row, "SKILL_TIER2_2");
		SKILL_TIER_ADJ[7] = table.GetData(row, "SKILL_TIER2_3");
		SKILL_TIER_ADJ[8] = table.GetData(row, "SKILL_TIER3_0");
		SKILL_TIER_ADJ[9] = table.GetData(row, "SKILL_TIER3_1");
		SKILL_TIER_ADJ[10] = table.GetData(row, "SKILL_TIER3_2");
		SKILL_TIER_ADJ[11] = table.GetData(row, "SKILL_TIER3_3");
		SKILL_TIER_ADJ[12] = table.GetData(row, "SKILL_TIER4_0");
		SKILL_TIER_ADJ[13] = table.GetData(row, "SKILL_TIER4_1");
		SKILL_TIER_ADJ[14] = table.GetData(row, "SKILL_TIER4_2");
		SKILL_TIER_ADJ[15] = table.GetData(row, "SKILL_TIER4_3");
		SKILL_TIER_ADJ[16] = table.GetData(row, "SKILL_TIER5_0");
		SKILL_TIER_ADJ[17] = table.GetData(row, "SKILL_TIER5_1");
		SKILL_TIER_ADJ[18] = table.GetData(row, "SKILL_TIER5_2");
		SKILL_TIER_ADJ[19] = table.GetData(row, "SKILL_TIER5_3");
		SKILL_TIER_ADJ[20] = table.GetData(row, "SKILL_TIER6_0");
		SKILL_TIER_ADJ[21] = table.GetData(row, "SKILL_TIER6_1");
		SKILL_TIER_ADJ[22] = table.GetData(row, "SKILL_TIER6_2");
		SKILL_TIER_ADJ[23] = table.GetData(row, "SKILL_TIER6_3");
	}
}
