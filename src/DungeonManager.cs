/*
 * Holds the per-session dungeon state that the battle, result and world-map screens read and
 * write, and drives the server requests around entering stages, gacha, events and raids. One
 * instance registers itself in Awake as the static Instance, and most methods reach shared state
 * through it and through the PlayerData, UI and Server singletons. A dungeon run follows this
 * order: StartDungeon records the stage and sends the enter request, InitScore resets the
 * counters, assigning TickEventList caches the images, and the battle handlers update kills, kicks
 * and rubit. OnNextPageEvent then chooses the chain of result pages. Spot, event and gacha data
 * are cached in dictionaries and lists and are fetched again only after a set number of minutes
 * has passed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DS_ServerClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class DungeonManager : MonoBehaviour
{
    /// <summary>
    /// The counters and flags below are DSInt, DSBool or plain values that the battle and result
    /// screens read directly, and InitScore or StartDungeon resets several of them between runs.
    /// </summary>
    public DSInt m_tutorialid = (DSInt)0;
    public DSInt m_auto = (DSInt)0;
    public System.DateTime m_entertime;
    public bool m_dungeonfailed = false;
    public bool m_prologueprogress = false;

    public bool m_skip = false;

    public bool m_freeauto = false;


    Stage_Data m_laststage;
    public Stage_Data LastStage{
        get{ return m_laststage; }
        set{ m_laststage = value; }
        }
    /// <summary>
    /// Set in Awake, so the most recently awakened DungeonManager becomes the one every static
    /// member and every Instance call in this class uses.
    /// </summary>
    static private DungeonManager m_Instance = null;

    /// <summary>
    /// Holds one spot name per round and is read and written through LastSpotName.
    /// PlayerData.Instance.m_currentround must stay between 0 and 19, or the indexer throws.
    /// </summary>
    [NonSerialized]
    public string[] lastspotname = new string[20];

    public string LastSpotName
    {
        get
        {
            return lastspotname[(int)PlayerData.Instance.m_currentround];
        }
        set
        {
            lastspotname[(int)PlayerData.Instance.m_currentround] = value;
        }
    }

    /// <summary>
    /// Returns m_skip only when running inside the Windows or macOS editor, so every player build
    /// sees false even if m_skip has been set.
    /// </summary>
    public bool IsSkip
    {
        get
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                return m_skip;
            }
            return false;
        }
    }

    /// <summary>
    /// Auto is on only while the tutorial allows auto and m_auto holds a speed above zero, so
    /// SetAuto(0) turns it off.
    /// </summary>
    public bool IsAuto
    {
        get
        {
            return UISystemPage.Instance.m_tutorial.GetAutoEnabled() && (int)m_auto > 0;
        }
    }

    /// <summary>
    /// Free auto depends only on m_freeauto and the tutorial permission, not on m_auto. SetFreeAuto
    /// keeps its buttons consistent with the current auto state.
    /// </summary>
    public bool IsFreeAuto
    {
        get
        {
            return UISystemPage.Instance.m_tutorial.GetAutoEnabled() && m_freeauto;
        }
    }

    /// <summary>
    /// Stores the auto speed as a percentage of normal game speed. Zero hides the quit-auto button
    /// and restores real-time speed, while any other value shows that button for the last used item
    /// slot and cancels any pending single-target selection.
    /// </summary>
    public void SetAuto(int speed)
    {
        m_auto = (DSInt)speed;
        if ((int)m_auto == 0)
        {
            UIDungeon.HideQuitAuto();
            Time.timeScale = 1f;
        }
        else
        {
            UIDungeon.ShowQuitAuto(m_lastitemslot);
            // Speed is divided by 100 to get the Unity time scale: a speed of 200 gives
            // Time.timeScale 2.0, which doubles animations and any timers that use scaled time.
            Time.timeScale = (int)m_auto / 100f;
            DungeonBattle.Instance.OnCancelSelectSingleTarget(false);
        }
        // Turning auto on or off always clears free auto. With auto running, SetFreeAuto(false)
        // shows the free-auto button and hides its quit button, and with auto off it does the same
        // because val is false.
        SetFreeAuto(false);
    }

    /// <summary>
    /// Records the flag, then shows the free-auto and quit-free-auto buttons. While normal auto
    /// runs (m_auto &gt; 0), the free-auto button stays visible and its quit button hidden whatever
    /// val is.
    /// </summary>
    public void SetFreeAuto(bool val)
    {
        m_freeauto = val;
        // When auto is off, the two buttons swap with val: true hides free-auto, shows quit and
        // cancels target selection, and false does the reverse.
        if ((int)m_auto > 0)
        {
            UIDungeon.ShowFreeAuto(true);
            UIDungeon.ShowQuitFreeAuto(false);
        }
        else
        {
            UIDungeon.ShowFreeAuto(!val);
            UIDungeon.ShowQuitFreeAuto(val);
            if (val)
            {
                DungeonBattle.Instance.OnCancelSelectSingleTarget(false);
            }
        }
    }

    public DSInt m_stageindex;
    public float m_tickcounter;
    public GameObject m_partylayer;

    public Texture m_pvpenemyicon;
    public SCPacket.OtherGivenAdventurePointPacket m_givenadp = null;
    private int m_ArenaFloor = 0;
    private List<StageTickEvent> m_TickEventList;

    [NonSerialized]
    public bool m_sendpvpstartedpacket = false;
    public bool m_startingpvp=false;
    GameObject m_prefabpvpcutin = null;

    public float m_movespeed = 10f;

    /// <summary>
    /// Kick points per monster grade: KickMonster reads entry grade - 1, so grade 1 earns 1 point
    /// and grade 12 earns 37. The table has 12 entries, so grades outside 1..12 throw.
    /// </summary>
    public static DSInt[] kickpoint = {(DSInt)1,(DSInt)2,(DSInt)3,(DSInt)5,(DSInt)7,(DSInt)10,(DSInt)13,(DSInt)17,(DSInt)21,(DSInt)26,(DSInt)31,(DSInt)37};

    public DSInt m_currenttick{get;set;}
    public DSInt m_maxtick{get;set;}

    public Stage_Data m_stagetabledata{get;set;}

     public float m_freeautorubitrate{get;set;}
    public DSInt m_rubit4coin{get;set;}

    public DSInt m_totalturn{get;set;}
    public DSInt m_totalmonster{get;set;}
    public DSInt m_totalchest{get;set;}
    public DSInt m_totaltrap{get;set;}
    public DSInt m_trapsucceed{get;set;}
    public DSInt m_gainedrubit{get;set;}
    public DSInt m_clearrate {get;set;}
    public bool IsGameEnd{get;set;}
    public DSInt m_totalattack{get;set;}

    public DSInt BattleCount {get;set;}
    public DSInt BattlePoint {get;set;}
    public DSInt CurrentFloorBattleCount { get; set; }

    public bool m_selectingdpskill { get; set; } 

    public string m_enemystring{get;set;}
    
   
    public SpotData m_spotdata = new SpotData();
    public List<PartyMemberData> m_partylist = new List<PartyMemberData>();

    public List<PartyMember> m_partymember = new List<PartyMember>();
    public List<FriendData> m_strangerlist = new List<FriendData>();

    public List<OpenGambleData> m_gachalist = new List<OpenGambleData>();
    public DateTime m_gachaupdated = DateTime.MinValue;

    /// <summary>
    /// Stores the caller's list itself rather than a copy and sorts it in place by ascending Order.
    /// It also stamps the time, which EnterGacha uses to decide when to refresh.
    /// </summary>
    public void SetGachaData(List<OpenGambleData> gamblelist)
    {
        m_gachaupdated = DateTime.Now;
        m_gachalist = gamblelist;
        // The comparison subtracts Order values, so a gacha with Order 1 comes before one with
        // Order 4 (1 - 4 is negative).
        m_gachalist.Sort((x, y) =>
        {
            return x.Order - y.Order;
        });
    }
    /// <summary>
    /// Returns true as soon as any gacha can be paid for. It first checks the player's token count
    /// for the cost item, then, if the item's table row is MAGICSTONE or A_POINT, checks the magic
    /// stone total or adventure points instead. An empty list returns false.
    /// </summary>
    public bool IsGachaAvailable()
    {
        foreach (var gacha in m_gachalist)
        {
            if (PlayerData.Instance.GetGachaToken(gacha.CostItemTableId) >= gacha.CostAmount)
                return true;

            // Cost items missing from the item table can only be paid with tokens, so the currency
            // checks are skipped for them.
            var table = DSTableDB.Item.SelectByID(gacha.CostItemTableId);
            if (table.Count == 0)
                continue;

            if (table[0].CATEGORY == "MAGICSTONE" && (int)PlayerData.Instance.MagicStoneTotal >= gacha.CostAmount)
                return true;
            if (table[0].CATEGORY == "A_POINT" && (int)PlayerData.Instance.m_advpoint >= gacha.CostAmount)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first gacha, in Order sequence, whose cost item falls in the A_POINT category,
    /// or null when none does or the cost items are unknown.
    /// </summary>
    public OpenGambleData GetAdvGachaData()
    {
        foreach (var gacha in m_gachalist)
        {
            var table = DSTableDB.Item.SelectByID(gacha.CostItemTableId);
            if (table.Count == 0)
                continue;

            if (table[0].CATEGORY == "A_POINT")
                return gacha;
        }
        return null;
    }

    /// <summary>
    /// Does nothing when PetInventoryExpansionCommon returns false. Otherwise it starts the
    /// coroutine that refreshes the gacha list and opens the token page.
    /// </summary>
    public void TryEnterGacha()
    {
        if (!PlayerData.Instance.PetInventoryExpansionCommon())
            return;

        StartCoroutine(EnterGacha());
    }

    IEnumerator EnterGacha()
    {
        // The list is requested again only if three minutes or more have passed since
        // SetGachaData. Because m_gachaupdated starts at DateTime.MinValue, the first visit always
        // fetches.
        var delta = DateTime.Now - Instance.m_gachaupdated;
        if (delta.TotalMinutes >= 3)
        {
            CSPacket.AvailableGambleReqPacket req = new CSPacket.AvailableGambleReqPacket();
            JObject ansobj = null;
            yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansobj = x));
            // A null answer ends the coroutine before the token page is pushed, so the page never
            // opens with a half-updated list. A cached list that is still fresh skips straight to
            // the page.
            if (ansobj == null)
                yield break;

            var ans = ansobj.ToObject<SCPacket.AvailableGamblePacket>();
            Instance.SetGachaData(ans.GambleList);
        }

        UIUseTokenEnter.m_updatelist = true;
        GALRALIX.UI.ClearAndPushPage("UseToken_Enter");
    }

    /// <summary>
    /// Keeps at most one leader skill per EFFECT_ID. When an effect already exists, the incoming
    /// skill replaces it only if its EFFECT_LEVEL is equal or higher: level 2 kept and level 3
    /// incoming replaces it, while level 1 incoming leaves level 2 in place. New effects are
    /// appended.
    /// </summary>
    private void TryAddPlayerLeaderSkill(SkillInfo skillinfo)
    {
        for (int i = 0; i < m_playerleaderskill.Count; i++)
        {
            if (m_playerleaderskill[i].m_skilldata.EFFECT_ID != skillinfo.m_skilldata.EFFECT_ID)
                continue;

            if (m_playerleaderskill[i].m_skilldata.EFFECT_LEVEL <= skillinfo.m_skilldata.EFFECT_LEVEL)
            {
                m_playerleaderskill[i] = skillinfo;
            }
            return;
        }
        m_playerleaderskill.Add(skillinfo);
    }

    /// <summary>
    /// Rebuilds the player-side list from scratch after refreshing the player's pet set. The
    /// player's own leader skill goes in first without the duplicate check, then each party
    /// member's is merged through TryAddPlayerLeaderSkill, so a member's same-effect skill of equal
    /// or higher level replaces the player's.
    /// </summary>
    public void UpdatePlayerLeaderSkill()
    {
        m_playerleaderskill.Clear();
        PlayerData.Instance.UpdatePetSet();
        PlayerData.Instance.ReplacePetSetSkill();

        // The leader skill is the entry at index 7 of the skill list of the pet in equip slot 0.
        // Without a pet there, the player adds nothing.
        if (PlayerData.Instance.EquipPet[0] != null)
        {
            var leaderskill = PlayerData.Instance.EquipPet[0].m_skilllist[7];
            if (leaderskill != null)
                m_playerleaderskill.Add(leaderskill);
        }

        foreach (var member in m_partymember)
        {
            if (member.EquipPet[0] != null)
            {
                var leaderskill = member.EquipPet[0].m_skilllist[7];
                if (leaderskill != null)
                    TryAddPlayerLeaderSkill(leaderskill);
            }
        }
    }

    /// <summary>
    /// Clears the enemy list every time, then fills it only in arena and duel battles, and only
    /// from enemy slot 0 when that enemy is a player-controlled PCEnemy with a pet in equip slot 0.
    /// </summary>
    public void SetEnemyLeaderSkill()
    {
        m_enemyleaderskill.Clear();
        if (!Instance.IsUserBattle)
            return;

        var enemy = EnemyLayer.Instance.GetEnemy(0);
        // With no enemy in slot 0 yet, there is no enemy leader skill to set.
        if (enemy == null)
            return;
        enemy.UpdatePetSet();
        enemy.ReplacePetSetSkill();
        if (enemy.GetUnitType == UnitType.PCEnemy && enemy.EquipPet[0] != null)
        {
            var leaderskill = enemy.EquipPet[0].m_skilllist[7];
            if (leaderskill != null)
                m_enemyleaderskill.Add(leaderskill);
        }
    }

    public List<SkillInfo> m_playerleaderskill = new List<SkillInfo>();
    public List<SkillInfo> m_enemyleaderskill = new List<SkillInfo>();

    /// <summary>
    /// Arena and duel are the two player-versus-player modes, and the enemy leader skill and other
    /// PvP paths key on this.
    /// </summary>
    public bool IsUserBattle
    {
        get
        {
            return IsArena || IsDuel;
        }
    }

    public bool IsArena
    {
        get
        {
            return m_dungeontype == DungeonType.Arena;
        }
    }

    public bool IsDuel
    {
        get
        {
            return m_dungeontype == DungeonType.Duel;
        }
    }

    public bool IsNormal
    {
        get
        {
            return m_dungeontype == DungeonType.Normal;
        }
    }

    public bool IsParty
    {
        get
        {
            return m_dungeontype == DungeonType.Party;
        }
    }

    public bool IsTutorial
    {
        get
        {
            return m_dungeontype == DungeonType.Tutorial;
        }
    }

    public bool IsInvade
    {
        get
        {
            return m_dungeontype == DungeonType.Invade;
        }
    }

    public bool IsRaid
    {
        get
        {
            return m_dungeontype == DungeonType.Raid;
        }
    }
    public bool IsRaidBoss
    {
        get
        {
            return m_dungeontype == DungeonType.RaidBoss;
        }
    }

    public DungeonType m_dungeontype { get; set; }

    public void ClearPartyMember()
    {
        m_partylist.Clear();
        m_partymember.Clear();
        DSUtil.ClearChildrenImmediate(m_partylayer);
        UIDungeon.UpdatePartyUI(false);
    }

    /// <summary>
    /// Rebuilds the party GameObjects under m_partylayer from the shared user data, in list order.
    /// A null list returns after emptying m_partymember, before the layer's children are removed or
    /// m_partylist is touched.
    /// </summary>
    public void SetPartyMember(List<SharedUserData> memberlist)
    {
        m_partymember.Clear();
        // Each member gets a new child object with unit scale at the layer origin and a
        // PartyMember component. Its slot number matches its index in memberlist.
        if (memberlist == null)
            return;

        int slot = 0;
        DSUtil.ClearChildrenImmediate(m_partylayer);

        foreach (var member in memberlist)
        {
            var go = new GameObject();
            go.transform.parent = m_partylayer.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            var partymember = go.AddComponent<PartyMember>();
            partymember.SetMember(slot, member);
            m_partymember.Add(partymember);
            
            // An icon is loaded into m_partyicon only when CharId is positive. Otherwise that slot
            // keeps whatever texture it held before. m_partyicon has five entries, so a sixth
            // member throws.
            if(member.CharId > 0)
            {
                string charindex = UserData.TextureIndexToPath(member.CharId, partymember.m_class);
                m_partyicon[slot] = ResourceMgr.Instance.LoadData(charindex, ResourceType.MONSTER_ICON) as Texture2D;
            }

            slot++;

            // Members who are also on the friend list get a cooldown ending five hours from now.
            // Slot has already been advanced, so skipping non-friends with continue does not skip
            // a slot.
            var friend = FriendManager.Instance.GetFriendData(member.UserId);
            if (friend == null)
                continue;
            friend.EndCoolTime = DateTime.Now.AddHours(5);
        }
    }

    /// <summary>
    /// Fills m_partyicon with mercenaries first and friends after them, sharing one slot counter.
    /// Null entries still use up a slot, so two mercenaries and two friends fill slots 0 and 1 and
    /// then 2 and 3.
    /// </summary>
    public void SetPartyIcon(List<Mercenary_Data> mercenarylist ,List<UIPartyFriendBar> partylist)
    {
        int slot = 0;
        foreach (var merce in mercenarylist)
        {
            if (merce != null)
            {
                m_partyicon[slot] = ResourceMgr.Instance.LoadData(merce.ICON, ResourceType.MONSTER_ICON) as Texture2D;
            }
            slot++;
        }

        foreach (var friend in partylist)
        {
            if (friend != null)
			{
                string index = (UserData.TextureIndexToPath(friend.m_info.CharId , DSUtil.ItemID2Class(friend.m_info.PrimaryItemId)));
                m_partyicon[slot] = ResourceMgr.Instance.LoadData(index, ResourceType.MONSTER_ICON) as Texture2D;
			}
            slot++;
        }
    }

    /// <summary>
    /// Refuses to start while any dialog or the connecting indicator is shown, or when the current
    /// type is RaidBoss. Otherwise it records the stage, resets the clear rate, remembers the
    /// chosen spot and sends the enter request.
    /// </summary>
    public void StartDungeon(Stage_Data stagedata)
    {
        if (GALRALIX.UI.IsShowAnyDialog() || GALRALIX.UI.IsShowConnecting())
            return;

        if (m_dungeontype == DungeonType.RaidBoss)
            return;

        LastStage = stagedata;
        m_stagetabledata = stagedata;
        m_clearrate = (DSInt)0;

        // Converts the stage ID to an index and saves it to the local file. This needs
        // m_spotdata.ID to already be in the spot info map, or the dictionary lookup throws before
        // anything is sent.
        SetLastStageIndex(Instance.m_spotdata.ID, (int)stagedata.ID);
        UIDungeonGate.m_SelectedStageID = (int)stagedata.ID;

        if (UIDungeonGate.m_selectedbutton != null)
        {
            PlayerData.Instance.LastPlaySpot = UIDungeonGate.m_selectedbutton.m_spotdata;
        }
        else
        {
            PlayerData.Instance.LastPlaySpot = null;
        }

        var packet = new CSPacket.RequestEnterStagePacket();
        packet.StageId = UIDungeonGate.m_SelectedStageID;

        // An empty party list is sent as null rather than as an empty list.
        if (Instance.m_partylist.Count > 0)
        {
            packet.PartyMemberList = Instance.m_partylist;
        }
        else
        {
            packet.PartyMemberList = null;
        }
        packet.VerifyData = PlayerData.Instance.GetVerifyData();

        GALRALIX.UI.ShowConnecting(true);
        GALRALIX.Server.Send(packet,null);
    }

    public static DungeonManager Instance
    {
        get
        {
            return m_Instance;
        }
    }


	public string m_duelopponentTexture { get; set; }

	/// <summary>
	/// Five icon slots, filled by SetPartyMember or SetPartyIcon in slot order.
	/// </summary>
	public Texture[] m_partyicon = new Texture[5];
    private Dictionary<int, int> m_ArenaFloors = new Dictionary<int, int>();
    public ArenaResultData m_arenaresult = new ArenaResultData();

    /// <summary>
    /// Registers this object as the singleton before any Start runs.
    /// </summary>
    void Awake()
    {
        m_Instance = this;
        // The first version check is pushed one hour after launch. Calls to CheckVersion before
        // then return at once.
        m_nextversioncheck = System.DateTime.Now.AddHours(1.0);
    }

    void Start()
    {
        InitScore();
    }

    /// <summary>
    /// Resets the per-run counters, the kick count, the battle counts, the arena result and the
    /// stored finish result before a run. m_clearrate and m_totalkickcount are not reset here, and
    /// StartDungeon resets m_clearrate.
    /// </summary>
    public void InitScore()
    {
        m_currenttick = (DSInt)0;
        m_tickcounter = 0;
        
        m_totalturn = (DSInt)0;
        m_totalmonster = (DSInt)0;
        m_totalchest = (DSInt)0;
        m_totaltrap = (DSInt)0;
        m_trapsucceed = (DSInt)0;
        m_gainedrubit = (DSInt)0;
        m_totalattack = (DSInt)0;

        // Dungeon.Instance can still be null when Start calls this, hence the check.
        if (Dungeon.Instance != null)
        {
            Dungeon.Instance.InitSendStageFinishPacket();
        }

        // A new, empty finish packet replaces the old one, so after InitScore the result
        // properties read zero values instead of the previous run's values.
        StageFinishResult = new SCPacket.StageFinishAnsPacket();
        IsGameEnd = false;
        m_kickcount = (DSInt)0;
        BattlePoint = (DSInt)0;
        BattleCount = (DSInt)0;
        CurrentFloorBattleCount = (DSInt)0;
        m_arenaresult.Clear();
        m_selectingdpskill = false;
    }

    /// <summary>
    /// Write-only. Assigning a tick list immediately caches the monster images and effects it
    /// refers to, and assigning null clears the list and skips the caching.
    /// </summary>
    public List<StageTickEvent> TickEventList
    {
        set {
            m_TickEventList = value;
            CachingDungeonMonsterImage();
        }
    }

    public StageTickEvent GetTickEventList() 
    {
        return GetTickEventList((int)m_currenttick);
    }
    /// <summary>
    /// Returns the first event whose Tick equals p_Tick. When there is no list or no match, it
    /// returns a new event of type None with value 0, group GROUP_1 and an empty mob list. Callers
    /// can change that default freely because each call builds a new one.
    /// </summary>
    public StageTickEvent GetTickEventList(int p_Tick)
    {
        StageTickEvent Default = new StageTickEvent();
        Default.Tick = (short)p_Tick;
        Default.Value = 0;
        Default.EventType = DungeonEventType.None;
        Default.IsNamedEvent = false;
        Default.EncounterMonsterInfo = new EncounterMonsterInfo();
        Default.EncounterMonsterInfo.GroupIndex = EncounterMonsterInfo.MonsterGroupIndex.GROUP_1;
        Default.EncounterMonsterInfo.MobList = new List<long>();
        
        if (m_TickEventList == null)
        {
            return Default;
        }

        
        // The tick is compared as stored in each event. The default uses a short, so ticks above
        // 32767 wrap in the default's Tick field.
        StageTickEvent ResultData = m_TickEventList.Find(delegate(StageTickEvent TickEvent) { return TickEvent.Tick == p_Tick; });
        if (ResultData != null)
        {
            return ResultData;
        }

        return Default;
    }
    
    public DSInt TotalGainedRubitByClear{
        get{
            if(StageFinishResult == null){
                return (DSInt)0;
            }
            return (DSInt)StageFinishResult.GainRubit;
        }
    }
    /// <summary>
    /// The server's added rubit minus what was already counted locally through GetRubit. Example:
    /// GainAddRubit 150 with m_gainedrubit 100 gives 50.
    /// </summary>
    public DSInt GainedRubitByKick{
        get{
            if(StageFinishResult == null){
                return (DSInt)0;
            }
            return (DSInt)(StageFinishResult.GainAddRubit - (int)m_gainedrubit);
        }
    }

    

    /// <summary>
    /// Has no null check and relies on StageFinishResult having been set, which InitScore does on
    /// Start.
    /// </summary>
    private bool IsStageClear()
    {
        return Instance.StageFinishResult.Reason == StageFinishReason.CLEAR;
    }
    private bool IsChestReward()
    {
        if (Instance.StageFinishResult != null)
        {
           if (Instance.StageFinishResult.RewardItem != null && Instance.StageFinishResult.RewardItem.Type != DropItemType.NONE)
           {
               return true;
           }
        }
        return false;
    }

    public bool IsSpotClearReward()
    {
        if (Instance.StageFinishResult != null)
        {
            if (Instance.StageFinishResult.SpotRewardItem != null && Instance.StageFinishResult.SpotRewardItem.Type != DropItemType.NONE)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Switches to the boss-spawn page only after a raid stage whose finish result carries a
    /// RaidUniqueString. In every other case the page stack stays as it is.
    /// </summary>
    public void CheckRaidBossSpawn()
    {
        if (Instance.IsRaid && RaidStageFinishResult != null && RaidStageFinishResult.RaidUniqueString != null)
        {
            GALRALIX.UI.ChangePage("Raid_BossSpawn");
        }
    }

    /// <summary>
    /// Decides which page follows each result page when the player advances. A stage clear goes
    /// from the chest page to the spot reward page, then the stranger-request page, then back. A
    /// page name not listed here does nothing.
    /// </summary>
    public void OnNextPageEvent(string currentPageName)
    {
        switch (currentPageName)
        {
            case "DungeonResult":
                {
                    Instance.ClearPartyMember();

                    // Tutorials are aborted on every dungeon result except a tutorial dungeon's
                    // own result, so the tutorial can continue from there.
                    if (!Instance.IsTutorial)
                    {
                        UISystemPage.Instance.m_tutorial.AbortTutorial();
                        UISystemPage.Instance.m_stagechat.AbortTutorial();
                    }

                    if (IsStageClear())
                    {
                        // The stranger-request page is offered only when the friend list has room
                        // below friendCoutnMax and the run produced at least one stranger.
                        // UIStrangerRequest.m_dirty makes that page rebuild its list.
                        if (IsChestReward())
                        {
                            GALRALIX.UI.ChangePage("DungeonResult_Chest");
                        }
                        else if ( FriendManager.Instance.friendList.Count < FriendManager.Instance.friendCoutnMax &&
                            Instance.m_strangerlist.Count > 0)
                        {
                            UIStrangerRequest.m_dirty = true;
                            GALRALIX.UI.ChangePage("DungeonResult_StrangerRequest");
                        }
                        else
                        {
                            // A failed stage always pops straight back here and in the else branch
                            // below, and the raid boss check still runs in both.
                            GALRALIX.UI.PopPage();

                            CheckRaidBossSpawn();
                        }
                    }
                    else
                    {
                        GALRALIX.UI.PopPage();

                        CheckRaidBossSpawn();
                    }
                }
                break;

            case "DungeonResult_Invade":
                {
                    Instance.ClearPartyMember();

                    UISystemPage.Instance.m_tutorial.AbortTutorial();
                    UISystemPage.Instance.m_stagechat.AbortTutorial();
                    ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);

                    GALRALIX.UI.PopPage();
                }
                break;

            // Reached from the chest page: the spot-clear reward comes next if one exists, then
            // the same stranger and return steps as a plain clear.
            case "DungeonResult_Chest":
                {
                    if (IsSpotClearReward())
                    {
                        GALRALIX.UI.ChangePage("DungeonResult_Reward");
                    }
                    else if (FriendManager.Instance.friendList.Count < FriendManager.Instance.friendCoutnMax &&
                        Instance.m_strangerlist.Count > 0)
                    {
                        UIStrangerRequest.m_dirty = true;
                        GALRALIX.UI.ChangePage("DungeonResult_StrangerRequest");
                    }
                    else
                    {
                        GALRALIX.UI.PopPage();

                        CheckRaidBossSpawn();
                    }
                }
                break;

            case "DungeonResult_Arena":
                {
                    GALRALIX.UI.PopPage();
                }
                break;

            case "DungeonResult_ArenaBonus":
                {
                    GALRALIX.UI.PopPage();
                }
                break;

            // A duel with at least one reward shows the reward page. The stranger list is emptied
            // first because duels skip the stranger step.
            case "DungeonResult_Duel":
                {
                    if (UIDungeonResultDuel.m_resultpacket != null && UIDungeonResultDuel.m_resultpacket.RewardList.Count > 0)
                    {
                        Instance.m_strangerlist.Clear();
                        GALRALIX.UI.ChangePage("DungeonResult_Reward");
                    }
                    else
                    {
                        GALRALIX.UI.PopPage();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Setting a floor resets the current floor's battle count to zero. The per-floor counts kept
    /// by SetArenaFloor are a separate dictionary.
    /// </summary>
    public int ArenaFloor { 
        get
        {
            return m_ArenaFloor;
        }

        set
        {
            m_ArenaFloor = value;
            CurrentFloorBattleCount = (DSInt)0;
        }
    }

    /// <summary>
    /// Inserts a new floor or overwrites the stored battle count. GetArenaBattleCount returns 0 for
    /// any floor never set.
    /// </summary>
    public void SetArenaFloor(int p_Floor, int p_BattleCount)
    {
        if(m_ArenaFloors.ContainsKey(p_Floor))
        {
            m_ArenaFloors[p_Floor] = p_BattleCount;
        }
        else
        {
            m_ArenaFloors.Add(p_Floor, p_BattleCount);
        }
    }

    public int GetArenaBattleCount(int p_Floor)
    {
        if(m_ArenaFloors.ContainsKey(p_Floor))
        {
            return m_ArenaFloors[p_Floor];
        }
        return 0;
    }

    /// <summary>
    /// One-shot: sends a single PvP-started packet per time m_sendpvpstartedpacket is set, then
    /// clears the flag so later calls do nothing.
    /// </summary>
    public void CheckSendPvpStartedPacket()
    {        
        if(m_sendpvpstartedpacket)
        {
           
            var packet = new CSPacket.PvpStartedPacket();
  
            GALRALIX.Server.Send(packet, null);
            m_sendpvpstartedpacket = false;
        }
    }
    
    public void StartPvp()
    {
        StartCoroutine(StartPvpDungeon());
    }

    /// <summary>
    /// Waits three frames before hiding the connecting indicator and entering the dungeon.
    /// </summary>
    IEnumerator StartPvpDungeon()
    {
        yield return null;
        yield return null;
        yield return null;

        // The cut-in shows only in arena battles whose PvP summary says the round is a promotion
        // round.
        GALRALIX.UI.ShowConnecting(false);
        //天王祭ロゴカットイン
        if (Instance.IsArena && 
            PlayerData.Instance.m_pvpSummaryInfo != null && 
            PlayerData.Instance.m_pvpSummaryInfo.RoundType == PvpRoundType.PROMOTION)
        {
            // The cut-in prefab is loaded once and kept in m_prefabpvpcutin for later matches. If
            // loading fails, the effect is skipped but the one-second wait still happens.
            if (m_prefabpvpcutin == null)
            {
                m_prefabpvpcutin = ResourceMgr.Instance.LoadData("0001FX_CUT_IN_ARENA_VS", ResourceType.FX) as GameObject;
            }
            if (m_prefabpvpcutin)
            {
                GameObject go = Instantiate(m_prefabpvpcutin) as GameObject;
                go.transform.parent = UISystemPage.Instance.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.GetComponent<EffectPvpCutIn>().Init();
            }
            // WaitForSeconds uses scaled time, so an auto speed set through SetAuto changes how
            // long this pause lasts in real time.
            yield return new WaitForSeconds(1);
        }
        // Flags the dungeon for a reset, then opens the waiting screen for the Dungeon scene.
        Dungeon.m_reset = true;
        UISystemPage.Instance.m_waiting.Init("Dungeon");
    }

    public SharedUserData m_duelopponent { get; set; }
    
    public DSInt m_kickcount { get; set; }
    public DSInt m_totalkickcount { get; set; }

    /// <summary>
    /// Adds the grade's kick points to m_kickcount, counts the kill and notifies PlayerData. It
    /// returns the points earned, for example grade 4 gives 5.
    /// </summary>
    public DSInt KickMonster(int grade)
    {
        m_kickcount = (DSInt)((int)m_kickcount + (int)kickpoint[grade - 1]);
        KillMonster(grade);
        PlayerData.Instance.Notify();

        return kickpoint[grade - 1];
    }

    /// <summary>
    /// Counts one more monster and grants the KILL DP value from the DP_Gain row for the player's
    /// class. A class with no row throws on the dictionary lookup.
    /// </summary>
    public void KillMonster(int grade)
    {
        m_totalmonster = (DSInt)((int)m_totalmonster + 1);
        PlayerData.Instance.AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[PlayerData.Instance.m_class.ToString()].KILL);
    }

    public SCPacket.StageFinishAnsPacket StageFinishResult { get; set; }

    public SCPacket.RaidStageFinishAnsPacket RaidStageFinishResult { get; set; }

    /// <summary>
    /// Each call adds one coin's worth, m_rubit4coin, to the run total, which GainedRubitByKick
    /// later subtracts from the server's figure.
    /// </summary>
    public void GetRubit()
    {
        m_gainedrubit = (DSInt)((int)m_gainedrubit + (int)m_rubit4coin);
        PlayerData.Instance.Notify();
    }

    /// <summary>
    /// Pet skills are forwarded only during the Battle state and only when the tutorial allows that
    /// slot.
    /// </summary>
    void OnPetAction(int slot)
    {
        if (Dungeon.Instance.m_currentstate != DungeonState.Battle)
            return;

        if (!UISystemPage.Instance.m_tutorial.GetSkillEnable(slot))
            return;

        DungeonBattle.Instance.OnPetAction(slot);
    }

    void OnPlayerAction()
    {
        if (Dungeon.Instance.m_currentstate != DungeonState.Battle)
            return;

        DungeonBattle.Instance.OnPlayerAction();
    }

    public float m_itemtimer = 0;
    public int m_lastitemslot = 0;
    public int m_lastspotclearcount;

    /// <summary>
    /// Uses the consumable in the given equip slot. m_itemtimer blocks further use while it is
    /// above zero, and it is set to BattleConstValue.ItemDelay after each successful use.
    /// </summary>
    public void OnItemAction(int slot)
    {
        if (m_itemtimer > 0)
            return;

        if (!UISystemPage.Instance.m_tutorial.GetPotionEnable(slot))
            return;

        ItemData item = PlayerData.Instance.EquipConsumeItem[slot];
        if (item == null)
            return;

        // The item must have a positive amount and its cooldown group must be at zero turns.
        if ((int)item.Amount > 0 && PlayerData.Instance != null && PlayerData.Instance.GetItemCoolTurn(item.UseCoolID) == 0)
        {
            // Until the prologue tutorial flag is set, the tutorial's WaitPotionUse check runs
            // before the item is used. Both branches record the slot so the quit-auto button can
            // show it.
            if (!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE))
            {
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitPotionUse);
                PlayerData.Instance.UseItem((int)item.UniqueId);
                m_lastitemslot = slot;
            }
            else
            {
                m_lastitemslot = slot;
                PlayerData.Instance.UseItem((int)item.UniqueId);
            }

            m_itemtimer = BattleConstValue.ItemDelay;
        }
    }

    void OnDpAction()
    {
        if (Dungeon.Instance.m_currentstate != DungeonState.Battle)
            return;

        DungeonBattle.Instance.OnDpAction();
    }

    /// <summary>
    /// Class advantage forms a cycle: WAR beats ROG, ROG beats MAG and MAG beats WAR. The winning
    /// pairing gives 1.5 only when the defender's dominant flag is set, and the losing pairing
    /// gives 0.5 only when the recessive flag is set. For example, WAR against ROG gives 1.5 with
    /// dominant and 1.0 without it.
    /// </summary>
    public float GetClassAtk(PetClass attack,PetClass defence,bool dominant,bool recessive)
    {
        if(attack == DS_ServerClient.PetClass.WAR && defence == DS_ServerClient.PetClass.ROG && dominant)
        {
            return 1.5f;
        }
        else if(attack == DS_ServerClient.PetClass.ROG && defence == DS_ServerClient.PetClass.MAG && dominant)
        {
            return 1.5f;
        }
        else if(attack == DS_ServerClient.PetClass.MAG && defence == DS_ServerClient.PetClass.WAR && dominant)
        {
            return 1.5f;
        }
        else if(attack == DS_ServerClient.PetClass.ROG && defence == DS_ServerClient.PetClass.WAR && recessive)
        {
            return 0.5f;
        }
        else if(attack == DS_ServerClient.PetClass.MAG && defence == DS_ServerClient.PetClass.ROG && recessive)
        {
            return 0.5f;
        }
        else if(attack == DS_ServerClient.PetClass.WAR && defence == DS_ServerClient.PetClass.MAG && recessive)
        {
            return 0.5f;
        }
        return 1.0f;
    }

    /// <summary>
    /// Monsters and mercenary PCEnemies always deal neutral damage. Other attackers take their
    /// class from the weapon item, and a null item counts as WAR.
    /// </summary>
    public float GetClassMeleeAtk(Unit attacker,Unit defencer,ItemData itemdata)
    {
        if (attacker.GetUnitType == UnitType.MonsterEnemy)
            return 1.0f;

        if (attacker.GetUnitType == UnitType.PCEnemy && ((PCEnemy)attacker).IsMercenery)
            return 1.0f;

        PetClass attackclass = (PetClass)(itemdata == null ? (int)DS_ServerClient.PetClass.WAR:(int)itemdata.m_class);
        return GetClassAtk(attackclass, defencer.m_class,(bool)defencer.m_classdominant,(bool)defencer.m_classrecessive);
    }

    /// <summary>
    /// Applies the same status-icon visibility to the player, every enemy in EnemyLayer (when it
    /// exists) and every party member.
    /// </summary>
    public void ShowStatusFX(bool enable)
    {
        PlayerData.Instance.ShowStatusIconFX(enable);
        if (EnemyLayer.Instance != null)
        {
            for (int i = 0; i < EnemyLayer.Instance.EnemyCount; i++)
            {
                EnemyLayer.Instance.GetEnemy(i).ShowStatusIconFX(enable);
            }
        }

        foreach (var member in Instance.m_partymember)
        {
            member.ShowStatusIconFX(enable);
        }
    }

    public Dictionary<int, DSInt> m_petpoweruplist = new Dictionary<int, DSInt>();
    public DateTime m_petpowerupupdate = DateTime.MinValue;
    
    /// <summary>
    /// Returns the stored power-up value for a pet, or 100 when the pet has no entry.
    /// </summary>
    public int GetPetPowerUp(int id)
    {
        DSInt lv;
        if (m_petpoweruplist.TryGetValue(id, out lv))
            return (int)lv;
        return 100;
    }

    /// <summary>
    /// Sends at most one request every three minutes. The next allowed time is set when the request
    /// is sent, not when an answer arrives.
    /// </summary>
    public void SendPetPowerUpReq()
    {
        if (m_petpowerupupdate > DateTime.Now)
            return;

        var req = new CSPacket.PetPowerUpReqPacket();
        GALRALIX.Server.Send(req, null);
        m_petpowerupupdate = DateTime.Now.AddMinutes(3);
    }


    /// <summary>
    /// Preloads the normal and _CUT image of every equipped pet, the four effect prefabs of each of
    /// their skills, and the swing effects of both weapons. The dungeon and PvP caching both finish
    /// by calling this.
    /// </summary>
    void CachingPlayerResources()
    {
        foreach (var pet in PlayerData.Instance.equippetlist)
        {
            if (pet == null)
                continue;

            ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, pet.Texture);
            ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, pet.Texture + "_CUT");
            foreach (var skill in pet.m_skilllist)
            {
                if (skill == null)
                    continue;
                
                ResourceMgr.GetFxPrefab(skill.m_skilldata.FIRE_FX);
                ResourceMgr.GetFxPrefab(skill.m_skilldata.HIT_FX);
                ResourceMgr.GetFxPrefab(skill.m_skilldata.STATUS_FX);
                ResourceMgr.GetFxPrefab(skill.m_skilldata.INTERVAL_FX);
            }
        }

        if (PlayerData.Instance.m_mainweapon != null)
        {
            ResourceMgr.GetFxPrefab(PlayerData.Instance.m_mainweapon.m_tabledata.SWING_FX);
        }

        if (PlayerData.Instance.m_subweapon != null)
        {
            ResourceMgr.GetFxPrefab(PlayerData.Instance.m_subweapon.m_tabledata.SWING_FX);
        }
    }

    // ダンジョンに登場するモンスターのテクスチャをキャッシュする
    // 雑魚モンスターは一律同じものとする
    public void CachingDungeonMonsterImage()
    {
        // Without a tick list there are no encounters to preload, so even the player's resources
        // are skipped.
        if (m_TickEventList == null)
            return;

        ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, "0001IMAGE_G1_KOBOLD_01");

        // Raid boss stages take their boss from the current raid table's MONSTER name. The first
        // matching monster row is used, so a missing name throws.
        if(Instance.IsRaidBoss)
        {
            var monster = DSTableDB.Monster.SelectByNAME(m_raidinfo.m_raidtabledata.MONSTER)[0];
            ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE,monster.TEXTURE);
            ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE,monster.TEXTURE + "_CUT");
        }

        foreach (var tickevent in m_TickEventList)
        {
            if (tickevent.EncounterMonsterInfo == null)
                continue;

            for (int mobid = 0; mobid < tickevent.EncounterMonsterInfo.MobList.Count; mobid++)
            {
                // Each mob entry packs two fields into a long: the table ID is bits 32..47 read as
                // a signed short, and the enemy type is bits 16..23. For example, (7L << 32) | (2L
                // << 16) gives fid 7 and etype value 2.
                var longdata = tickevent.EncounterMonsterInfo.MobList[mobid];
                int fid = (short)(longdata >> 32);
                EnemyType etype = (EnemyType)((longdata >> 16) & 0xFF);

                if (etype == EnemyType.MONSTER)
                {
                    var data = DSTableDB.Monster.rowsByID[fid];

                    ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, data.TEXTURE);
                    ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, data.TEXTURE + "_CUT");

                    foreach (var skillid in data.SKILL)
                    {
                        DSSkillTableData sdata;
                        if (TableDataMgr.Instance.SkillTable.TryGetValue(skillid, out sdata) == false)
                            continue;

                        ResourceMgr.GetFxPrefab(sdata.FIRE_FX);
                        ResourceMgr.GetFxPrefab(sdata.HIT_FX);
                        ResourceMgr.GetFxPrefab(sdata.STATUS_FX);
                        ResourceMgr.GetFxPrefab(sdata.INTERVAL_FX);
                    }
                }
                else if (etype == EnemyType.MERCENARY)
                {
                    Mercenary_Data data = DSTableDB.Mercenary.rowsByID[fid];
                    ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, data.TEXTURE);
                    ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, data.TEXTURE + "_CUT");

                    // Mercenaries have no skill list of their own here. The pets named in their
                    // preset are preloaded instead, and a missing preset skips them.
                    Preset_Data pdata;
                    if (DSTableDB.Preset.rowsByNAME.TryGetValue(data.PRESET, out pdata))
                    {
                        foreach(var petname in pdata.PET)
                        {
                            // A pet name of "0" marks an unused preset slot.
                            if (petname == "0")
                                continue;

                            Pet_Data petdata;
                            if (DSTableDB.Pet.rowsByNAME.TryGetValue(petname, out petdata))
                            {
                                ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, petdata.TEXTURE);
                                ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, petdata.TEXTURE + "_CUT");
                            }
                        }
                    }
                }
            }
        }

        // Player resources are cached after the encounter data, in both the raid and the normal
        // case.
        CachingPlayerResources();
    }

    /// <summary>
    /// Preloads the duel opponent's battle body and portrait, each pet's images and skill effects,
    /// then the player's own resources. It does nothing when there is no opponent.
    /// </summary>
    public void CachingPvpImage()
    {
        if (m_duelopponent == null)
            return;

        // The opponent's class comes from the first equipped item, so EquippedItemList must not be
        // empty.
        string opponentbody = UserData.BattleTextureIndexToPath(m_duelopponent.CharId, DSUtil.ItemID2Class(m_duelopponent.EquippedItemList[0]));
        ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, opponentbody);


        string OpponentPortrait = UserData.PortraitTextureIndexToPath(m_duelopponent.CharId, DSUtil.ItemID2Class(m_duelopponent.EquippedItemList[0]));
        ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, OpponentPortrait);

        foreach (var pet in m_duelopponent.PetList)
        {
            if (pet == null)
                continue;
            string tex = DSTableDB.Pet.SelectByID(pet.PetTableID)[0].TEXTURE;

            var petdata = PetData.Create(pet.PetTableID, (int)pet.Lv);
            if (petdata == null)
                continue;

            ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, tex);
            ResourceMgr.Instance.CachingBundleData(ResourceType.MONSTER_IMAGE, tex + "_CUT");
            foreach (var skill in petdata.m_skilllist)
            {
                if (skill == null)
                    continue;

                ResourceMgr.GetFxPrefab(skill.m_skilldata.FIRE_FX);
                ResourceMgr.GetFxPrefab(skill.m_skilldata.HIT_FX);
                ResourceMgr.GetFxPrefab(skill.m_skilldata.STATUS_FX);
                ResourceMgr.GetFxPrefab(skill.m_skilldata.INTERVAL_FX);
            }
        }

        CachingPlayerResources();
    }

    /// <summary>
    /// Cache of spot info keyed by spot ID. SetSpotInfo and the GetSpotInfo coroutine fill it, and
    /// ClearSpotInfo and ClearCurrentStage remove spots so they are fetched again.
    /// </summary>
    Dictionary<int, SpotInfo> m_spotinfomap = new Dictionary<int, SpotInfo>();

    /// <summary>
    /// スポット情報をクリア
    /// </summary>
    public void ClearAllSpotInfo()
    {
        m_spotinfomap.Clear();
        m_spotstageinfo.Clear();
    }

    /// <summary>
    /// Inserts or replaces the info for its SpotId, so a repeated ID overwrites the earlier entry.
    /// </summary>
    public void SetSpotInfo(SpotInfo spotinfo)
    {
        if (m_spotinfomap.ContainsKey(spotinfo.SpotId) == false)
        {
            m_spotinfomap.Add(spotinfo.SpotId, spotinfo);
        }
        else
        {
            m_spotinfomap[spotinfo.SpotId] = spotinfo;
        }
    }

    /// <summary>
    /// Cache-only lookup: returns null for a spot that has not been loaded, without sending any
    /// request.
    /// </summary>
    public SpotInfo GetSpotInfo(int spotid)
    {
        if (m_spotinfomap.ContainsKey(spotid))
        {
            return m_spotinfomap[spotid];
        }
        return null;
    }

    /// <summary>
    /// Coroutine form: on a cache miss it requests the spot from the server and caches the answer.
    /// Every path calls result exactly once, with null on no answer or with an error dialog on a
    /// failure code.
    /// </summary>
    public IEnumerator GetSpotInfo(int spotid, System.Action<SpotInfo> result)
    {
        if (m_spotinfomap.ContainsKey(spotid) == false)
        {
            CSPacket.SpotInfoReqPacket req = new CSPacket.SpotInfoReqPacket();
            req.SpotId = spotid;
            JObject ansobj = null;
            yield return Instance.StartCoroutine(GALRALIX.Server.SendAndWait(req,x =>ansobj = x));
            if (ansobj == null)
            {
                result(null);
                yield break;
            }

            var ans = ansobj.ToObject<SCPacket.SpotInfoPacket>();
            if (ans.ErrorCode != ContentsErrorCode.SUCCESS)
            {
                string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
                GALRALIX.UI.ShowDialog(UIDialog.Type.OK,msg,true);
                result(null);
                yield break;
            }
            // Only successful answers are cached, so a failed spot is requested again on the next
            // call.
            m_spotinfomap.Add(spotid, ans.SpotInfo);
        }

        result(m_spotinfomap[spotid]);
    }

    /// <summary>
    /// スポット情報を削除する
    /// </summary>
    /// <param name="spotid"></param>
    public void ClearSpotInfo(int spotid)
    {
        m_spotinfomap.Remove(spotid);
        m_spotstageinfo.Remove(spotid);

        PlayerData.Instance.SetSpotClear(spotid);
    }

    /// <summary>
    /// Marks the current stage cleared in the cached spot. The current spot must be in the map, and
    /// m_stagetabledata must be set, which StartDungeon does.
    /// </summary>
    public void ClearCurrentStage()
    {

        SpotInfo spotinfo = m_spotinfomap[m_spotdata.ID];
        spotinfo.MarkUpStageCleared((int)m_stagetabledata.ID);

        // スポットが消えたら再取得するようスポット情報を消す
        if (spotinfo.Map[spotinfo.BossStageIndex].Cleared)
        {
            // When the boss stage is cleared, the next clear count is remembered and the three
            // world-map screens are told the whole spot was cleared. Otherwise they are told only
            // a stage was cleared.
            m_lastspotclearcount = spotinfo.ClearCount + 1;
            ClearSpotInfo(m_spotdata.ID);
            UIDungeonGate.m_update = WorldmapUpdate.SpotClear;
            UIDungeonGateEvent.m_update = WorldmapUpdate.SpotClear;
            UIRaidSpotList.m_update = WorldmapUpdate.SpotClear;
        } 
        else
        {
            UIDungeonGate.m_update = WorldmapUpdate.StageClear;
            UIDungeonGateEvent.m_update = WorldmapUpdate.StageClear;
            UIRaidSpotList.m_update = WorldmapUpdate.StageClear;
        }
    }

    /// <summary>
    /// Returns the remembered stage index for a spot. A spot with no record is registered at its
    /// StartStageIndex, which needs the spot info to be cached. This registration is not written to
    /// the file.
    /// </summary>
    public int GetLastStageIndex(int spotid)
    {
        if (m_spotstageinfo.ContainsKey(spotid))
        {
            return m_spotstageinfo[spotid].lastindex;
        }
        else
        {
            // 未登録であればStartStageIndexの値を登録する
            m_spotstageinfo.Add(spotid, new SpotStageInfo(m_spotinfomap[spotid].StartStageIndex));
            return m_spotinfomap[spotid].StartStageIndex;
        }
    }

    /// <summary>
    /// Records the index of the chosen stage and writes the whole stage map to local storage on
    /// every call, so it survives a restart.
    /// </summary>
    public void SetLastStageIndex(int spotid, int stageid)
    {
        SpotInfo spotinfo = m_spotinfomap[spotid];
        // ステージIDからステージインデックスを決定する
        int index = spotinfo.GetStageIndex(stageid);

        if (m_spotstageinfo.ContainsKey(spotid))
        {
            m_spotstageinfo[spotid].lastindex = index;
        }
        else
        {
            m_spotstageinfo.Add(spotid, new SpotStageInfo(index));
        }

        // ステージ情報をローカルセーブする
        Instance.SaveSpotStageInfo(); 
    }

    /// <summary>
    /// Always returns an entry, creating a default SpotStageInfo on the first request for a spot.
    /// </summary>
    public SpotStageInfo GetSpotStageInfo(int spotid)
    {
        if (m_spotstageinfo.ContainsKey(spotid))
        {
            return m_spotstageinfo[spotid];
        }
        m_spotstageinfo.Add(spotid, new SpotStageInfo());
        return m_spotstageinfo[spotid];
    }

    public Spot_Data GetSpotData(string spotname)
    {
        Spot_Data t = null;
        DSTableDB.Spot.rowsByNAME.TryGetValue(spotname, out t);
        return t;
    }

    /// <summary>
    /// spot_stageのセーブデータをファイルに保存
    /// </summary>
    public void SaveSpotStageInfo()
    {
        // The dictionary is serialized as one JSON object whose property names are the spot IDs,
        // written to the player's save file name plus _stage.
        JObject jobj = JObject.FromObject(m_spotstageinfo);
        FileUtility.writeStringToFile(jobj.ToString(), PlayerData.Instance.SaveDataFileName + "_stage",true);
    }

    /// <summary>
    /// spot_stageのセーブデータをファイルから読み込む
    /// </summary>
    public void LoadSpotStageInfo()
    {
        // A missing file leaves the current map unchanged. Otherwise the parsed map replaces it
        // completely, with the JSON property names read back as int keys.
        string text = FileUtility.readStringFromFile(PlayerData.Instance.SaveDataFileName + "_stage",true);
        if (text == null)
        {
            return;
        }

        JObject jobj = JObject.Parse(text);
        m_spotstageinfo = jobj.ToObject<Dictionary<int, SpotStageInfo>>(); 
    }

    Dictionary<int, SpotStageInfo> m_spotstageinfo = new Dictionary<int, SpotStageInfo>();

    public DateTime m_eventupdated = DateTime.MinValue;
    public Dictionary<int, EventDungeonData> m_eventdungeonmap = new Dictionary<int, EventDungeonData>();
    public Dictionary<int, EventDungeonData> m_raideventmap = new Dictionary<int, EventDungeonData>();
    public DSBool m_allstageenterable = (DSBool)false;

    /// <summary>
    /// Refetches the event list when three minutes or more have passed, or when both event maps are
    /// empty. A null answer leaves the cached maps as they are.
    /// </summary>
    public IEnumerator RequestEventList()
    {
        var delta = DateTime.Now - m_eventupdated;
        if (delta.TotalMinutes >= 3 || m_eventdungeonmap.Count + m_raideventmap.Count == 0)
        {
            CSPacket.UpdateEventDungeonListReqPacket req = new CSPacket.UpdateEventDungeonListReqPacket();
            JObject ansobj = null;
            yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansobj = x));
            if (ansobj == null)
                yield break;

            var ans = ansobj.ToObject<SCPacket.SendEventDungeonListPacket>();
            SetEventDungeonData(ans.EventDungeonDataList);
        }
    }

    /// <summary>
    /// Replaces both maps: events not in the Event table are dropped, RAID events go to the raid
    /// map and all others to the event dungeon map. EventIds must be unique within datalist,
    /// because Add throws on a repeated key.
    /// </summary>
    public void SetEventDungeonData(List<EventDungeonData> datalist)
    {
        m_eventupdated = DateTime.Now;
        m_eventdungeonmap.Clear();
        m_raideventmap.Clear();
        foreach (var data in datalist)
        {
            // EndTime is shifted back nine hours and then moved by m_timetoadjust, so later
            // comparisons with DateTime.Now use the client clock.
            data.EndTime = AdjustToClientTime(data.EndTime.AddHours(-9));
            Event_Data ev = null;
            if (DSTableDB.Event.rowsByID.TryGetValue(data.EventId, out ev))
            {
                if (ev.EVENT_TYPE == "RAID")
                    m_raideventmap.Add(data.EventId, data);
                else
                    m_eventdungeonmap.Add(data.EventId, data);
            }
        }

        UpdateRaidInfo();
    }

    /// <summary>
    /// Merges the list into the existing maps, inserting or replacing by EventId. Unlike
    /// SetEventDungeonData it does not clear them or reset m_eventupdated.
    /// </summary>
    public void UpdateEventDungeonData(List<EventDungeonData> datalist)
    {
        foreach (var data in datalist)
        {
            data.EndTime = AdjustToClientTime(data.EndTime.AddHours(-9));
            Event_Data ev = null;
            if (DSTableDB.Event.rowsByID.TryGetValue(data.EventId, out ev))
            {
                if (ev.EVENT_TYPE == "RAID")
                {
                    if (m_raideventmap.ContainsKey(data.EventId))
                        m_raideventmap[data.EventId] = data;
                    else
                        m_raideventmap.Add(data.EventId, data);
                }
                else
                {
                    if (m_eventdungeonmap.ContainsKey(data.EventId))
                        m_eventdungeonmap[data.EventId] = data;
                    else
                        m_eventdungeonmap.Add(data.EventId, data);
                }
            }
        }

        UpdateRaidInfo();
    }

    public EventDungeonData GetEventData(int id)
    {
        if (m_eventdungeonmap.ContainsKey(id))
            return m_eventdungeonmap[id];
        return null;
    }

    public EventDungeonData GetRaidEventData(int id)
    {
        if (m_raideventmap.ContainsKey(id))
            return m_raideventmap[id];
        return null;
    }

    public static RaidInfo m_raidinfo = new RaidInfo();

    /// <summary>
    /// Resets the raid info when no raid event is cached. Otherwise it takes the first raid event
    /// in the dictionary, follows its first SPOT name to the spot row, and loads that spot's RAID
    /// entry.
    /// </summary>
    public static void UpdateRaidInfo()
    {
        if(Instance.m_raideventmap.Count == 0)
        {
            m_raidinfo.Init();
            return;
        }

        // Only one raid event is used. With several cached, which one comes first depends on
        // dictionary enumeration order.
        var rdata = Instance.m_raideventmap.Values.ToArray()[0];
        if (rdata == null)
            return;

        var ev = DSTableDB.Event.rowsByID[rdata.EventId];
        if (ev == null)
            return;

        var sp = DSTableDB.Spot.rowsByNAME[ev.SPOT[0]];
        if (sp == null)
            return;

        m_raidinfo.SetRaid(sp.RAID);
    }

    /// <summary>
    /// A raid counts as open only when a raid event is cached and both the raid table data and the
    /// boss stage data were loaded by SetRaid.
    /// </summary>
    public static bool IsRaidOpen
    {
        get
        {
            return Instance.m_raideventmap.Count > 0 && m_raidinfo.m_raidtabledata != null && m_raidinfo.m_bossstagedata != null;
        }
    }

    /// <summary>
    /// Removes raid events whose converted EndTime has passed, then rebuilds the raid info from
    /// what remains.
    /// </summary>
    public void CheckExpiredRaidEvent()
    {
        List<int> removedlist = new List<int>();
        foreach(var elem in m_raideventmap)
        {
            if(DateTime.Now > elem.Value.EndTime)
            {
                removedlist.Add(elem.Value.EventId);
            }
        }

        if(removedlist.Count > 0)
            m_raidinfo.Init();

        // Removal happens after the scan because changing a Dictionary while enumerating it
        // throws.
        foreach(var eventid in removedlist)
        {
            m_raideventmap.Remove(eventid);
        }

        UpdateRaidInfo();
    }

    // デフォルトの値はプロトコルに合わせて日本時間で解釈されるのでサーバータイムと違う値になる
    // この数値を求めるための関数
    public static TimeSpan m_timetoadjust= TimeSpan.Zero;
    /// <summary>
    /// Years below 10 are moved forward ten years before the offset is added, so DateTime.MinValue
    /// becomes year 11 and subtracting the offset cannot go out of range. With m_timetoadjust at
    /// zero, only that year shift applies.
    /// </summary>
    public static DateTime AdjustToClientTime(DateTime clienttime)
    {
        try
        {
            if (clienttime.Year < 10)
                clienttime = clienttime.AddYears(10);
            var ans = clienttime.Add(m_timetoadjust);
            return ans;
        }
        catch 
        {
            // Any exception, such as a result past DateTime.MaxValue, returns MinValue instead of
            // throwing to the caller.
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// The reverse of AdjustToClientTime: the same year rule, then the offset is subtracted.
    /// CheckDateCoroutine uses it to read today's day in server time.
    /// </summary>
    public static DateTime AdjustToServerTime(DateTime servertime)
    {
        try
        {
            if (servertime.Year < 10)
                servertime = servertime.AddYears(10);
            var ans = servertime.Subtract(m_timetoadjust);
            return ans;
        }
        catch
        {
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// Resuming runs a version check, but pausing pushes the next allowed check ten minutes ahead,
    /// so a resume within ten minutes of pausing skips it.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            CheckVersion();
        }
        else
        {
            m_nextversioncheck = System.DateTime.Now.AddMinutes(10.0);
        }
    }

    DateTime m_nextversioncheck = DateTime.MinValue;
    /// <summary>
    /// Runs at most once every ten minutes. The timer advances even during a tutorial, where the
    /// check is skipped, and m_chekingversion stops a second coroutine while one is running.
    /// </summary>
    public void CheckVersion()
    {
        if (System.DateTime.Now < m_nextversioncheck)
            return;
        m_nextversioncheck = System.DateTime.Now.AddMinutes(10.0);
        if (IsTutorial)
        {
            return;
        }

        if (m_chekingversion)
            return;
        m_chekingversion = true;
        StartCoroutine(CheckVersionCoroutine());
    }

    bool m_chekingversion = false;
    WWW m_out = null;

    /// <summary>
    /// Downloads url into m_out, retrying until it succeeds and showing a failure dialog after each
    /// error. After the third failure it shows a system-fault dialog and calls Application.Quit.
    /// The caller reads the result from m_out.
    /// </summary>
    IEnumerator LoadWWW(string url)
    {
        bool ok = false;
        int errorcount = 0;
        while (!ok)
        {
            m_out = new WWW(url);
            yield return m_out;
            if (m_out.error == null)
            {
                ok = true;
            }
            else
            {
                errorcount++;
                if (errorcount > 2)
                {
                    yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_SYSTEM_FAULT",StringTableType.UI)));
                    Application.Quit();
                }
                yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, DSUtil.OutputString("STR_UI_VERSIONINFO_FAILED", StringTableType.UI)));
            }
        }
    }

    /// <summary>
    /// Checks, in order, the maintenance notice, the server list, the minimum app version and the
    /// version of each patch file. Any blocking result shows a dialog and quits. m_chekingversion
    /// is cleared only when the coroutine reaches its end.
    /// </summary>
    IEnumerator CheckVersionCoroutine()
    {
        // アンダーコンストラクションチェック
        m_out = new WWW(string.Format("{0}/undercontruction.txt", AssetBundleLoad.Instance.patcherpathurl, BillingMgr.Instance.ShopType.ToString()));
        yield return m_out;
        // A notice file with more than two characters is shown to the player as it is, followed by
        // a quit. A shorter or missing file means no maintenance.
        if (m_out.error == null && m_out.text.Length > 2)
        {
            yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, m_out.text));
            Application.Quit();
        }
        m_out.Dispose();

        // サーバーリストの取得
        yield return StartCoroutine(LoadWWW(string.Format("{0}/{1}", AssetBundleLoad.Instance.patcherpathurl, AssetBundleLoad.Instance.serverlistfilename)));
        TableDataMgr.Instance.ReadServerList(m_out.text);


        // バージョンチェック
        if (ResourceMgr.Instance.MinVersionCode > ResourceMgr.Instance.VersionCode)
        {
            yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, DSUtil.OutputString("NEW_VERSION_DOWNLOAD",
            StringTableType.UI)));
            Application.Quit();
        }

        yield return StartCoroutine(LoadWWW(String.Format("{0}/FileVersion.txt", AssetBundleLoad.Instance.finalpatcherurl)));

        // Each line of the file version list has the form name/version, such as "abc/3". Lines
        // with fewer than two fields or a non-integer version are skipped.
        var lines = m_out.text.Split('\n');
        m_out.Dispose();
        Dictionary<string, int> fileversions = new Dictionary<string, int>();
        foreach (var cur in lines)
        {
            var col = cur.Split('/');
            if (col.Length < 2)
                continue;

            int ver = 0;
            if (int.TryParse(col[1], out ver) == false)
                continue;

            fileversions.Add(col[0], ver);
        }

        foreach (var cur in fileversions)
        {
            if (cur.Key.Length < 1)
                continue;

            string Url = string.Format("{0}/{1}.bin", AssetBundleLoad.Instance.finalpatcherurl, cur.Key);
            // Any bundle whose listed version is not in Unity's cache means a new patch is out, so
            // the app shows a notice and quits.
            if (!Caching.IsVersionCached(Url, cur.Value))
            {
                yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, DSUtil.OutputString("STR_UI_NEWPATCH_DETECTED", StringTableType.UI)));
                Application.Quit();
            }
        }


        m_chekingversion = false;
    }

    bool m_chekingdate = false;

    /// <summary>
    /// Starts the date check unless one is already running.
    /// </summary>
    public void CheckDate()
    {
        if (m_chekingdate)
            return;
        m_chekingdate = true;
        StartCoroutine(CheckDateCoroutine());
    }
    int m_prevday = 0;
    /// <summary>
    /// Compares today's day of month in server time with the last day seen. The first call only
    /// records the day, since m_prevday starts at 0.
    /// </summary>
    IEnumerator CheckDateCoroutine()
    {
        // ローカル日付と日付をチェックする
        int today = AdjustToServerTime(DateTime.Now).Day;
        if (m_prevday != today)
        {
            // A later change, for example from 14 to 15, shows the date-changed dialog, returns to
            // the title page and stops the music.
            if (m_prevday > 0)
            {
                yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, DSUtil.OutputString("STR_UI_DATE_CHANGED", StringTableType.UI)));
                GALRALIX.UI.ClearAndPushPage("Common_Title");
                SoundMgr.Instance.StopBGM();
            }
            m_prevday = today;
        }

        m_chekingdate = false;
    }

    /// <summary>
    /// Shows the device-change-completed message and quits the app once the player confirms it.
    /// </summary>
    public void MigrationComplete()
    {
        StartCoroutine(ForceQuitApp());
    }

    IEnumerator ForceQuitApp()
    {
        string MessageString = DSUtil.OutputString("STR_CAUTION_MACHINE_CHANGE_COMPLETED", StringTableType.UI);

        yield return StartCoroutine(GALRALIX.UI.ShowDialogVarAndWait(UIDialog.Type.OK, MessageString, true));
        Application.Quit();
    }
}
