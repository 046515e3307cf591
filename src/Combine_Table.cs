/*
 * Indexes Combine_Data rows by ID after Create loads and parses the named table, dropping any row
 * whose ID was already seen. Each SelectBy method makes one pass over the stored rows and returns
 * a new list of those whose chosen field equals the argument. The three COL searches each test one
 * slot of COL_ID.
 */
using System;
using System.Collections.Generic;

public class Combine_Table
{
	// ID로 검색
	public Dictionary<int, Combine_Data> rowsByID = new Dictionary<int, Combine_Data>();

	public Combine_Table()
	{
	}

	public static Combine_Table Create (string tableName)
	{
		Combine_Table pTable = new Combine_Table ();

		// The resource is loaded through ResourceMgr.Instance and used as a DSTable, whose row
		// count sets how many rows are parsed.
		DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

		int rowNum = table.GetNumRows ();

		for(int i=0; i<rowNum; i++)
		{
			Combine_Data buffer = new Combine_Data();

			buffer.Load( table, i );

			// For duplicate IDs the first row wins: IDs 7, 7, 8 store two rows, the earlier 7 and
			// the 8.
			if( pTable.rowsByID.ContainsKey( (int)buffer.ID ) == true )
			{
				continue;
			}

			pTable.rowsByID.Add( (int)buffer.ID, buffer );
		}

		return pTable;
	}

	/// <summary>
	/// Since keys come from ID, this returns zero or one row.
	/// </summary>
	public System.Collections.Generic.List<Combine_Data> SelectByID(int val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.ID == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// TYPE, INDEX and GRADE are ordinary columns, so each of these searches can return several
	/// rows.
	/// </summary>
	public System.Collections.Generic.List<Combine_Data> SelectByTYPE(int val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.TYPE == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Combine_Data> SelectByINDEX(int val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.INDEX == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// TITLE_STR matching is exact string equality, case included.
	/// </summary>
	public System.Collections.Generic.List<Combine_Data> SelectByTITLE_STR(String val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.TITLE_STR == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Combine_Data> SelectByGRADE(int val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.GRADE == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// SelectByCOL_WAR tests COL_ID[0], the slot Load fills from the COL_WAR column. COL_ROG and
	/// COL_MAG follow as slots 1 and 2.
	/// </summary>
	public System.Collections.Generic.List<Combine_Data> SelectByCOL_WAR(int val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.COL_ID[0] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Combine_Data> SelectByCOL_ROG(int val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.COL_ID[1] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// Each row is visited once, so it appears at most once per result, and only slot 2 is checked
	/// here.
	/// </summary>
	public System.Collections.Generic.List<Combine_Data> SelectByCOL_MAG(int val)
	{
		System.Collections.Generic.List<Combine_Data> pList = new System.Collections.Generic.List<Combine_Data>();

		foreach(KeyValuePair< int, Combine_Data> _iter in rowsByID )
		{
			if( _iter.Value.COL_ID[2] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

}
