//----------------------------------------------
//퀘스트 테이블
//해당 엑셀파일 : Raid_Reward_Norma_Table.xml
//해당 클래스명 : Raid_Reward_Norma_Data
//----------------------------------------------
using System.Collections.Generic;

/// <summary>
/// 【 퀘스트 테이블 】
/// 원본 엑셀파일 : Raid_Reward_Norma_Table.xml 
/// 
/// </summary>
public class Raid_Reward_Norma_Table
{
    /// <summary>
    /// Holds the loaded rows keyed by their ID. Create fills it once, and every SelectBy method in
    /// this class scans it, so a row whose ID repeats an earlier one is absent both here and from
    /// every query result.
    /// </summary>
    public Dictionary<int, Raid_Reward_Norma_Data> rowsByID = new Dictionary<int, Raid_Reward_Norma_Data>();

    public Raid_Reward_Norma_Table()
    {
    
    }

    /// <summary>
    /// Builds a table from the named resource by loading the asset, parsing each row in order and
    /// keeping the first row for each ID. A row that fails to parse throws out of this method, so
    /// the caller either gets a finished table or an exception, never a partly filled one.
    /// </summary>
    public static Raid_Reward_Norma_Table Create( string tableName )
    {
        Raid_Reward_Norma_Table table = new Raid_Reward_Norma_Table();

        // The "as" cast yields null when the loaded resource is not a DSTable, and the GetNumRows
        // call below then throws a NullReferenceException.
        DSTable assetTable = ResourceMgr.Instance.LoadData( tableName, ResourceType.TABLE ) as DSTable;

        int maxRows = assetTable.GetNumRows();
        for ( int i = 0; i < maxRows; ++i )
        {
		// A new object is made for each row so that every dictionary entry keeps its own field
		// values.
		Raid_Reward_Norma_Data rowData = new Raid_Reward_Norma_Data();

		rowData.Load( assetTable, i );

		// ContainsKey guards the Add below, which would throw on a duplicate key. Passing
		// rowData.ID where an int key is expected relies on DSInt converting implicitly to int.
		// For rows with IDs 5, 7, 5 the table ends with two entries, and the first ID 5 row is
		// kept. The skipped duplicate has already been parsed, so a bad cell in it still throws.
		if ( table.rowsByID.ContainsKey( rowData.ID ) ) continue;

		table.rowsByID.Add( rowData.ID, rowData );
        }

        return table;
    }



    /// <summary>
    /// ID is the dictionary key, so this returns either an empty list or a list holding exactly one
    /// row.
    /// </summary>
    public List< Raid_Reward_Norma_Data > SelectByID( int val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        // Each SelectBy method walks every entry, so its cost grows with the row count. It returns
        // a new list, which is empty rather than null when nothing matches, and the match order
        // follows dictionary enumeration.
        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.ID == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// RAID_ID is not checked for uniqueness, so several rows can come back for one value.
    /// </summary>
    public List< Raid_Reward_Norma_Data > SelectByRAID_ID( int val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.RAID_ID == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Norma_Data > SelectByREQUIRE_POINT( int val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.REQUIRE_POINT == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Norma_Data > SelectByREWARD( string val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            // String fields are compared with ==, which is ordinal and case-sensitive, and a null
            // val matches rows whose field is null.
            if ( _row.Value.REWARD == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Norma_Data > SelectByREWARD_VALUE( int val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_VALUE == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Norma_Data > SelectByREWARD_RANDOM( int val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Norma_Data > SelectByREWARD_RANDOM_STRING( string val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.REWARD_RANDOM_STRING == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Norma_Data > SelectByMAIL_SENDER( string val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.MAIL_SENDER == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Reward_Norma_Data > SelectBySTRING_REWARD_MAIL( string val )
    {
        List< Raid_Reward_Norma_Data > list = new List< Raid_Reward_Norma_Data >();

        foreach ( KeyValuePair< int, Raid_Reward_Norma_Data > _row in rowsByID )
        {
            if ( _row.Value.STRING_REWARD_MAIL == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }
}
/// <summary>
/// 【 퀘스트 테이블 】
/// 원본 엑셀파일 : Raid_Reward_Norma_Table.xml 
/// 
/// </summary>
public class Raid_Reward_Norma_Data
{
	/// <summary>
	/// 【 ID 】
	/// </summary>
    public DSInt          ID;

	/// <summary>
	/// 【 해당 RAID_ID 】
	/// </summary>
    public DSInt          RAID_ID;

	/// <summary>
	/// 【 달성에 필요한 점수 】
	/// </summary>
    public DSInt          REQUIRE_POINT;

	/// <summary>
	/// 【 퀘스트 달성시 보상 】
	/// </summary>
    public string         REWARD;

	/// <summary>
	/// 【 보상 값 】
	/// </summary>
    public DSInt          REWARD_VALUE;

	/// <summary>
	/// 【 중 하나 랜덤 보상 【룰렛】 】
	/// </summary>
    public DSInt          REWARD_RANDOM;

	/// <summary>
	/// 【 중 하나 랜덤 보상 【스트링】 】
	/// </summary>
    public string         REWARD_RANDOM_STRING;

	/// <summary>
	/// 【 우편 발송자 】
	/// </summary>
    public string         MAIL_SENDER;

	/// <summary>
	/// 【 우편 글 】
	/// </summary>
    public string         STRING_REWARD_MAIL;

    public Raid_Reward_Norma_Data()
    {

    }

    /// <summary>
    /// Fills the fields from one row by column name. int.Parse throws FormatException for an empty
    /// or non-numeric cell and OverflowException for a value outside the int range. Fields assigned
    /// before the failing column keep their values, but Create then abandons the object. String
    /// columns are stored exactly as GetData returns them, with no trimming or case change.
    /// </summary>
    public void Load( DSTable table, int row )
    {
        this.ID          = (DSInt)int.Parse(table.GetData( row, "ID"));
        this.RAID_ID     = (DSInt)int.Parse(table.GetData( row, "RAID_ID"));
        this.REQUIRE_POINT          = (DSInt)int.Parse(table.GetData( row, "REQUIRE_POINT"));
        this.REWARD      = table.GetData( row, "REWARD");
        this.REWARD_VALUE          = (DSInt)int.Parse(table.GetData( row, "REWARD_VALUE"));
        this.REWARD_RANDOM          = (DSInt)int.Parse(table.GetData( row, "REWARD_RANDOM"));
        this.REWARD_RANDOM_STRING= table.GetData( row, "REWARD_RANDOM_STRING");
        this.MAIL_SENDER = table.GetData( row, "MAIL_SENDER");
        this.STRING_REWARD_MAIL= table.GetData( row, "STRING_REWARD_MAIL");
    }
}
