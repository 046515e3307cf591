/// <summary>
/// Holds every game data table as a static field and fills them one by one from a single iterator.
/// For each table, LoadTables sets loadingTable to the table's name, yields once, builds the table
/// with its Create method from the resource of that name, then increments numCurrentLoaded. After
/// the last table it sets isLoaded. Each field stays null until its step has run, so readers such
/// as TableDataMgr.ReadXmlData must wait for the whole enumeration to finish. Because this state is
/// static and shared, a call made after isLoaded is set ends immediately.
/// </summary>
public class DSTableDB
{
	/// <summary>
	/// Set only after the last Create in LoadTables returns. If any Create throws, the iterator
	/// stops and this stays false.
	/// </summary>
	public static bool isLoaded = false;
	/// <summary>
	/// Name of the table about to be built, set before the yield so code reading it between steps
	/// sees the table that loads next. After the final step it still reads "Voice_Set".
	/// </summary>
	public static string loadingTable = string.Empty;
	/// <summary>
	/// Matches the 57 Create calls in LoadTables, so the ratio of numCurrentLoaded to NUM_TABLES
	/// runs from 0 to 1 over a full load. Adding or removing a table means changing this count with
	/// it.
	/// </summary>
	public static int NUM_TABLES = 57;
	/// <summary>
	/// Incremented after each Create returns, for example 2 once Arena and Arena_Open are built and
	/// 57 at the end.
	/// </summary>
	public static int numCurrentLoaded = 0;
	/// <summary>
	/// Built by Arena_Table.Create, which indexes rows by tier and keeps the first row of each
	/// tier.
	/// </summary>
	public static Arena_Table Arena = null;
	public static Arena_Open_Table Arena_Open = null;
	public static Character_Table Character = null;
	public static Collection_Table Collection = null;
	public static Combine_Table Combine = null;
	public static Dialogue_Table Dialogue = null;
	public static DP_Gain_Table DP_Gain = null;
	public static Event_Table Event = null;
	public static Gamble_Table Gamble = null;
	public static Item_Table Item = null;
	public static Item_Refine_Table Item_Refine = null;
	/// <summary>
	/// Item_String_JP and Item_String_KR are read by TableDataMgr.ReadItemStringTable and
	/// ExtendReadItemStringTable. Those methods copy the rows and then clear rowsByID, so
	/// afterwards these objects hold no rows.
	/// </summary>
	public static Item_String_JP_Table Item_String_JP = null;
	public static Item_String_KR_Table Item_String_KR = null;
	public static Login_Bonus_Table Login_Bonus = null;
	public static Mercenary_Table Mercenary = null;
	public static Monster_Table Monster = null;
	public static Monster_Dialogue_Group_Table Monster_Dialogue_Group = null;
	public static Monster_Group_Table Monster_Group = null;
	public static Monster_Stat_Group_Table Monster_Stat_Group = null;
	public static PC_Level_Up_Table PC_Level_Up = null;
	public static PC_Rank_Table PC_Rank = null;
	public static PC_Rank_Point_Type_Table PC_Rank_Point_Type = null;
	public static PC_Stat_Table PC_Stat = null;
	/// <summary>
	/// Pet is read through rowsByNAME by TableDataMgr.PreparePetSetTable, which leaves its rows in
	/// place, unlike the string and skill tables.
	/// </summary>
	public static Pet_Table Pet = null;
	public static Pet_Grade_Table Pet_Grade = null;
	public static Pet_Level_Up_Table Pet_Level_Up = null;
	public static Pet_Set_Table Pet_Set = null;
	public static Pet_Skill_Group_Table Pet_Skill_Group = null;
	public static Pet_Skill_Tier_Adj_Table Pet_Skill_Tier_Adj = null;
	public static Pet_Stat_Table Pet_Stat = null;
	public static Pet_Stat_Adj_Table Pet_Stat_Adj = null;
	public static Pet_Stat_Group_Table Pet_Stat_Group = null;
	public static Pet_Training_Cost_Table Pet_Training_Cost = null;
	public static PopupMessage_Table PopupMessage = null;
	public static Preset_Table Preset = null;
	public static Raid_Table Raid = null;
	public static Raid_Reward_Norma_Table Raid_Reward_Norma = null;
	public static Raid_Reward_Ranking_Table Raid_Reward_Ranking = null;
	public static Round_Table Round = null;
	public static Sale_Cash_Table Sale_Cash = null;
	public static Sale_Item_List_Table Sale_Item_List = null;
	public static Sale_List_Table Sale_List = null;
	public static SharedConfig_Table SharedConfig = null;
	public static Shrine_Table Shrine = null;
	/// <summary>
	/// Skill rows are converted into DSSkillTableData by TableDataMgr.ReadPetSkillTable, which then
	/// clears Skill.rowsByID.
	/// </summary>
	public static Skill_Table Skill = null;
	public static Skill_String_JP_Table Skill_String_JP = null;
	public static Skill_String_KR_Table Skill_String_KR = null;
	public static Social_Table Social = null;
	public static Spot_Table Spot = null;
	public static Stage_Table Stage = null;
	public static StageChat_Table StageChat = null;
	/// <summary>
	/// In TableDataMgr, String_KR supplies slot 0 and String_JP slot 1 of each DSStringData.STRING
	/// array. Both tables are emptied after the copy.
	/// </summary>
	public static String_JP_Table String_JP = null;
	public static String_KR_Table String_KR = null;
	public static Tutorial_Table Tutorial = null;
	public static Url_Table Url = null;
	public static VariableLevel_Table VariableLevel = null;
	public static Voice_Set_Table Voice_Set = null;
	
