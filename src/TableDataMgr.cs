/*
 * Turns the tables loaded by DSTableDB into name-keyed lookup dictionaries held by one persistent
 * MonoBehaviour singleton. Awake registers the instance and fills the UI strings from two text
 * assets. ReadXmlData, run after DSTableDB.LoadTables has finished, copies the KR string tables
 * into slot 0 of each entry, merges the JP tables into slot 1, converts skill rows and picks one
 * pet per set group. The string and skill steps clear their source rowsByID after copying, so
 * isLoaded keeps them from running twice. ReadServerList separately parses a server-list XML
 * string into ServerListTable and version bounds on ResourceMgr.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public struct SkillEffectData
{
    /// <summary>
    /// Matches the two EFFECT slots that ReadPetSkillTable allocates for each skill.
    /// </summary>
    public const int MAX_EFFECT_COUNT = 2;
    public SkillEffectName EffectName;
    /// <summary>
    /// Effect parameters parsed from a comma list by ParseEffectParams. Left null when the slot's
    /// effect is NONE.
    /// </summary>
    public DSInt[] Base;
    public DSInt Duration { get; set; }
    public SkillEffectType EffectType;
}

public class DSSkillTableData
{
    public int ID;
    public string NAME;
    public string DESC;
    public string STRING_NAME;
    public string STRING_DESC1;
    public string STRING_DESC2;
    public SkillType SKILL_TYPE;
    public SkillTaget TARGET;
    public DSInt COOLTURN { get; set; }
    public string EFFECT_ID;
    public int EFFECT_LEVEL;
    public int ACCURACY_ADJ;
    public SkillEffectData[] EFFECT;
    public string FIRE_FX;
    public string HIT_FX;
    public string INTERVAL_FX;
    public string STATUS_FX;
    public string STATUS_ICON;
    public string ICON;
}

public class TableDataMgr : MonoBehaviour
{
    public bool isLoaded = false;
    public string loadingTable = string.Empty;

	private static TableDataMgr m_Instance = null;
	
	/// <summary>
	/// Every DSStringData built here gets a three-slot STRING array. Slot 0 comes from the KR
	/// source, slot 1 from the JP source when one exists, and slot 2 is left null.
	/// </summary>
	private Dictionary<string, DSStringData> DirUIStringTable = new Dictionary<string, DSStringData>();
	private Dictionary<string, DSStringData> DirStringTable = new Dictionary<string, DSStringData>();
	private Dictionary<string, DSStringData> DirItemStringTable = new Dictionary<string, DSStringData>();
	private Dictionary<string, DSStringData> DirSkillStringTable = new Dictionary<string, DSStringData>();

    private Dictionary<string, DSSkillTableData> DirSkillTable = new Dictionary<string, DSSkillTableData>();
    private Dictionary<string, ServerListData> DirServerListTable = new Dictionary<string, ServerListData>();

    /// <summary>
    /// Maps each pet SET_GROUP to the pet in that group with the lowest GRADE. Filled by
    /// PreparePetSetTable.
    /// </summary>
    public Dictionary<string, Pet_Data> m_petgroupmap = new Dictionary<string, Pet_Data>();

	/// <summary>
	/// Null until Awake has run on the component. Each Awake overwrites it, so a second
	/// TableDataMgr in a scene replaces the first as Instance.
	/// </summary>
	public static TableDataMgr	Instance
	{
        get { return m_Instance; }
	}
	
	public Dictionary<string, DSStringData> StringTable
    {
        get { return DirStringTable; }
    }

    public Dictionary<string, DSStringData> UIStringTable
    {
        get { return DirUIStringTable; }
    }

    public Dictionary<string, DSStringData> ItemStringTable
    {
        get { return DirItemStringTable; }
    }

    public Dictionary<string, DSSkillTableData> SkillTable
    {
        get { return DirSkillTable; }
    }

    public Dictionary<string, DSStringData> SkillStringTable
    {
        get { return DirSkillStringTable; }
    }

    public Dictionary<string, ServerListData> ServerListTable
    {
        get { return DirServerListTable; }
    }

	/// <summary>
	/// DontDestroyOnLoad keeps this object across scene loads. UI strings are read here from text
	/// assets, so they exist before ReadXmlData and before DSTableDB is loaded.
	/// </summary>
	void Awake ()
    {
		GameObject.DontDestroyOnLoad(this.gameObject);
		TableDataMgr.m_Instance = this;
        ReadUIStringTable();
	}

	/// <summary>
	/// Requires DSTableDB.LoadTables to have completed, because every step dereferences its static
	/// tables. Each step names itself in loadingTable and yields once before running synchronously.
	/// </summary>
	public IEnumerator ReadXmlData()
    {
        if(isLoaded)
        {
            yield break;
        }

        loadingTable = "String";
        yield return null;
        ReadStringTable();
        
        loadingTable = "ItemString";
        yield return null;
		ReadItemStringTable();
        
        loadingTable = "SkillString";
        yield return null;
        ReadSkillStringTable();
        
        loadingTable = "PetSkill";
        yield return null;
		ReadPetSkillTable();

        // The pet-set step has no loadingTable update of its own, so loadingTable still reads
        // "PetSkill" during this pause.
        yield return null;
        PreparePetSetTable();

        isLoaded = true;
	}

    void ReadUIStringTable()
    {
        string strlist = string.Empty;
        // Str_KOR must exist as a TextAsset under a Resources folder. Otherwise the as-cast gives
        // null and reading .text throws.
        TextAsset tasset = Resources.Load("Str_KOR", typeof(TextAsset)) as TextAsset;
        strlist = tasset.text;

        // Each line has the form NAME,text. For a line TITLE,Hello followed by a backslash-n,
        // World and a final comma, the name becomes TITLE, the backslash-n becomes a real newline
        // and the trailing comma is dropped. Lines without a comma are skipped.
        string[] lines = strlist.Split('\n');
        foreach (string line in lines)
        {
            int first = line.IndexOf(",");
            if (first == -1)
                continue;

            DSStringData tableData = new DSStringData();
            // Names are stored upper-cased, and the JP pass upper-cases the same way so the names
            // from both files match.
            tableData.NAME = line.Substring(0, first).ToUpper();
            tableData.STRING = new string[3];
            tableData.STRING[0] = line.Substring(first + 1, line.Length - first - 1);
            tableData.STRING[0] = tableData.STRING[0].Replace("\\n", "\n");

            int enduseless = tableData.STRING[0].Length;
            // Only one trailing comma is removed, and only from values of two or more characters,
            // so a value of exactly "," stays as it is.
            if (enduseless >= 2 && tableData.STRING[0][enduseless - 1] == ',')
                tableData.STRING[0] = tableData.STRING[0].Substring(0, enduseless - 1);

            // Add throws ArgumentException on a repeated name, which stops Awake.
            this.DirUIStringTable.Add(tableData.NAME, tableData);
        }

        ExtendReadUIStringTable();
    }

    void ReadStringTable()
    {
        DirStringTable.Clear();

        foreach (var item in DSTableDB.String_KR.rowsByID)
        {
            DSStringData tableData = new DSStringData();
            tableData.STRING = new string[3];
            tableData.STRING[0] = item.Value.STRING;
            tableData.ID = (int)item.Value.ID;
            tableData.NAME = item.Value.NAME;
            // Keyed by NAME, so two rows sharing a NAME make Add throw.
            DirStringTable.Add(tableData.NAME, tableData);
        }
        // The KR rows are discarded once copied, so a second call would find nothing. The isLoaded
        // check in ReadXmlData stops repeats.
        DSTableDB.String_KR.rowsByID.Clear();
        // Must follow the KR copy, because the JP merge only writes slot 1 of entries that the
        // loop above created.
        ExtendReadStringTable();
    }

	void ReadItemStringTable()
    {
		DirItemStringTable.Clear();

        foreach (var item in DSTableDB.Item_String_KR.rowsByID)
        {
            DSStringData tableData = new DSStringData();
            tableData.STRING = new string[3];
            tableData.STRING[0] = item.Value.STRING;
            tableData.ID = (int)item.Value.ID;
            tableData.NAME = item.Value.NAME;

            DirItemStringTable.Add(tableData.NAME, tableData);
        }
        DSTableDB.Item_String_KR.rowsByID.Clear();
        ExtendReadItemStringTable();
    }

    void ReadSkillStringTable()
    {
        DirSkillStringTable.Clear();

        foreach (var item in DSTableDB.Skill_String_KR.rowsByID)
        {
            DSStringData tableData = new DSStringData();
            tableData.STRING = new string[3];
            tableData.STRING[0] = item.Value.STRING;
            tableData.ID = (int)item.Value.ID;
            tableData.NAME = item.Value.NAME;

            DirSkillStringTable.Add(tableData.NAME, tableData);
        }
        DSTableDB.Skill_String_KR.rowsByID.Clear();
        ExtendReadSkillStringTable();
    }

    DSInt[] ParseEffectParams(string strparam)
    {
        // An input of "10,20" gives two DSInt values, 10 and 20. An empty string or any
        // non-integer piece makes int.Parse throw FormatException.
        string[] strlist = strparam.Split(',');
        DSInt[] resultStr = new DSInt[strlist.Length];
        for(int i = 0 ; i < strlist.Length ; ++i)
        {
            resultStr[i] = (DSInt)(int.Parse((strlist[i])));
        }

        return resultStr;
    }

    void CheckParamValid(SkillEffectName effectname, int count)
    {
        bool check = false;
        // Expected parameter counts per effect: 2 for the damage, slow, debuff and buff group
        // listed first, 3 for ATKBUFF, 4 for DEFBUFF and 1 for any other effect.
        switch(effectname)
        {
            case (SkillEffectName.DEFDEBUFF):
            case (SkillEffectName.DAMAGE):
            case (SkillEffectName.DAMAGE_WEAPON):
            case (SkillEffectName.SLOW):
            case (SkillEffectName.DMG_BUFF):
            case (SkillEffectName.HP_BUFF):
            case (SkillEffectName.DMG_REDUCE):
                if(count != 2)
                    check = true;
                break;
            case (SkillEffectName.ATKBUFF):
                if (count != 3)
                    check = true;
                break;
            case (SkillEffectName.DEFBUFF):
                if (count != 4)
                    check = true;
                break;
            default:
                if (count != 1)
                    check = true;
                break;
        }

        if(check)
        {
        }
    }

    void ReadPetSkillTable()
    {
        // SKILL_TYPE, TARGET and each effect name and type must parse as members of their enums.
        // Enum.Parse is case-sensitive here and throws ArgumentException on an unknown name.
        foreach (var item in DSTableDB.Skill.rowsByID)
        {
            Skill_Data data = item.Value;
            DSSkillTableData tableData = new DSSkillTableData();
            // SkillEffectData is a struct, so the EFFECT[i] assignments below write into the array
            // element itself rather than into a copy.
            tableData.EFFECT = new SkillEffectData[2];

            tableData.ID = (int)data.ID;
            tableData.NAME = data.NAME;
            tableData.STRING_NAME = data.STRING_NAME;
            tableData.STRING_DESC1 = data.STRING_DESC[0];
            tableData.STRING_DESC2 = data.STRING_DESC[1];
            tableData.COOLTURN = data.COOLTURN;
            tableData.SKILL_TYPE = (SkillType)System.Enum.Parse(typeof(SkillType), data.SKILL_TYPE);
            tableData.TARGET = (SkillTaget)System.Enum.Parse(typeof(SkillTaget), data.TARGET);
            tableData.EFFECT_ID = data.EFFECT_ID;
            tableData.EFFECT_LEVEL = (int)data.EFFECT_LEVEL;
            tableData.ACCURACY_ADJ = (int)data.ACCURACY_ADJ;
            tableData.ICON = data.ICON;
            
            string effectstr = data.EFFECT[0];

            // A value of "0" in the table marks an empty effect slot. The slot becomes NONE, with
            // Base left null and Duration at its default.
            if (effectstr != "0")
            {
                tableData.EFFECT[0].EffectName = SkillEffectName.NONE;
                tableData.EFFECT[0].EffectName = (SkillEffectName)System.Enum.Parse(typeof(SkillEffectName), effectstr);
                tableData.EFFECT[0].Base = ParseEffectParams(data.EFFECT1_BASE);
                CheckParamValid(tableData.EFFECT[0].EffectName, tableData.EFFECT[0].Base.Length);
                tableData.EFFECT[0].Duration = data.EFFECT1_DURATION;
                tableData.EFFECT[0].EffectType = (SkillEffectType)System.Enum.Parse(typeof(SkillEffectType), data.EFFECT1_TYPE);
            }
            else
            {
                tableData.EFFECT[0].EffectName = SkillEffectName.NONE;
            }
            
            string effectstr2 = data.EFFECT[1];
            
            if (effectstr2 != "0")
            {
                tableData.EFFECT[1].EffectName = (SkillEffectName)System.Enum.Parse(typeof(SkillEffectName), effectstr2);
                tableData.EFFECT[1].Base = ParseEffectParams(data.EFFECT2_BASE);
                CheckParamValid(tableData.EFFECT[1].EffectName, tableData.EFFECT[1].Base.Length);
                tableData.EFFECT[1].Duration = data.EFFECT2_DURATION;
                tableData.EFFECT[1].EffectType = (SkillEffectType)System.Enum.Parse(typeof(SkillEffectType), data.EFFECT2_TYPE);
            }
            else
            {
                tableData.EFFECT[1].EffectName = SkillEffectName.NONE;
            }

            tableData.FIRE_FX = data.FIRE_FX;
            tableData.HIT_FX = data.HIT_FX;
            tableData.INTERVAL_FX = data.INTERVAL_FX;
            tableData.STATUS_FX = data.STATUS_FX;
            tableData.STATUS_ICON = data.STATUS_ICON;

            // Keyed by NAME, so duplicate skill names make Add throw. The ID is kept only as a
            // field.
            DirSkillTable.Add(tableData.NAME, tableData);
        }
        DSTableDB.Skill.rowsByID.Clear();
    }

    void PreparePetSetTable()
    {
        foreach (var item in DSTableDB.Pet_Set.rowsByID)
        {
            List<Pet_Set_Data> lst = DSTableDB.Pet_Set.SelectByPET_LEADER(item.Value.PET_GROUP[0]);
            if (lst.Count != 1)
            {
            }
        }

        m_petgroupmap.Clear();
        // The strict less-than keeps the first pet seen when grades tie. For example, grades 3, 1
        // and 2 in one SET_GROUP leave the grade-1 pet. Pet.rowsByNAME is read here but not
        // cleared.
        foreach (var item in DSTableDB.Pet.rowsByNAME)
        {
            if (m_petgroupmap.ContainsKey(item.Value.SET_GROUP))
            {
                if((int)item.Value.GRADE < (int)m_petgroupmap[item.Value.SET_GROUP].GRADE)
                    m_petgroupmap[item.Value.SET_GROUP] = item.Value;
            }
            else
                m_petgroupmap.Add(item.Value.SET_GROUP, item.Value);
        }
    }

    public void ReadServerList(string p_ServerList)
    {
        // A fresh dictionary replaces the old one, so a reference obtained earlier from
        // ServerListTable still points at the previous list.
        DirServerListTable = new Dictionary<string, ServerListData>();

        XmlTextReader textReader = new XmlTextReader(new System.IO.StringReader(p_ServerList));
        // With no resolver and DTDs prohibited, external entities are never fetched, and a
        // document containing a DTD makes Load throw XmlException.
        textReader.XmlResolver = null;
        textReader.ProhibitDtd = true;
        
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(textReader);
        
        // Selects the root element only when it is named ServerList. Any other root leaves the
        // table empty and the version codes unchanged.
        XmlNodeList serverlist = doc.SelectNodes("ServerList");
        
        if (serverlist.Count > 0)
        {
            XmlNode parent = serverlist[0];

            // Both version attributes are required on the root. A missing one makes
            // Attributes[...] return null, and .Value then throws.
            ResourceMgr.Instance.MinVersionCode = int.Parse(parent.Attributes["MINVERSIONCODE"].Value);
            ResourceMgr.Instance.MaxVersionCode = int.Parse(parent.Attributes["MAXVERSIONCODE"].Value);
            
            foreach (XmlNode childnode in parent.ChildNodes)
            {
                ServerListData tableData = new ServerListData();
                // Child nodes with other names, such as comments, are skipped. Each
                // ServerList_Data node needs ID, NAME, SERVERPATH and PORT attributes, with ID and
                // PORT as integers.
                if (childnode.Name == "ServerList_Data")
                {
                    tableData.ID = int.Parse(childnode.Attributes["ID"].Value);
					tableData.NAME = childnode.Attributes["NAME"].Value;
					tableData.SERVERPATH = childnode.Attributes["SERVERPATH"].Value;
					tableData.PORT = int.Parse(childnode.Attributes["PORT"].Value);

                    DirServerListTable.Add(tableData.NAME, tableData);
                }
            }
        }
    }
    #region extendedfunc
    void ExtendReadUIStringTable()
    {
        TextAsset tasset = Resources.Load("Str_JPN", typeof(TextAsset)) as TextAsset;

        string[] lines = tasset.text.Split('\n');
        foreach (string line in lines)
        {
            int first = line.IndexOf(",");
            if (first == -1)
                continue;

            string name = line.Substring(0, first).ToUpper();
            // Every name in Str_JPN must already exist from Str_KOR, or the indexer throws
            // KeyNotFoundException. The entry's STRING array is shared, so writing slot 1 updates
            // the stored entry.
            DSStringData tableData = DirUIStringTable[name];
            
            tableData.STRING[1] = line.Substring(first + 1, line.Length - first - 1);
            tableData.STRING[1] = tableData.STRING[1].Replace("\\n", "\n");

            int enduseless = tableData.STRING[1].Length;
            if (enduseless >= 2 && tableData.STRING[1][enduseless - 1] == ',')
                tableData.STRING[1] = tableData.STRING[1].Substring(0, enduseless - 1);
        }
    }

    void ExtendReadStringTable()
    {
        foreach (var item in DSTableDB.String_JP.rowsByID)
        {
            // JP names with no KR entry are ignored here, unlike the UI string pass, which throws
            // on them.
            if(DirStringTable.ContainsKey(item.Value.NAME))
            {
                DirStringTable[item.Value.NAME].STRING[1] = item.Value.STRING;
            }
        }
        DSTableDB.String_JP.rowsByID.Clear();
    }

    void ExtendReadItemStringTable()
    {
        foreach (var item in DSTableDB.Item_String_JP.rowsByID)
        {
            if(DirItemStringTable.ContainsKey(item.Value.NAME))
            {
                DirItemStringTable[item.Value.NAME].STRING[1] = item.Value.STRING;
            }
        }
        DSTableDB.Item_String_JP.rowsByID.Clear();
    }

    void ExtendReadSkillStringTable()
    {
        foreach (var item in DSTableDB.Skill_String_JP.rowsByID)
        {
            if(DirSkillStringTable.ContainsKey(item.Value.NAME))
            {
                DirSkillStringTable[item.Value.NAME].STRING[1] = item.Value.STRING;
            }
        }
        DSTableDB.Skill_String_JP.rowsByID.Clear();
    }
    #endregion
}
