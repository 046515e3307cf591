/*
 * Holds one row of a monster group table: an integer ID, a name stored upper-cased, and ten
 * monster entries read from columns MONSTER1 to MONSTER10 into indices 0 to 9.
 */
using UnityEngine;


public class Monster_Group_Data
{
		public DSInt ID;
		public string NAME;
		public string[] MONSTER = new string[10];

	public void Load(DSTable table, int row)
	{
		ID = (DSInt)int.Parse(table.GetData(row, "ID"));
		// The group table keys on this upper-cased form and matches names against it.
		NAME = table.GetData(row, "NAME").ToUpper();
		MONSTER[0] = table.GetData(row, "MONSTER1");
		MONSTER[1] = table.GetData(row, "MONSTER2");
		MONSTER[2] = table.GetData(row, "MONSTER3");
		MONSTER[3] = table.GetData(row, "MONSTER4");
		MONSTER[4] = table.GetData(row, "MONSTER5");
		MONSTER[5] = table.GetData(row, "MONSTER6");
		MONSTER[6] = table.GetData(row, "MONSTER7");
		MONSTER[7] = table.GetData(row, "MONSTER8");
		MONSTER[8] = table.GetData(row, "MONSTER9");
		MONSTER[9] = table.GetData(row, "MONSTER10");
	}
}
