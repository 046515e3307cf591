/*
 * Builds an in-memory collection of monster records from a table resource and offers exact-match
 * queries over it. Monster_Table.Create asks ResourceMgr for the named table and walks its rows in
 * order. For each row, a fresh Monster_Data parses the row through Load, and the record is stored
 * in rowsByID under its parsed ID; the first row wins for any repeated ID. Every SelectBy method
 * scans all stored records and returns a new list of those whose chosen column equals the
 * argument. The only shared state is rowsByID, so Create must run before any query sees data; a
 * table built with the plain constructor stays empty.
 */
using System.Collections.Generic;

/// <summary>
/// Holds one row of the monster table. Integer columns are converted on load and stored in DSInt
/// fields, which accept an int directly from int.Parse. Every other column is kept as the raw cell
/// text, including stat-looking ones such as ATK, HP and DEF. Any caller that needs a number from
/// those text fields must parse it itself.
/// </summary>
public class Monster_Data
{
    public DSInt ID;
    public string NAME;
    public string STRING_NAME;
    public DSInt GRADE;
    public string SUB_GRADE;
    public string ATK;
    public DSInt ATK_TURN;
    public string DOUBLE_ATK_RATE;
    public string HP;
    public string DEF;
    public string ACCURACY;
    public string EVADE;
    public DSInt EVADE_RATE;
    public string BLK;
    public string DR;
    public string COUNTER_RATE;
    public string ABNORMAL_RESIST;
    public string TEXTURE;
    public string VOICE_SET;
    /// <summary>
    /// The five skill arrays run in parallel: index i holds the values read from the columns
    /// numbered i+1. For example, SKILL[2], SKILL_REQ_LEVEL[2] and SKILL_RATE_MAX[2] all come from
    /// the SKILL3 columns. Their length is fixed at five here, and Load only overwrites elements,
    /// never replacing the arrays.
    /// </summary>
    public string[] SKILL = new string[5];
    public string[] SKILL_CONDITION = new string[5];
    public DSInt[] SKILL_REQ_LEVEL = new DSInt[5];
    public DSInt[] SKILL_RATE = new DSInt[5];
    public DSInt[] SKILL_RATE_INCREASE = new DSInt[5];
    public DSInt[] SKILL_RATE_MAX = new DSInt[5];
    public DSInt SKILL_USE_BUFF_SLOT;
    public DSInt SKILL_USE_BUFF_RATE;
    public DSInt BOSS;
    public string CLASS;
    public string GUARD_BREAK_RATE;
    public DSInt CLASS_DOMINANT;
    public DSInt CLASS_RECESSIVE;

