//----------------------------------------------
//데이터 설정
//해당 엑셀파일 : Raid_Table.xml
//해당 클래스명 : Raid_Data
//----------------------------------------------
using System.Collections.Generic;

/// <summary>
/// 원본 엑셀파일 : Raid_Table.xml 
/// 
/// </summary>
public class Raid_Table
{
    /// <summary>
    /// Holds the rows keyed by NAME, which Load has already uppercased. Names that differ only in
    /// case therefore share one key, and only the first such row is kept.
    /// </summary>
    public Dictionary<string, Raid_Data> rowsByNAME = new Dictionary<string, Raid_Data>();

    public Raid_Table()
    {
    
    }

    /// <summary>
    /// Builds the table from the named resource. Each row is parsed in order, and the first row for
    /// each uppercased name is kept. A parse failure on any row throws and stops the build.
    /// </summary>
    public static Raid_Table Create( string tableName )
    {
        Raid_Table table = new Raid_Table();

        DSTable assetTable = ResourceMgr.Instance.LoadData( tableName, ResourceType.TABLE ) as DSTable;

        int maxRows = assetTable.GetNumRows();
        for ( int i = 0; i < maxRows; ++i )
        {
		Raid_Data rowData = new Raid_Data();

		rowData.Load( assetTable, i );

		// Duplicates are detected after uppercasing, so rows named "Boss" and "BOSS" collide, and
		// only the earlier one is stored. A skipped row has still been fully parsed.
		if ( table.rowsByNAME.ContainsKey( rowData.NAME ) ) continue;

		table.rowsByNAME.Add( rowData.NAME, rowData );
        }

        return table;
    }



    /// <summary>
    /// ID is not the key here, and repeated IDs are not rejected, so this can return several rows.
    /// It returns an empty list when no row has that ID.
    /// </summary>
    public List< Raid_Data > SelectByID( int val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.ID == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// The stored names are uppercase and the comparison is case-sensitive. SelectByNAME("BOSS")
    /// finds a row loaded as "Boss", but SelectByNAME("boss") returns an empty list. Since NAME is
    /// the key, at most one row matches.
    /// </summary>
    public List< Raid_Data > SelectByNAME( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.NAME == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Data > SelectByMONSTER( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.MONSTER == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Data > SelectBySTAGE( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.STAGE == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// Only exact equality counts, so a call with 10 misses a row whose LEVEL_LIMIT is 9 or 11.
    /// </summary>
    public List< Raid_Data > SelectByLEVEL_LIMIT( int val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.LEVEL_LIMIT == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Data > SelectByICON( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.ICON == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Data > SelectByBOSS_STRING( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.BOSS_STRING == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Data > SelectByDIALOGUE_GROUP( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.DIALOGUE_GROUP == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    public List< Raid_Data > SelectByBANNER_IMG( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.BANNER_IMG == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }

    /// <summary>
    /// Like the other string queries, this compares with ordinal ==, so case and surrounding spaces
    /// must match exactly.
    /// </summary>
    public List< Raid_Data > SelectByLINK_URL( string val )
    {
        List< Raid_Data > list = new List< Raid_Data >();

        foreach ( KeyValuePair< string, Raid_Data > _row in rowsByNAME )
        {
            if ( _row.Value.LINK_URL == val )
            {
                list.Add( _row.Value );
            }
        }

        return list;
    }
}
/// <summary>
/// 원본 엑셀파일 : Raid_Table.xml 
/// 
/// </summary>
public class Raid_Data
{
	/// <summary>
	/// 【 ID 】
	/// </summary>
    public DSInt          ID;

	/// <summary>
	/// 【 명칭 】
	/// </summary>
    public string         NAME;

	/// <summary>
	/// 【 보스몬스터 】
	/// </summary>
    public string         MONSTER;

	/// <summary>
	/// 【 스테이지 】
	/// </summary>
    public string         STAGE;

	/// <summary>
	/// 【 레벨 제한 】
	/// </summary>
    public DSInt          LEVEL_LIMIT;

	/// <summary>
	/// 【 ICON 】
	/// </summary>
    public string         ICON;

	/// <summary>
	/// 【 스트링 】
	/// </summary>
    public string         BOSS_STRING;

	/// <summary>
	/// 【 등장 대화연출군 】
	/// </summary>
    public string         DIALOGUE_GROUP;

	/// <summary>
	/// 【 배너 이미지 】
	/// </summary>
    public string         BANNER_IMG;

	/// <summary>
	/// 【 [ 상세보기 ]버튼 링크 URL 】
	/// </summary>
    public string         LINK_URL;

    public Raid_Data()
    {

    }

    /// <summary>
    /// Reads one row's columns by name. The numeric columns go through int.Parse, which throws on
    /// empty, non-numeric or out-of-range text.
    /// </summary>
    public void Load( DSTable table, int row )
    {
        this.ID          = (DSInt)int.Parse(table.GetData( row, "ID"));
        // ToUpper without arguments applies the current culture's casing rules, and it would throw
        // a NullReferenceException if GetData returned null for this column.
        this.NAME        = table.GetData( row, "NAME").ToUpper();
        this.MONSTER     = table.GetData( row, "MONSTER");
        this.STAGE       = table.GetData( row, "STAGE");
        this.LEVEL_LIMIT          = (DSInt)int.Parse(table.GetData( row, "LEVEL_LIMIT"));
        this.ICON        = table.GetData( row, "ICON");
        this.BOSS_STRING = table.GetData( row, "BOSS_STRING");
        this.DIALOGUE_GROUP= table.GetData( row, "DIALOGUE_GROUP");
        this.BANNER_IMG  = table.GetData( row, "BANNER_IMG");
        this.LINK_URL    = table.GetData( row, "LINK_URL");
    }
}
