/*
 * Holds one row of a monster dialogue group table: an integer ID, a name, three integer rates, and
 * three text lines each for encounter, monster death and player death. Load fills every field from
 * one DSTable row, parsing the numeric columns and copying the text columns unchanged.
 */
using UnityEngine;


public class Monster_Dialogue_Group_Data
{
		public DSInt ID;
		public string NAME;
		public DSInt DIALOGUE_ENCOUNTER_RATE;
		public DSInt DIALOGUE_MOB_DIE_RATE;
		public DSInt DIALOGUE_PC_DIE_RATE;
		public string[] DIALOGUE_ENCOUNTER = new string[3];
		public string[] DIALOGUE_MOB_DIE = new string[3];
		public string[] DIALOGUE_PC_DIE = new string[3];

	public void Load(DSTable table, int row)
	{
		// int.Parse throws on an empty or non-numeric cell, so each of the four numeric columns
		// must hold a whole number.
		ID = (DSInt)int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME");
		DIALOGUE_ENCOUNTER_RATE = (DSInt)int.Parse(table.GetData(row, "DIALOGUE_ENCOUNTER_RATE"));
		DIALOGUE_MOB_DIE_RATE = (DSInt)int.Parse(table.GetData(row, "DIALOGUE_MOB_DIE_RATE"));
		DIALOGUE_PC_DIE_RATE = (DSInt)int.Parse(table.GetData(row, "DIALOGUE_PC_DIE_RATE"));
		DIALOGUE_ENCOUNTER[0] = table.GetData(row, "DIALOGUE_ENCOUNTER1");
		DIALOGUE_ENCOUNTER[1] = table.GetData(row, "DIALOGUE_ENCOUNTER2");
		DIALOGUE_ENCOUNTER[2] = table.GetData(row, "DIALOGUE_ENCOUNTER3");
		DIALOGUE_MOB_DIE[0] = table.GetData(row, "DIALOGUE_MOB_DIE1");
		DIALOGUE_MOB_DIE[1] = table.GetData(row, "DIALOGUE_MOB_DIE2");
		DIALOGUE_MOB_DIE[2] = table.GetData(row, "DIALOGUE_MOB_DIE3");
		DIALOGUE_PC_DIE[0] = table.GetData(row, "DIALOGUE_PC_DIE1");
		DIALOGUE_PC_DIE[1] = table.GetData(row, "DIALOGUE_PC_DIE2");
		DIALOGUE_PC_DIE[2] = table.GetData(row, "DIALOGUE_PC_DIE3");
	}
}