    /// <summary>
    /// When driven by a coroutine runner or a MoveNext loop, each step yields null once and then
    /// does one blocking Create, so the caller regains control between tables. Under Unity's
    /// StartCoroutine this loads one table per frame.
    /// </summary>
    public static System.Collections.IEnumerator LoadTables()
    {
        // Guards against repeated calls: once a full load has finished, the enumeration ends
        // without touching any field.
        if(isLoaded)
        {
            yield break;
        }
        
        // Setting loadingTable before the yield means whoever checks it during the paused step
        // sees the table that is about to load.
        loadingTable = "Arena";
        // Hands control back before the table is built. Create itself runs synchronously and is
        // not split across frames.
        yield return null;
		// The string passed to each Create is the resource name handed to ResourceMgr.LoadData
		// with ResourceType.TABLE, as Arena_Table.Create shows. It is the same text as the field
		// name and as loadingTable.
		Arena = Arena_Table.Create("Arena");
		// Counted only after Create returns, so an exception here leaves numCurrentLoaded at the
		// number of tables fully built.
		numCurrentLoaded++;
        
        loadingTable = "Arena_Open";
        yield return null;
		Arena_Open = Arena_Open_Table.Create("Arena_Open");
		numCurrentLoaded++;
        
        loadingTable = "Character";
        yield return null;
		Character = Character_Table.Create("Character");
		numCurrentLoaded++;
        
        loadingTable = "Collection";
        yield return null;
		Collection = Collection_Table.Create("Collection");
		numCurrentLoaded++;
        
        loadingTable = "Combine";
        yield return null;
		Combine = Combine_Table.Create("Combine");
		numCurrentLoaded++;
        
        loadingTable = "Dialogue";
        yield return null;
		Dialogue = Dialogue_Table.Create("Dialogue");
		numCurrentLoaded++;
        
        loadingTable = "DP_Gain";
        yield return null;
		DP_Gain = DP_Gain_Table.Create("DP_Gain");
		numCurrentLoaded++;
        
        loadingTable = "Event";
        yield return null;
		Event = Event_Table.Create("Event");
		numCurrentLoaded++;
        
        loadingTable = "Gamble";
        yield return null;
		Gamble = Gamble_Table.Create("Gamble");
		numCurrentLoaded++;
        
        loadingTable = "Item";
        yield return null;
		Item = Item_Table.Create("Item");
		numCurrentLoaded++;
        
        loadingTable = "Item_Refine";
        yield return null;
		Item_Refine = Item_Refine_Table.Create("Item_Refine");
		numCurrentLoaded++;
        
        loadingTable = "Item_String_JP";
        yield return null;
		// Item_String_JP loads before Item_String_KR here, but TableDataMgr reads the KR table
		// first. Only the completion of both matters, not this order.
		Item_String_JP = Item_String_JP_Table.Create("Item_String_JP");
		numCurrentLoaded++;
        
        loadingTable = "Item_String_KR";
        yield return null;
		Item_String_KR = Item_String_KR_Table.Create("Item_String_KR");
		numCurrentLoaded++;
        
        loadingTable = "Login_Bonus";
        yield return null;
		Login_Bonus = Login_Bonus_Table.Create("Login_Bonus");
		numCurrentLoaded++;
        
        loadingTable = "Mercenary";
        yield return null;
		Mercenary = Mercenary_Table.Create("Mercenary");
		numCurrentLoaded++;
        
        loadingTable = "Monster";
        yield return null;
		Monster = Monster_Table.Create("Monster");
		numCurrentLoaded++;
        
        loadingTable = "Monster_Dialogue_Group";
        yield return null;
		Monster_Dialogue_Group = Monster_Dialogue_Group_Table.Create("Monster_Dialogue_Group");
		numCurrentLoaded++;
        
        loadingTable = "Monster_Group";
        yield return null;
		Monster_Group = Monster_Group_Table.Create("Monster_Group");
		numCurrentLoaded++;
        
        loadingTable = "Monster_Stat_Group";
        yield return null;
		Monster_Stat_Group = Monster_Stat_Group_Table.Create("Monster_Stat_Group");
		numCurrentLoaded++;
        
        loadingTable = "PC_Level_Up";
        yield return null;
		PC_Level_Up = PC_Level_Up_Table.Create("PC_Level_Up");
		numCurrentLoaded++;
        
        loadingTable = "PC_Rank";
        yield return null;
		PC_Rank = PC_Rank_Table.Create("PC_Rank");
		numCurrentLoaded++;
        
        loadingTable = "PC_Rank_Point_Type";
        yield return null;
		PC_Rank_Point_Type = PC_Rank_Point_Type_Table.Create("PC_Rank_Point_Type");
		numCurrentLoaded++;
        
        loadingTable = "PC_Stat";
        yield return null;
		PC_Stat = PC_Stat_Table.Create("PC_Stat");
		numCurrentLoaded++;
        
        loadingTable = "Pet";
        yield return null;
		Pet = Pet_Table.Create("Pet");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Grade";
        yield return null;
		Pet_Grade = Pet_Grade_Table.Create("Pet_Grade");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Level_Up";
        yield return null;
		Pet_Level_Up = Pet_Level_Up_Table.Create("Pet_Level_Up");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Set";
        yield return null;
		Pet_Set = Pet_Set_Table.Create("Pet_Set");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Skill_Group";
        yield return null;
		Pet_Skill_Group = Pet_Skill_Group_Table.Create("Pet_Skill_Group");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Skill_Tier_Adj";
        yield return null;
		Pet_Skill_Tier_Adj = Pet_Skill_Tier_Adj_Table.Create("Pet_Skill_Tier_Adj");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Stat";
        yield return null;
		Pet_Stat = Pet_Stat_Table.Create("Pet_Stat");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Stat_Adj";
        yield return null;
		Pet_Stat_Adj = Pet_Stat_Adj_Table.Create("Pet_Stat_Adj");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Stat_Group";
        yield return null;
		Pet_Stat_Group = Pet_Stat_Group_Table.Create("Pet_Stat_Group");
		numCurrentLoaded++;
        
        loadingTable = "Pet_Training_Cost";
        yield return null;
		Pet_Training_Cost = Pet_Training_Cost_Table.Create("Pet_Training_Cost");
		numCurrentLoaded++;
        
        loadingTable = "PopupMessage";
        yield return null;
		PopupMessage = PopupMessage_Table.Create("PopupMessage");
		numCurrentLoaded++;
        
        loadingTable = "Preset";
        yield return null;
		Preset = Preset_Table.Create("Preset");
		numCurrentLoaded++;
        
        loadingTable = "Raid";
        yield return null;
		Raid = Raid_Table.Create("Raid");
		numCurrentLoaded++;
        
        loadingTable = "Raid_Reward_Norma";
        yield return null;
		Raid_Reward_Norma = Raid_Reward_Norma_Table.Create("Raid_Reward_Norma");
		numCurrentLoaded++;
        
        loadingTable = "Raid_Reward_Ranking";
        yield return null;
		Raid_Reward_Ranking = Raid_Reward_Ranking_Table.Create("Raid_Reward_Ranking");
		numCurrentLoaded++;
        
        loadingTable = "Round";
        yield return null;
		Round = Round_Table.Create("Round");
		numCurrentLoaded++;
        
        loadingTable = "Sale_Cash";
        yield return null;
		Sale_Cash = Sale_Cash_Table.Create("Sale_Cash");
		numCurrentLoaded++;
        
        loadingTable = "Sale_Item_List";
        yield return null;
		Sale_Item_List = Sale_Item_List_Table.Create("Sale_Item_List");
		numCurrentLoaded++;
        
        loadingTable = "Sale_List";
        yield return null;
		Sale_List = Sale_List_Table.Create("Sale_List");
		numCurrentLoaded++;
        
        loadingTable = "SharedConfig";
        yield return null;
		// SharedConfig, like every table, is still null to any reader that runs before this step
		// of the enumeration has executed.
		SharedConfig = SharedConfig_Table.Create("SharedConfig");
		numCurrentLoaded++;
        
        loadingTable = "Shrine";
        yield return null;
		Shrine = Shrine_Table.Create("Shrine");
		numCurrentLoaded++;
        
        loadingTable = "Skill";
        yield return null;
		Skill = Skill_Table.Create("Skill");
		numCurrentLoaded++;
        
        loadingTable = "Skill_String_JP";
        yield return null;
		Skill_String_JP = Skill_String_JP_Table.Create("Skill_String_JP");
		numCurrentLoaded++;
        
        loadingTable = "Skill_String_KR";
        yield return null;
		Skill_String_KR = Skill_String_KR_Table.Create("Skill_String_KR");
		numCurrentLoaded++;
        
        loadingTable = "Social";
        yield return null;
		Social = Social_Table.Create("Social");
		numCurrentLoaded++;
        
        loadingTable = "Spot";
        yield return null;
		Spot = Spot_Table.Create("Spot");
		numCurrentLoaded++;
        
        loadingTable = "Stage";
        yield return null;
		Stage = Stage_Table.Create("Stage");
		numCurrentLoaded++;
        
        loadingTable = "StageChat";
        yield return null;
		StageChat = StageChat_Table.Create("StageChat");
		numCurrentLoaded++;
        
        loadingTable = "String_JP";
        yield return null;
		String_JP = String_JP_Table.Create("String_JP");
		numCurrentLoaded++;
        
        loadingTable = "String_KR";
        yield return null;
		String_KR = String_KR_Table.Create("String_KR");
		numCurrentLoaded++;
        
        loadingTable = "Tutorial";
        yield return null;
		Tutorial = Tutorial_Table.Create("Tutorial");
		numCurrentLoaded++;
        
        loadingTable = "Url";
        yield return null;
		Url = Url_Table.Create("Url");
		numCurrentLoaded++;
        
        loadingTable = "VariableLevel";
        yield return null;
		VariableLevel = VariableLevel_Table.Create("VariableLevel");
		numCurrentLoaded++;
        
        loadingTable = "Voice_Set";
        yield return null;
		Voice_Set = Voice_Set_Table.Create("Voice_Set");
		// Voice_Set is the last table, so numCurrentLoaded now equals NUM_TABLES (57).
		numCurrentLoaded++;
        
        // Assigned only after all 57 Create calls above have returned.
        isLoaded = true;
    }
}
