/*
 * Builds an in-memory lookup of the rows of a named table resource, one Pet_Set_Data per row, and
 * answers equality queries over their columns. Create loads the DSTable through ResourceMgr, has
 * each row parse itself with Pet_Set_Data.Load, and stores it in rowsByID keyed by ID. Each
 * SelectBy method then scans every stored row and returns those whose one column equals the given
 * value. Callers need Create, not the empty constructor, to get a filled table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Pet_Set_Table
{
	/// <summary>
	/// Keyed by each row's ID and holding only the first row seen for each ID, so its values are
	/// exactly the rows any SelectBy method can return.
	/// </summary>
	public Dictionary<int, Pet_Set_Data> rowsByID = new Dictionary<int, Pet_Set_Data>();

	public Pet_Set_Table ()
	{
	}

	/// <summary>
	/// Reads the table named tableName and returns a new instance on each call; nothing is cached
	/// here. If LoadData returns something other than a DSTable, the as cast yields null and the
	/// GetNumRows call throws NullReferenceException.
	/// </summary>
	public static Pet_Set_Table Create(string tableName)
	{
		Pet_Set_Table table = new Pet_Set_Table();

		Pet_Set_Data rowData;

		DSTable dS_table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		for( int row = 0, rowCount = dS_table.GetNumRows(); row < rowCount; ++row )
		{
			rowData = new Pet_Set_Data();
			// A row is parsed in full before its ID is checked, so a parse failure in any row,
			// duplicate or not, aborts the whole Create.
			rowData.Load( dS_table, row );

			// Duplicate IDs keep the first row: if rows 0 and 4 both have ID 7, row 0 is stored
			// and row 4 is dropped. The skip also keeps Dictionary.Add from throwing
			// ArgumentException on the repeated key.
			if( table.rowsByID.ContainsKey( rowData.ID ) == true )
				continue;
			table.rowsByID.Add( rowData.ID, rowData );
		}

		return table;
	}

	/// <summary>
	/// Scans every row rather than looking up rowsByID, but because the keys are unique IDs the
	/// result holds at most one row; an unknown ID gives an empty list.
	/// </summary>
	public List<Pet_Set_Data> SelectByID(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.ID == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Like the other SelectBy methods, returns a new list in dictionary enumeration order and
	/// never null. String columns match with ==, which is ordinal and case-sensitive, and a null
	/// val matches rows whose column is null.
	/// </summary>
	public List<Pet_Set_Data> SelectByNAME(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.NAME == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectBySTRING(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.STRING == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectBySTRING_DESC(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.STRING_DESC == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// INDEX is not a key, so several rows can share a value, and all of them are returned.
	/// </summary>
	public List<Pet_Set_Data> SelectByINDEX(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.INDEX == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByREPLACE_SKILL_SLOT(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.REPLACE_SKILL_SLOT == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByREPLACE_SKILL_GROUP(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.REPLACE_SKILL_GROUP == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Each SelectBy call walks the whole dictionary, so its cost grows with the row count on every
	/// query.
	/// </summary>
	public List<Pet_Set_Data> SelectByDF_GAIN_ADJ(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.DF_GAIN_ADJ == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByMAX_DF(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.MAX_DF == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPVP_ATK_ADJ(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PVP_ATK_ADJ == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPVP_DEF_ADJ(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PVP_DEF_ADJ == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByREC_SET(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.REC_SET == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// The PET_LEADER column is stored in PET_GROUP slot 0, so this filters on PET_GROUP[0].
	/// </summary>
	public List<Pet_Set_Data> SelectByPET_LEADER(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GROUP[0] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// PET_SET_GROUP_01 through _05 map to PET_GROUP slots 1 through 5, the same order in which
	/// Pet_Set_Data.Load fills them.
	/// </summary>
	public List<Pet_Set_Data> SelectByPET_SET_GROUP_01(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GROUP[1] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_SET_GROUP_02(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GROUP[2] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_SET_GROUP_03(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GROUP[3] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_SET_GROUP_04(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GROUP[4] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_SET_GROUP_05(string val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GROUP[5] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// PET_GRADE0 through PET_GRADE5 map one to one onto PET_GRADE slots 0 through 5.
	/// </summary>
	public List<Pet_Set_Data> SelectByPET_GRADE0(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GRADE[0] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_GRADE1(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GRADE[1] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_GRADE2(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GRADE[2] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_GRADE3(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GRADE[3] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Set_Data> SelectByPET_GRADE4(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GRADE[4] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Last grade filter. A new column in Pet_Set_Data needs its own Load line and, if it must be
	/// queryable, another method with this same scan shape.
	/// </summary>
	public List<Pet_Set_Data> SelectByPET_GRADE5(int val)
	{
		List<Pet_Set_Data> resultList = new List<Pet_Set_Data>();
		foreach(KeyValuePair<int, Pet_Set_Data> pair in rowsByID)	
		{
			if(pair.Value.PET_GRADE[5] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

}