    /// <summary>
    /// Fills every field from one row, looking each cell up by column name. Fields are assigned one
    /// at a time in the order written. If an int.Parse call throws, the exception leaves the object
    /// holding only the fields set before that column. The standard parse rules apply: "12" or " -3
    /// " converts, but "12.5", an empty string, null or a value beyond int's range throws.
    /// </summary>
    public void Load(DSTable table, int row)
    {
        // ID is parsed first, so a row whose ID cell isn't an integer fails before any other field
        // is touched. This value later becomes the dictionary key in Monster_Table.Create.
        ID = int.Parse(table.GetData(row, "ID"));
        NAME = table.GetData(row, "NAME");
        STRING_NAME = table.GetData(row, "STRING_NAME");
        GRADE = int.Parse(table.GetData(row, "GRADE"));
        SUB_GRADE = table.GetData(row, "SUB_GRADE");
        // ATK and the other text columns are not parsed here, so a malformed number in one of them
        // never makes Load throw. Such a problem surfaces only where a caller converts the text.
        ATK = table.GetData(row, "ATK");
        ATK_TURN = int.Parse(table.GetData(row, "ATK_TURN"));
        DOUBLE_ATK_RATE = table.GetData(row, "DOUBLE_ATK_RATE");
        HP = table.GetData(row, "HP");
        DEF = table.GetData(row, "DEF");
        ACCURACY = table.GetData(row, "ACCURACY");
        EVADE = table.GetData(row, "EVADE");
        EVADE_RATE = int.Parse(table.GetData(row, "EVADE_RATE"));
        BLK = table.GetData(row, "BLK");
        DR = table.GetData(row, "DR");
        COUNTER_RATE = table.GetData(row, "COUNTER_RATE");
        ABNORMAL_RESIST = table.GetData(row, "ABNORMAL_RESIST");
        // Text columns such as TEXTURE are stored as returned by GetData, with no trimming or case
        // folding. The Select methods therefore match them only on identical text.
        TEXTURE = table.GetData(row, "TEXTURE");
        VOICE_SET = table.GetData(row, "VOICE_SET");
        SKILL_USE_BUFF_SLOT = int.Parse(table.GetData(row, "SKILL_USE_BUFF_SLOT"));
        SKILL_USE_BUFF_RATE = int.Parse(table.GetData(row, "SKILL_USE_BUFF_RATE"));
        BOSS = int.Parse(table.GetData(row, "BOSS"));
        CLASS = table.GetData(row, "CLASS");
        GUARD_BREAK_RATE = table.GetData(row, "GUARD_BREAK_RATE");
        CLASS_DOMINANT = int.Parse(table.GetData(row, "CLASS_DOMINANT"));
        CLASS_RECESSIVE = int.Parse(table.GetData(row, "CLASS_RECESSIVE"));
        SKILL[0] = table.GetData(row, "SKILL1");
        SKILL[1] = table.GetData(row, "SKILL2");
        SKILL[2] = table.GetData(row, "SKILL3");
        SKILL[3] = table.GetData(row, "SKILL4");
        SKILL[4] = table.GetData(row, "SKILL5");
        SKILL_CONDITION[0] = table.GetData(row, "SKILL1_CONDITION");
        SKILL_CONDITION[1] = table.GetData(row, "SKILL2_CONDITION");
        SKILL_CONDITION[2] = table.GetData(row, "SKILL3_CONDITION");
        SKILL_CONDITION[3] = table.GetData(row, "SKILL4_CONDITION");
        SKILL_CONDITION[4] = table.GetData(row, "SKILL5_CONDITION");
        // The numeric skill columns are parsed after all scalar fields. A bad SKILLn_REQ_LEVEL,
        // SKILLn_RATE, SKILLn_RATE_INCREASE or SKILLn_RATE_MAX cell therefore throws only after
        // every field above is already set. Within each group, slots fill in order from 0 to 4.
        SKILL_REQ_LEVEL[0] = int.Parse(table.GetData(row, "SKILL1_REQ_LEVEL"));
        SKILL_REQ_LEVEL[1] = int.Parse(table.GetData(row, "SKILL2_REQ_LEVEL"));
        SKILL_REQ_LEVEL[2] = int.Parse(table.GetData(row, "SKILL3_REQ_LEVEL"));
        SKILL_REQ_LEVEL[3] = int.Parse(table.GetData(row, "SKILL4_REQ_LEVEL"));
        SKILL_REQ_LEVEL[4] = int.Parse(table.GetData(row, "SKILL5_REQ_LEVEL"));
        SKILL_RATE[0] = int.Parse(table.GetData(row, "SKILL1_RATE"));
        SKILL_RATE[1] = int.Parse(table.GetData(row, "SKILL2_RATE"));
        SKILL_RATE[2] = int.Parse(table.GetData(row, "SKILL3_RATE"));
        SKILL_RATE[3] = int.Parse(table.GetData(row, "SKILL4_RATE"));
        SKILL_RATE[4] = int.Parse(table.GetData(row, "SKILL5_RATE"));
        SKILL_RATE_INCREASE[0] = int.Parse(table.GetData(row, "SKILL1_RATE_INCREASE"));
        SKILL_RATE_INCREASE[1] = int.Parse(table.GetData(row, "SKILL2_RATE_INCREASE"));
        SKILL_RATE_INCREASE[2] = int.Parse(table.GetData(row, "SKILL3_RATE_INCREASE"));
        SKILL_RATE_INCREASE[3] = int.Parse(table.GetData(row, "SKILL4_RATE_INCREASE"));
        SKILL_RATE_INCREASE[4] = int.Parse(table.GetData(row, "SKILL5_RATE_INCREASE"));
        SKILL_RATE_MAX[0] = int.Parse(table.GetData(row, "SKILL1_RATE_MAX"));
        SKILL_RATE_MAX[1] = int.Parse(table.GetData(row, "SKILL2_RATE_MAX"));
        SKILL_RATE_MAX[2] = int.Parse(table.GetData(row, "SKILL3_RATE_MAX"));
        SKILL_RATE_MAX[3] = int.Parse(table.GetData(row, "SKILL4_RATE_MAX"));
        SKILL_RATE_MAX[4] = int.Parse(table.GetData(row, "SKILL5_RATE_MAX"));
    }
}
/// <summary>
/// Keyed store of Monster_Data with one exact-match query method per column. rowsByID is public, so
/// callers can add or remove entries directly. Every method below reads the dictionary as it stands
/// at call time. Each method compares the record's own field rather than trusting the key.
/// </summary>
public class Monster_Table
{
	public Dictionary<int, Monster_Data> rowsByID = new Dictionary<int, Monster_Data>();

