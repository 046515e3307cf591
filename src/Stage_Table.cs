/*
 * Loads the stage sheet into a dictionary keyed by upper-cased stage NAME and offers one filter
 * method per column. Create asks ResourceMgr for the named table, builds a Stage_Data for each row
 * through Load and keeps the first row for each name. Each SelectBy method then walks every stored
 * row and compares one field with the argument. It returns a fresh list of matches, which is empty
 * when none match. Numeric filters compare through an (int) cast of the DSInt field, and text
 * filters use ordinal, case-sensitive string equality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Stage_Table
{
	/// <summary>
	/// The key is NAME after Load has upper-cased it. Two sheet rows whose names differ only in
	/// case therefore collide, and only the first one is kept.
	/// </summary>
	public Dictionary<string, Stage_Data> rowsByNAME = new Dictionary<string, Stage_Data>();
	public static Stage_Table Create(string tableName)
	{
		Stage_Table table = new Stage_Table();
		// The as operator yields null when the loaded resource is not a DSTable. In that case the
		// GetNumRows call below throws NullReferenceException rather than a cast error.
		DSTable DsTable = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int rowCount = DsTable.GetNumRows();
		// Rows are read in sheet order, and that order decides which of several rows with the same
		// name is kept.
		for (int i = 0; i < rowCount; ++i)
		{
			Stage_Data row = new Stage_Data();
			row.Load(DsTable, i);
			// A duplicate name is skipped rather than passed to Add, which would throw
			// ArgumentException. For example, if rows 3 and 7 are both named "A1", only row 3's
			// data is kept.
			if (table.rowsByNAME.ContainsKey(row.NAME) == true)
			{
				continue;
			}
			table.rowsByNAME.Add(row.NAME, row);
		}
		return table;
	}
	/// <summary>
	/// IDs are not keys here, so several rows may share an ID, and all of them are returned.
	/// </summary>
	public List<Stage_Data> SelectByID(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.ID == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	/// <summary>
	/// The keys equal the stored NAME values, so this yields at most one row, and only for an
	/// upper-case argument. A row loaded from "forest_01" is stored as "FOREST_01", so
	/// SelectByNAME("forest_01") returns an empty list.
	/// </summary>
	public List<Stage_Data> SelectByNAME(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.NAME == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	/// <summary>
	/// STRING_NAME is kept exactly as read, without the upper-casing applied to NAME, so this match
	/// is exact.
	/// </summary>
	public List<Stage_Data> SelectBySTRING_NAME(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.STRING_NAME == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectBySPAWN_DATA(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.SPAWN_DATA == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	/// <summary>
	/// Each numeric filter casts the DSInt field to int before comparing, so the argument must be
	/// the plain parsed number from the sheet.
	/// </summary>
	public List<Stage_Data> SelectByLEVEL(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.LEVEL == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByGOLD(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.GOLD == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByEXP(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.EXP == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByREQUIRE_PC(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.REQUIRE_PC == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByBOSS(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.BOSS == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByTERRAIN(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.TERRAIN == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByAMBIENT(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.AMBIENT == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectBySKYBOX(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.SKYBOX == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByTRAP(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.TRAP == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByCHEST(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.CHEST == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByBGM(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.BGM == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByLAST_STAGE(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.LAST_STAGE == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectBySHADOW(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.SHADOW == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByAIR_MAP(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.AIR_MAP == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByGRADE(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.GRADE == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByRECOMMEND_CLASS(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.RECOMMEND_CLASS == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByMAX_LEVEL(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.MAX_LEVEL == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByRECOMMEND_RANK(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.RECOMMEND_RANK == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectBySTAMINA_COST(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.STAMINA_COST == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByREWARD_ICON(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.REWARD_ICON == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByBANNER(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.BANNER == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByRAID_POINT(int val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if ((int)item.Value.RAID_POINT == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	/// <summary>
	/// SelectByMERCENARY1 through SelectByMERCENARY5 test array slots 0 through 4, which hold
	/// columns MERCENARY1 to MERCENARY5. The number in each method name is one more than the index
	/// it uses.
	/// </summary>
	public List<Stage_Data> SelectByMERCENARY1(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.MERCENARY[0] == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByMERCENARY2(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.MERCENARY[1] == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByMERCENARY3(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.MERCENARY[2] == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByMERCENARY4(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.MERCENARY[3] == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<Stage_Data> SelectByMERCENARY5(string val)
	{
		List<Stage_Data> rows = new List<Stage_Data>();
		foreach (var item in rowsByNAME)
		{
			if (item.Value.MERCENARY[4] == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
}

/// <summary>
/// One stage row. Its fields are public and only Load fills them, so a Stage_Data made without
/// calling Load has unset fields, apart from MERCENARY, which exists but holds nulls.
/// </summary>
public class Stage_Data
{
	public DSInt ID;
	public string NAME;
	public string STRING_NAME;
	public string SPAWN_DATA;
	public DSInt LEVEL;
	public DSInt GOLD;
	public DSInt EXP;
	public DSInt REQUIRE_PC;
	public string BOSS;
	public string TERRAIN;
	public string AMBIENT;
	public string SKYBOX;
	public string TRAP;
	public string CHEST;
	public string BGM;
	public DSInt LAST_STAGE;
	public string SHADOW;
	public DSInt AIR_MAP;
	public DSInt GRADE;
	public string RECOMMEND_CLASS;
	public DSInt MAX_LEVEL;
	public string RECOMMEND_RANK;
	public DSInt STAMINA_COST;
	public string REWARD_ICON;
	public string BANNER;
	public DSInt RAID_POINT;
	/// <summary>
	/// Five slots, one per column MERCENARY1 to MERCENARY5. The SelectByMERCENARY methods index
	/// this array directly, so it must keep at least five entries.
	/// </summary>
	public string[] MERCENARY = new string[5];
	/// <summary>
	/// Parses one sheet row into these fields. Create does not catch exceptions, so any int.Parse
	/// failure on a numeric column aborts loading of the whole table.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID = int.Parse(table.GetData(row, "ID"));
		// Upper-casing here defines the dictionary key that Create uses, so SelectByNAME callers
		// and direct rowsByNAME lookups must pass upper-case names.
		NAME = table.GetData(row, "NAME").ToUpper();
		STRING_NAME = table.GetData(row, "STRING_NAME");
		SPAWN_DATA = table.GetData(row, "SPAWN_DATA");
		LEVEL = int.Parse(table.GetData(row, "LEVEL"));
		GOLD = int.Parse(table.GetData(row, "GOLD"));
		EXP = int.Parse(table.GetData(row, "EXP"));
		REQUIRE_PC = int.Parse(table.GetData(row, "REQUIRE_PC"));
		BOSS = table.GetData(row, "BOSS");
		TERRAIN = table.GetData(row, "TERRAIN");
		AMBIENT = table.GetData(row, "AMBIENT");
		SKYBOX = table.GetData(row, "SKYBOX");
		TRAP = table.GetData(row, "TRAP");
		CHEST = table.GetData(row, "CHEST");
		BGM = table.GetData(row, "BGM");
		LAST_STAGE = int.Parse(table.GetData(row, "LAST_STAGE"));
		SHADOW = table.GetData(row, "SHADOW");
		AIR_MAP = int.Parse(table.GetData(row, "AIR_MAP"));
		GRADE = int.Parse(table.GetData(row, "GRADE"));
		RECOMMEND_CLASS = table.GetData(row, "RECOMMEND_CLASS");
		MAX_LEVEL = int.Parse(table.GetData(row, "MAX_LEVEL"));
		RECOMMEND_RANK = table.GetData(row, "RECOMMEND_RANK");
		STAMINA_COST = int.Parse(table.GetData(row, "STAMINA_COST"));
		REWARD_ICON = table.GetData(row, "REWARD_ICON");
		BANNER = table.GetData(row, "BANNER");
		RAID_POINT = int.Parse(table.GetData(row, "RAID_POINT"));
		// These column names carry the slot number with no zero padding, while Spot_Data's
		// numbered columns are padded to two digits.
		MERCENARY[0] = table.GetData(row, "MERCENARY1");
		MERCENARY[1] = table.GetData(row, "MERCENARY2");
		MERCENARY[2] = table.GetData(row, "MERCENARY3");
		MERCENARY[3] = table.GetData(row, "MERCENARY4");
		MERCENARY[4] = table.GetData(row, "MERCENARY5");
	}
};
