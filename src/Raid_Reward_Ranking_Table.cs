//----------------------------------------------
//퀘스트 테이블
//해당 엑셀파일 : Raid_Reward_Ranking_Table.xml
//해당 클래스명 : Raid_Reward_Ranking_Data
//----------------------------------------------
using System.Collections.Generic;

/// <summary>
/// 【 퀘스트 테이블 】
/// 원본 엑셀파일 : Raid_Reward_Ranking_Table.xml 
/// 
/// </summary>
public class Raid_Reward_Ranking_Table
{
    /// <summary>
    /// Holds the rows keyed by ID. Only the first row read for each ID is stored, and all SelectBy
    /// queries read from this dictionary alone.
    /// </summary>
    public Dictionary<int, Raid_Reward_Ranking_Data> rowsByID = new Dictionary<int, Raid_Reward_Ranking_Data>();

    public Raid_Reward_Ranking_Table()
    {
    
    }

    /// <summary>
    /// Loads the named resource as a DSTable and turns each row into a Raid_Reward_Ranking_Data in
    /// row order. The first row for any ID wins. An exception from loading or parsing propagates to
    /// the caller, so no table is returned in that case.
    /// </summary>
    public static Raid_Reward_Ranking_Table Create( string tableName )
    {
        Raid_Reward_Ranking_Table table = new Raid_Reward_Ranking_Table();

        // When the resource is missing or of another type, the "as" cast gives null, and
        // GetNumRows then throws.
        DSTable assetTable = ResourceMgr.Instance.LoadData( tableName, ResourceType.TABLE ) as DSTable;

        int maxRows = assetTable.GetNumRows();
        for ( int i = 0; i < maxRows; ++i )
        {
		Raid_Reward_Ranking_Data rowData = new Raid_Reward_Ranking_Data();

		rowData.Load( assetTable, i );

		// Without this check, Add would throw an ArgumentException on a repeated key. For rows
		// with IDs 1, 2, 1, 3 the dictionary ends with the three IDs 1, 2 and 3, and the second ID
		// 1 row is dropped silently.
		if ( table.rowsByID.ContainsKey( rowData.ID ) ) continue;

		table.rowsByID.Add( rowData.ID, rowData );
        }

        return table;
    }



    /// <summary>
    /// Because the key is the ID, at most one row can match, so the result has zero or one element.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByID( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.ID == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// Any number of rows may carry the same RAID_ID, and all of them are returned.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByRAID_ID( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.RAID_ID == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The match is exact, not a range. A call with 3 returns only rows whose RANKING equals 3,
    /// never rows ranked 1 to 3.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByRANKING( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.RANKING == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The comparison is ordinal and case-sensitive through string ==, so values that differ only
    /// in case do not match.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByMAIL_SENDER( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.MAIL_SENDER == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectBySTRING_REWARD_MAIL( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.STRING_REWARD_MAIL == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The number in each method name is one-based, while the index is zero-based: SelectByREWARD1
    /// reads REWARD[0] and SelectByREWARD5 reads REWARD[4]. Every row therefore needs at least five
    /// entries in REWARD, or these methods throw an index error as soon as they reach a shorter
    /// row.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD1( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            // Only the first slot is checked, so a row that holds val in a later slot is not
            // returned here. Finding a reward in any slot means calling all five numbered variants
            // and merging their results.
            if ( _row.Value.REWARD[0] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD2( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD[1] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD3( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD[2] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The fourth variant reads index 3.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD4( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD[3] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// This is the last slot, at index 4, which is the highest index these queries touch.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD5( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD[4] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// Value slots are matched by position in the same way. A row with REWARD_VALUE {100, 50, ...}
    /// is found by SelectByREWARD_VALUE1(100) and SelectByREWARD_VALUE2(50), but not by
    /// SelectByREWARD_VALUE1(50).
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD_VALUE1( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            // The element is compared to the int argument with ==, so a row is returned only when
            // that single slot equals val exactly.
            if ( _row.Value.REWARD_VALUE[0] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_VALUE2( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_VALUE[1] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_VALUE3( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_VALUE[2] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_VALUE4( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_VALUE[3] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_VALUE5( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_VALUE[4] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// REWARD_RANDOM is searched one slot at a time as well: variant N compares REWARD_RANDOM[N-1]
    /// with val.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM1( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM[0] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM2( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM[1] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM3( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM[2] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM4( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM[3] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The fifth variant reads REWARD_RANDOM[4].
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM5( int val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM[4] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The string slots of REWARD_RANDOM_STRING use ordinal == equality. A null val therefore
    /// matches rows whose slot holds null, and an empty string matches only empty slots.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM_STRING1( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM_STRING[0] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM_STRING2( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM_STRING[1] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM_STRING3( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM_STRING[2] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM_STRING4( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM_STRING[3] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The final variant checks index 4. As with the other numbered queries, the result is a fresh
    /// list that is empty when nothing matches.
    /// </summary>
    public List< Raid_Reward_Ranking_Data > SelectByREWARD_RANDOM_STRING5( string val )
    {
        List< Raid_Reward_Ranking_Data > list = new List< Raid_Reward_Ranking_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Ranking_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM_STRING[4] == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }
}