    /// <summary>
    /// Leaves rowsByID empty; Create is the path that fills it.
    /// </summary>
    public Monster_Table()
    {
    }
    
	/// <summary>
	/// Loads the named resource, which must be a DSTable, and turns each of its rows into a
	/// Monster_Data. Any parse error in any row propagates out of this method and no table is
	/// returned. A single bad integer cell anywhere therefore prevents the whole table from
	/// loading.
	/// </summary>
	public static Monster_Table Create(string tableName)
	{
		Monster_Table newtable = new Monster_Table();

		DSTable tbl = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
        // Rows are visited from 0 up to NumRows - 1 in order. With zero rows the loop body never
        // runs and an empty table is returned.
        int NumRows = tbl.GetNumRows();
        for (int curRow = 0; curRow < NumRows; curRow++)
        {
            Monster_Data data = new Monster_Data();
            data.Load(tbl, curRow);
            // Repeated IDs are dropped rather than overwriting. For example, if rows 0 and 3 both
            // parse to ID 1001, row 0 is kept while row 3 is parsed and then discarded. Row 3 must
            // still parse cleanly, because Load runs before this check. The check also keeps
            // Dictionary.Add from throwing ArgumentException on the repeated key.
            if (newtable.rowsByID.ContainsKey(data.ID)) continue;
            // Keying by the record's own ID means a direct rowsByID lookup and SelectByID agree
            // for entries added here.
            newtable.rowsByID.Add(data.ID, data);
        }
		return newtable;
	}

