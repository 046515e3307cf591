/*
 * Indexes Character_Data rows by ID and offers one linear search per column. Create must run
 * first: it loads the named resource as a DSTable, builds a Character_Data for each row and adds
 * it under its ID unless that ID is already present. Each SelectBy method walks the whole
 * dictionary and returns a fresh list of rows whose field equals the argument, or an empty list if
 * none do.
 */
using System;
using System.Collections.Generic;

public class Character_Table
{
	// ID로 검색
	public Dictionary<int, Character_Data> rowsByID = new Dictionary<int, Character_Data>();

	public Character_Table()
	{
	}

	public static Character_Table Create (string tableName)
	{
		Character_Table pTable = new Character_Table ();

		// The as cast yields null if the resource is not a DSTable, and the row loop below relies
		// on getting a real table.
		DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

		int rowNum = table.GetNumRows ();

		for(int i=0; i<rowNum; i++)
		{
			Character_Data buffer = new Character_Data();

			buffer.Load( table, i );

			// For duplicate IDs the first row wins. The later row is still fully parsed before it
			// is dropped, so its parse errors still surface.
			if( pTable.rowsByID.ContainsKey( (int)buffer.ID ) == true )
			{
				continue;
			}

			pTable.rowsByID.Add( (int)buffer.ID, buffer );
		}

		return pTable;
	}

	/// <summary>
	/// Because each key was taken from its row's ID, this scan returns at most one row, or an empty
	/// list for an unknown ID.
	/// </summary>
	public System.Collections.Generic.List<Character_Data> SelectByID(int val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.ID == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// Several rows can share a NAME, so this can return many rows. The string == test is exact and
	/// case-sensitive, and a null argument matches only rows whose NAME is null.
	/// </summary>
	public System.Collections.Generic.List<Character_Data> SelectByNAME(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.NAME == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Character_Data> SelectBySTRING(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.STRING == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Character_Data> SelectByGENDER(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.GENDER == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// The ICON and PORTRAIT searches map column names to array slots: WAR reads index 0, ROG index
	/// 1 and MAG index 2, the same order Character_Data.Load fills them.
	/// </summary>
	public System.Collections.Generic.List<Character_Data> SelectByICON_WAR(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.ICON[0] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Character_Data> SelectByICON_ROG(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.ICON[1] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Character_Data> SelectByICON_MAG(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.ICON[2] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Character_Data> SelectByPORTRAIT_WAR(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.PORTRAIT[0] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Character_Data> SelectByPORTRAIT_ROG(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.PORTRAIT[1] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// As with the other searches, results come in the dictionary's enumeration order, which
	/// nothing here sorts.
	/// </summary>
	public System.Collections.Generic.List<Character_Data> SelectByPORTRAIT_MAG(String val)
	{
		System.Collections.Generic.List<Character_Data> pList = new System.Collections.Generic.List<Character_Data>();

		foreach(KeyValuePair< int, Character_Data> _iter in rowsByID )
		{
			if( _iter.Value.PORTRAIT[2] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

}
