/*
 * Builds a lookup of Collection_Data rows keyed by ID and exposes one search per column, including
 * one per slot of the BASE, BASE_COUNT and BASE_STAGE arrays. Create loads the named table through
 * ResourceMgr, parses every row and stores each under its ID, keeping the first of any duplicates.
 * Every SelectBy method makes a full pass over the dictionary and returns a new list of the rows
 * whose field equals the argument. Callers may change that list without touching the table, but
 * the rows in it are the stored objects.
 */
using System;
using System.Collections.Generic;

public class Collection_Table
{
	// ID로 검색
	public Dictionary<int, Collection_Data> rowsByID = new Dictionary<int, Collection_Data>();

	public Collection_Table()
	{
	}

	/// <summary>
	/// Within this class, only Create fills rowsByID. An instance made with the bare constructor
	/// starts empty, so every search on it returns an empty list.
	/// </summary>
	public static Collection_Table Create (string tableName)
	{
		Collection_Table pTable = new Collection_Table ();

		DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

		int rowNum = table.GetNumRows ();

		// Rows are read in order from 0 to rowNum-1, so the lowest row index decides which
		// duplicate survives.
		for(int i=0; i<rowNum; i++)
		{
			Collection_Data buffer = new Collection_Data();

			buffer.Load( table, i );

			// Skipping here avoids the exception Dictionary.Add throws on a repeated key. For
			// example, rows with IDs 10, 11, 10 leave two entries, and the second 10 row is lost.
			if( pTable.rowsByID.ContainsKey( (int)buffer.ID ) == true )
			{
				continue;
			}

			pTable.rowsByID.Add( (int)buffer.ID, buffer );
		}

		return pTable;
	}

	/// <summary>
	/// Matches against the row's stored ID, not the key. Since the key was taken from that ID, at
	/// most one row comes back.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByID(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.ID == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// String searches use C# string ==, an exact, case-sensitive comparison. Passing null matches
	/// rows whose field is null.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByNAME(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.NAME == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectBySTRING_NAME(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.STRING_NAME == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// Numeric searches compare the row's DSInt field with the int argument. Any number of rows can
	/// share a GRADE, so the list can hold many rows.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByGRADE(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.GRADE == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByRESULT(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.RESULT == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// Each call visits every row, even when the first one matches, so its cost grows with table
	/// size.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByRESULT_COUNT(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.RESULT_COUNT == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// REQUIRE_STAGE is kept as raw text, so a search value must match the cell exactly, including
	/// spacing.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByREQUIRE_STAGE(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.REQUIRE_STAGE == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// INDEX here is a column value, not a position in rowsByID, and it is compared with the
	/// argument like any other field.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByINDEX(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.INDEX == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// Returns an empty list, never null, when no row's REPLAY equals the argument.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByREPLAY(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.REPLAY == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// RANDOM_RESULT was parsed as an integer while RANDOM_STRING stays text, so the two are
	/// searched with different argument types.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByRANDOM_RESULT(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.RANDOM_RESULT == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByRANDOM_STRING(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.RANDOM_STRING == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// The numbered BASE searches map a column suffix to an array slot by subtracting one: BASE1
	/// reads BASE[0], and BASE5 reads BASE[4].
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByBASE1(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE[0] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE2(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE[1] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// BASE3 reads slot 2. Each search looks only at its own slot, so a value stored in BASE2 is
	/// not found here.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByBASE3(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE[2] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE4(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE[3] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE5(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE[4] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// BASE_COUNT searches follow the same suffix-minus-one rule as BASE: BASE_COUNT1 compares slot
	/// 0 of each row's BASE_COUNT array.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByBASE_COUNT1(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_COUNT[0] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE_COUNT2(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_COUNT[1] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// For example, a row loaded with BASE_COUNT3 = 4 has BASE_COUNT[2] = 4. It is returned by
	/// SelectByBASE_COUNT3(4), not by SelectByBASE_COUNT4(4).
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByBASE_COUNT3(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_COUNT[2] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE_COUNT4(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_COUNT[3] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE_COUNT5(int val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_COUNT[4] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// BASE_STAGE searches compare the text in the slot for the same suffix, so slot 0 here pairs
	/// with BASE[0] and BASE_COUNT[0] of the same row.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByBASE_STAGE1(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_STAGE[0] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE_STAGE2(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_STAGE[1] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE_STAGE3(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_STAGE[2] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	public System.Collections.Generic.List<Collection_Data> SelectByBASE_STAGE4(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_STAGE[3] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

	/// <summary>
	/// Index 4 is the last slot of the five-element arrays. Every stored row finished Load, because
	/// a parse failure escapes Create before Add, so each slot was assigned.
	/// </summary>
	public System.Collections.Generic.List<Collection_Data> SelectByBASE_STAGE5(String val)
	{
		System.Collections.Generic.List<Collection_Data> pList = new System.Collections.Generic.List<Collection_Data>();

		foreach(KeyValuePair< int, Collection_Data> _iter in rowsByID )
		{
			if( _iter.Value.BASE_STAGE[4] == val)
			{
				pList.Add(_iter.Value);
			}

		}
		return pList;
	}

}