    /// <summary>
    /// Returns a new list on every call: empty when nothing matches, never null. If rowsByID was
    /// filled only by Create, each key equals its record's ID and keys are unique, so the result
    /// holds zero or one record. It still scans every entry, unlike a direct TryGetValue on
    /// rowsByID.
    /// </summary>
    public List<Monster_Data> SelectByID(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.ID == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// String selectors compare with the string == operator, which is ordinal and case-sensitive:
    /// "Goblin" does not match "goblin". Passing null matches only records whose field is null.
    /// Results follow rowsByID's enumeration order, which Dictionary does not define, so callers
    /// should not rely on the order of the list.
    /// </summary>
    public List<Monster_Data> SelectByNAME(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.NAME == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySTRING_NAME(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.STRING_NAME == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// Integer selectors compare the parsed field with val, so the match is on numeric value rather
    /// than the original cell text. Cells "5" and "05" both parse to 5, and both records are
    /// returned for val = 5.
    /// </summary>
    public List<Monster_Data> SelectByGRADE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.GRADE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySUB_GRADE(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SUB_GRADE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// ATK is kept as raw text, so this match is textual. A record with ATK "100" is not returned
    /// for "100.0" or " 100", even though those read as the same number. The same holds for HP,
    /// DEF, ACCURACY, EVADE and the other string-typed stat selectors below.
    /// </summary>
    public List<Monster_Data> SelectByATK(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.ATK == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// ATK_TURN is one of the few combat columns that Load parses to an integer, so, unlike ATK,
    /// this selector matches by value.
    /// </summary>
    public List<Monster_Data> SelectByATK_TURN(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.ATK_TURN == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByDOUBLE_ATK_RATE(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.DOUBLE_ATK_RATE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByHP(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.HP == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByDEF(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.DEF == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByACCURACY(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.ACCURACY == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByEVADE(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.EVADE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByEVADE_RATE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.EVADE_RATE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByBLK(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.BLK == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByDR(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.DR == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByCOUNTER_RATE(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.COUNTER_RATE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByABNORMAL_RESIST(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.ABNORMAL_RESIST == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByTEXTURE(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.TEXTURE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByVOICE_SET(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.VOICE_SET == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL_USE_BUFF_SLOT(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_USE_BUFF_SLOT == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL_USE_BUFF_RATE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_USE_BUFF_RATE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// BOSS is an integer column, so this selector takes whatever number the table uses for it and
    /// matches by equality only. Grouping by a range of values needs a caller-side scan of
    /// rowsByID.
    /// </summary>
    public List<Monster_Data> SelectByBOSS(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.BOSS == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByCLASS(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.CLASS == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByGUARD_BREAK_RATE(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.GUARD_BREAK_RATE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByCLASS_DOMINANT(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.CLASS_DOMINANT == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectByCLASS_RECESSIVE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.CLASS_RECESSIVE == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// Each SKILLn selector reads one fixed array slot, index n-1, matching how Load filled the
    /// arrays from the SKILLn columns. A record carrying the searched skill in a different slot is
    /// not returned. Finding every record that has a given skill in any slot therefore takes all
    /// five calls, and the caller must merge their lists.
    /// </summary>
    public List<Monster_Data> SelectBySKILL1(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL[0] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL2(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL[1] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL3(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL[2] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL4(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL[3] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL5(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL[4] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// Slot 0 of SKILL_CONDITION holds the SKILL1_CONDITION cell text. The comparison is exact
    /// text, like the other string selectors.
    /// </summary>
    public List<Monster_Data> SelectBySKILL1_CONDITION(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_CONDITION[0] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL2_CONDITION(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_CONDITION[1] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL3_CONDITION(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_CONDITION[2] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL4_CONDITION(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_CONDITION[3] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL5_CONDITION(string val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_CONDITION[4] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// Slot 0 of SKILL_REQ_LEVEL holds the parsed SKILL1_REQ_LEVEL value. Matching is by equality
    /// only, so finding records whose level is at most some bound requires scanning rowsByID
    /// directly.
    /// </summary>
    public List<Monster_Data> SelectBySKILL1_REQ_LEVEL(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_REQ_LEVEL[0] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL2_REQ_LEVEL(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_REQ_LEVEL[1] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL3_REQ_LEVEL(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_REQ_LEVEL[2] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL4_REQ_LEVEL(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_REQ_LEVEL[3] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL5_REQ_LEVEL(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_REQ_LEVEL[4] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// SKILL_RATE slot n-1 comes from the SKILLn_RATE column. For example, SelectBySKILL3_RATE
    /// below reads index 2.
    /// </summary>
    public List<Monster_Data> SelectBySKILL1_RATE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE[0] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL2_RATE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE[1] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL3_RATE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE[2] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL4_RATE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE[3] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL5_RATE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE[4] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// SKILL_RATE_INCREASE follows the same slot layout as the other skill arrays: index 0 holds
    /// SKILL1_RATE_INCREASE.
    /// </summary>
    public List<Monster_Data> SelectBySKILL1_RATE_INCREASE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_INCREASE[0] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL2_RATE_INCREASE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_INCREASE[1] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL3_RATE_INCREASE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_INCREASE[2] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL4_RATE_INCREASE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_INCREASE[3] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL5_RATE_INCREASE(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_INCREASE[4] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// SKILL_RATE_MAX slot 0 is parsed from SKILL1_RATE_MAX. Like every selector here, each call
    /// walks every record and allocates a fresh list, so repeated queries inside a loop cost time
    /// in proportion to the table size.
    /// </summary>
    public List<Monster_Data> SelectBySKILL1_RATE_MAX(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_MAX[0] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL2_RATE_MAX(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_MAX[1] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL3_RATE_MAX(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_MAX[2] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    public List<Monster_Data> SelectBySKILL4_RATE_MAX(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_MAX[3] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
    /// <summary>
    /// Last of the per-column selectors; it reads slot 4, the SKILL5_RATE_MAX column. The returned
    /// list is independent of rowsByID, but its elements are the same Monster_Data objects stored
    /// there, so changing a returned record changes the table's copy.
    /// </summary>
    public List<Monster_Data> SelectBySKILL5_RATE_MAX(int val)
    {
        List<Monster_Data> datas = new List<Monster_Data>();
        foreach (KeyValuePair<int, Monster_Data> kv in rowsByID)
        {
            if (kv.Value.SKILL_RATE_MAX[4] == val) { datas.Add(kv.Value); }
        }
        return datas;
    }
    
}
