/*
 * Builds an in-memory index of Arena_Open_Data rows keyed by GROUP and answers searches on any
 * column. Create loads the named table through ResourceMgr, parses every row and keeps the first
 * row for each GROUP. The SelectBy methods then scan that dictionary and return new lists of
 * matching rows.
 */
using System;
using System.Collections.Generic;

public class Arena_Open_Table
{
	// GROUP로 검색
	public Dictionary<int, Arena_Open_Data> rowsByGROUP = new Dictionary<int, Arena_Open_Data>();

	public Arena_Open_Table()
	{
	}

	public static Arena_Open_Table Create (string tableName)
	{
		Arena_Open_Table pTable = new Arena_Open_Table ();

		DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

		int rowNum = table.GetNumRows ();

		for(int i=0; i<rowNum; i++)
		{
			Arena_Open_Data buffer = new Arena_Open_Data();

			buffer.Load( table, i );

			// A repeated GROUP is skipped rather than passed to Add, which would throw on the key.
			// For rows with GROUP 3, 5, 3, the table keeps the first 3 row and the 5 row.
			if( pTable.rowsByGROUP.ContainsKey( (int)buffer.GROUP ) == true )
			{
				continue;
			}

			pTable.rowsByGROUP.Add( (int)buffer.GROUP, buffer );
		}

		return pTable;
	}

	/// <summary>
	/// Scans every stored row instead of looking up the key, and returns an empty list when nothing
	/// matches. Since each key comes from its row's GROUP, at most one row should match.
	/// </summary>
	public System.Collections.Generic.List<Arena_Open_Data> SelectByGROUP(int val)
	{
		System.Collections.Generic.List<Arena_Open_Data> pList = new System.Collections.Generic.List<Arena_Open_Data>();

		foreach(KeyValuePair< int, Arena_Open_Data> _iter in rowsByGROUP )
		{
			if( _iter.Value.GROUP == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// String == compares text by value and is case-sensitive. Results come in the dictionary's
	/// enumeration order, which nothing here sorts.
	/// </summary>
	public System.Collections.Generic.List<Arena_Open_Data> SelectByOPEN_BANNER(String val)
	{
		System.Collections.Generic.List<Arena_Open_Data> pList = new System.Collections.Generic.List<Arena_Open_Data>();

		foreach(KeyValuePair< int, Arena_Open_Data> _iter in rowsByGROUP )
		{
			if( _iter.Value.OPEN_BANNER == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Arena_Open_Data> SelectByCLOSE_BANNER(String val)
	{
		System.Collections.Generic.List<Arena_Open_Data> pList = new System.Collections.Generic.List<Arena_Open_Data>();

		foreach(KeyValuePair< int, Arena_Open_Data> _iter in rowsByGROUP )
		{
			if( _iter.Value.CLOSE_BANNER == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Arena_Open_Data> SelectByURL(String val)
	{
		System.Collections.Generic.List<Arena_Open_Data> pList = new System.Collections.Generic.List<Arena_Open_Data>();

		foreach(KeyValuePair< int, Arena_Open_Data> _iter in rowsByGROUP )
		{
			if( _iter.Value.URL == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

}
