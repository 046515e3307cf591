/*
 * Keeps the player's client-side account state: currencies, stamina, item and pet inventories,
 * equipment slots, pet decks, stage and spot progress, lock lists and tutorial flags. Server
 * packets fill it through _SetUserLoginData, reached from SetUserLoginData at login or
 * SetServerFullData on a full reload. Local comma-separated save files, all named from
 * SaveDataFileName, are read by LoadDataFromFile; if either main file fails to parse, inventories
 * are cleared, the saves deleted and full data requested from the server. Mutators mark the object
 * dirty through Notify or write the files again through SaveDataToFile, which is gated by
 * m_bLoaded and isQuit. CheckVerifyData sends counts and sums of the local collections so the
 * server can compare them with its own.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

public class UserData : Unit
{
    #region 변수.상수

    #region  플레이어 정보
    public DSInt presentPoint = (DSInt)0;
    public DSInt presentPointMax = (DSInt)3;
    public DSInt duelPoint = (DSInt)0;
    public DSInt duelPointMax = (DSInt)3;

    /// <summary>
    /// Set by CheckVerifyData to the category mask of the most recent verify request; it starts as
    /// ALL.
    /// </summary>
    public static DS_ServerClient.VerifyDataErrorType m_lastverifytype = DS_ServerClient.VerifyDataErrorType.ALL;
    /// <summary>
    /// CheckVerifyData sets this to true when it sends a verify request.
    /// </summary>
    public static bool m_waitingverify;

    /// <summary>
    /// Dirty is raised by Notify and UpdateHpSlider, updatestamina by Notify_Stamina; this class
    /// only sets them and never reads or clears them.
    /// </summary>
    protected bool Dirty;
    protected bool updatestamina;

    /// <summary>
    /// Gates unforced SaveDataToFile calls; it becomes true only after a clean local load in
    /// LoadDataFromFile or a completed SetServerFullData.
    /// </summary>
    bool m_bLoaded;
    public string m_machinechangepassword = string.Empty;

    public DS_ServerClient.SCPacket.PvpSummaryInfoPacket m_pvpSummaryInfo = new DS_ServerClient.SCPacket.PvpSummaryInfoPacket();

    /// <summary>
    /// Sends an empty PvP summary request and passes this object's gameObject as the second
    /// argument to Send, where the verify and full-data requests pass null.
    /// </summary>
    public void RequestPvpSummaryInfo()
    {
        CSPacket.RequestPvpSummaryInfoPacket request = new CSPacket.RequestPvpSummaryInfoPacket();

        GALRALIX.Server.Send(request, this.gameObject);
    }


    /// <summary>
    /// Filled from the login packet's AbsoluteStamina; UpdateLevel adds it to the level table's
    /// MAX_STAMINA to get MaxStamina.
    /// </summary>
    public int absoluteAP = 0;
    public int absolutePP = 0;

    //임시
    public void ApUpdate(bool force)
    {
        if (!force && GALRALIX.UI.GetCurrentPage() == UIPageType.Dungeon) return;   // UITopPlayerInfo 인스턴스가 필요한 관계로 조건 packet 받거나 UITopPlayerInfo나왔을때

        CurrentApRegenTime = DateTime.UtcNow;
        TimeSpan ts = CurrentApRegenTime - LastApRegenTime;

        // The cast binds before the division, so this is integer division. For example, 1000
        // elapsed seconds give 1000 / 360 = 2 points.
        int playTime = (int)ts.TotalSeconds / 360;
        // Seconds already spent inside the current 360-second step, as a non-positive number. With
        // 1000 seconds this is 720 - 1000 = -280.
        int remainTime = 360 * playTime - (int)ts.TotalSeconds;

        // Turns that into the seconds left until the next point: -280 + 360 = 80. At an exact
        // boundary, such as 720 seconds, it is 0 + 360 = 360, so the value runs from 1 to 360.
        remainTime += 360;

        if ((int)m_Stamina != playTime || remainTime != RemainTimeOfStaminaRegen)
        {
            // Bought extra stamina is added on top of the time-based points, and the result is
            // clamped to 0..999 before it is stored.
            m_Stamina = (DSInt)Mathf.Clamp(playTime + (int)additionalap, (int)0, 999);

            //보냄
            RemainTimeOfStaminaRegen = remainTime;
            UITopPlayerInfo.UpdateRechargeText();
            Notify_Stamina();
        }

        // At or above the level cap, the value is replaced by MaxStamina plus additionalap and the
        // countdown shows 0. For example, MaxStamina 50, additionalap 5 and 60 elapsed points
        // store 55.
        if ((int)m_Stamina >= MaxStamina)
        {
            m_Stamina = (DSInt)Mathf.Clamp(MaxStamina + (int)additionalap, 0, 999);
            RemainTimeOfStaminaRegen = 0;
            UITopPlayerInfo.UpdateRechargeText();
            Notify_Stamina();
        }
    }

    /// <summary>
    /// Backing stores for the currency properties further down. The magic stone total is the sum of
    /// the normal and cash stores.
    /// </summary>
    private DSInt m_Rubit { get; set; }
    private DSInt m_CashMagicStone { get; set; }    // 쇼핑에서 구입했던 캐쉬 마법석(패킷에서 쓰임)
    private DSInt m_MagicStoneNormal { get; set; }  // 일반 마법석(패킷에서 쓰임)
    public DSInt m_Stamina { get; set; }            // 회복량
    public DSInt m_staminaitem { get; set; }        // 스테미나 아이템 사용량

    /// <summary>
    /// Set at login from the server's last regen time, converted to UTC and adjusted to client
    /// time. ApUpdate measures DateTime.UtcNow against it.
    /// </summary>
    public DateTime LastApRegenTime { get; set; }
    public DSInt additionalap { get; set; }         //추가AP 구입여부
    public DateTime CurrentApRegenTime { get; set; }
    public int RemainTimeOfStaminaRegen { get; set; }


    /// <summary>
    /// One bool per tutorial type, indexed by the enum value. The setters and the getter create it
    /// with 22 entries, and SetTutorialFlags(long) fills entry i from bit i.
    /// </summary>
    public bool[] m_tutorialflags { get; set; }
    /// <summary>
    /// UpdateLoginBonusStandardTime moves this forward by one day on each call.
    /// </summary>
    public DateTime ServerStandardTime { get; set; }
    public DSInt m_advpoint { get; set; }
    /// <summary>
    /// Set by UpdateLevel to the level row's MAX_STAMINA plus absoluteAP; ApUpdate uses it as the
    /// stamina cap.
    /// </summary>
    public int MaxStamina { get; set; }


    private int m_MaxItemInventory;
    private int m_MaxPetInventory;
    /// <summary>
    /// Set from the login packet's inventory slot count; the setter marks the data dirty.
    /// </summary>
    public int MaxItemInventory
    {
        get { return m_MaxItemInventory; }
        set { m_MaxItemInventory = value; Notify(); }
    }
    public int MaxPetInventory
    {
        get { return m_MaxPetInventory; }
        set { m_MaxPetInventory = value; Notify(); }
    }

    private string m_Memo;
    /// <summary>
    /// Its setter also calls SaveDataToFile(false), so a new memo reaches disk only once m_bLoaded
    /// is true.
    /// </summary>
    public string Memo
    {
        get { return m_Memo; }
        set { m_Memo = value; SaveDataToFile(false); }
    }

    public string m_texture;
    public string m_portraitCut;
    public int m_petgroup;
    public string InviteCode { get; set; }
    public int InviteCodeUsedCount { get; set; }
    public bool FriendInviteCodeUsed { get; set; }
    public bool IsReviewReward;    // 리뷰 보상 여부

    public DateTime m_birthdate { get; set; }
    public bool m_parentagree { get; set; }

    public int m_ResetSpotDay;
    public short StageRound { get; set; }
    public DSInt m_EXP { get; set; }
    public DSInt m_MaxEXP { get; set; }

    public DSInt m_currentround { get; set; }
    /// <summary>
    /// Read from the shared config table's PC_MAX_LEVEL row on every access; nothing is cached.
    /// </summary>
    public static DSInt MaxLevel
    {
        get
        {
            return DSTableDB.SharedConfig.rowsByNAME["PC_MAX_LEVEL"].INTVALUE;
        }
    }
    #endregion


    #region  인벤토리 데이터
    public bool CashItemBuyFlag;

    /// <summary>
    /// Clears manager, mail UI and friend state together with this object's progress sets, lock
    /// lists and pet guide, then clears every tutorial flag. Item and pet inventories and equipment
    /// are left as they are.
    /// </summary>
    public void ResetData()
    {
        PlayerData.Instance.m_machinechangepassword = string.Empty;
        DungeonManager.Instance.ClearAllSpotInfo();
        MailManager.Instance.DataReset();
        UIMailBox.m_mailbarlist.Clear();
        UIMailBox.m_mailidlist.Clear();
        FriendManager.Instance.DataReset();
        m_StageClearInfo.Clear();
        m_SpotInfo.Clear();
        //공용 스팟 넣어둠
        m_SpotInfo.Add(1);

        m_spotclearinfo.Clear();
        m_popupinfo.Clear();

        m_lockeditemlist.Clear();
        m_lockedpetlist.Clear();
        m_PetGuideList.Clear();
        SetTutorialFlags(0);
    }

    /// <summary>
    /// Locks are kept as UniqueId cast to int in hash sets. Adding an existing id or removing an
    /// absent one changes nothing.
    /// </summary>
    public void AddLock(ItemData itemdata) { m_lockeditemlist.Add((int)itemdata.UniqueId); }
    public void RemoveLock(ItemData itemdata) { m_lockeditemlist.Remove((int)itemdata.UniqueId); }
    public bool CheckLock(ItemData itemdata) { return m_lockeditemlist.Contains((int)itemdata.UniqueId); }
    public void AddLock(PetData petdata) { m_lockedpetlist.Add((int)petdata.UniqueId); }
    public void RemoveLock(PetData petdata) { m_lockedpetlist.Remove((int)petdata.UniqueId); }
    public bool CheckLock(PetData petdata) { return m_lockedpetlist.Contains((int)petdata.UniqueId); }

    protected int[] SlotFriendID = new int[6];             //몇번째 동료인지 저장
    /// <summary>
    /// m_petlist is read as five groups of six pet unique ids, so group g uses entries g*6 to
    /// g*6+5; for example, group 2 uses entries 12 to 17. Selecting a group rebuilds all six
    /// m_EquipPet slots from those ids. An id of 0, or one not in the inventory, gives a null slot
    /// through GetPetData. UpdateEquip runs afterward.
    /// </summary>
    public void SelectPetDeck(int index) { m_petgroup = index; for (int i = 0; i < 6; i++) { m_EquipPet[i] = GetPetData(m_petlist[index * 6 + i]); }; UpdateEquip(); }
    /// <summary>
    /// Stores the pet's unique id, or 0 for null, in the deck list. The live m_EquipPet slot is
    /// changed and UpdateEquip called only when the edited group is the selected one.
    /// </summary>
    public void SetPetDeck(int group, int slot, PetData petdata) { if (petdata != null) { m_petlist[6 * group + slot] = (int)petdata.UniqueId; } else { m_petlist[6 * group + slot] = 0; } if (m_petgroup == group) { m_EquipPet[slot] = petdata; UpdateEquip(); } }
    public void SetPetDeck(int slot, PetData petdata) { SetPetDeck(m_petgroup, slot, petdata); }
    public void SetPetDeck(int slot, int petuid) { PetData petdata = GetPetData(petuid); SetPetDeck(m_petgroup, slot, petdata); }
    public void SetPetDeck(int group, int slot, int petuid) { PetData petdata = GetPetData(petuid); SetPetDeck(group, slot, petdata); }
    public PetData GetPetDeck(int group, int slot) { return GetPetData(m_petlist[6 * group + slot]); }
    public PetData GetPetDeck(int slot) { return GetPetData(m_petlist[6 * m_petgroup + slot]); }
    /// <summary>
    /// Searches all 30 deck entries across every group, not just the selected one.
    /// </summary>
    public bool CheckPetInDeck(PetData petdata) { for (int i = 0; i < 30; i++) { if (m_petlist[i] == (int)petdata.UniqueId) return true; } return false; }
    /// <summary>
    /// Five consumable slots. RemoveAllEquipConsumeItem fills them with nulls, and
    /// LoadEquipItemData and SaveEquipItemData walk whatever count the list currently has.
    /// </summary>
    protected List<ItemData> m_EquipConsumeItem = new List<ItemData>(5);
    protected List<ItemData> m_ItemInventory = new List<ItemData>();
    protected List<PetData> m_PetInventory = new List<PetData>();
    /// <summary>
    /// Stage id to clear count. A key that is present means the stage is opened, so a count of 0 is
    /// opened but not cleared; DailySpotReset writes such zeros.
    /// </summary>
    protected Dictionary<int, int> m_StageClearInfo = new Dictionary<int, int>();
    /// <summary>
    /// Ids of opened spots; m_spotclearinfo holds the subset recorded as cleared.
    /// </summary>
    protected HashSet<int> m_SpotInfo = new HashSet<int>();
    protected HashSet<int> m_spotclearinfo = new HashSet<int>();
    protected HashSet<int> m_popupinfo = new HashSet<int>();      // 이전에 보여줬던 팝업에 대한 키정보
    public HashSet<int> m_lockeditemlist = new HashSet<int>();
    public HashSet<int> m_lockedpetlist = new HashSet<int>();
    private HashSet<int> m_PetGuideList = new HashSet<int>();      // 이펫 정보 팝업 획인 완료된 펫들의 TableId 보관
    /// <summary>
    /// Deck storage read by index 0 to 29. LoadEquipPetData and SaveEquipPetData move all 30
    /// entries plus m_petgroup through the "_s" save.
    /// </summary>
    public List<int> m_petlist = new List<int>(30);   //몇번째 펫인지 저장(펫구함)
    public CollectionBitFlag CollectionBitFlag = new CollectionBitFlag();
    /// <summary>
    /// Gacha token counts by id. Login assigns the packet's dictionary object itself, so this field
    /// and the packet share one map.
    /// </summary>
    public Dictionary<int, int> m_gachatokenmap = new Dictionary<int, int>();

    #endregion

    #endregion

    #region 함수
    public Spot_Data LastPlaySpot
    {
        get;
        set;
    }

    public int m_charid { get; set; }

    #region  데이터 로드/세이브

    /// <summary>
    /// The earliest time, by the local clock, at which VerifyItemData may send again; MinValue lets
    /// the first call through.
    /// </summary>
    private DateTime m_nextitemverifytime = DateTime.MinValue;

    #region 서버에서 FullLoad 하는 함수

    // LoginVerifyResPacket 프로세스에서 호출
    public void SetServerFullData(DS_ServerClient.UserFullData p_UserFullData)
    {
        _SetUserLoginData(p_UserFullData);
        IsReviewReward = p_UserFullData.IsReviewReward;
        this.Memo = DSUtil.GetServerString(p_UserFullData.Memo);
        this.InviteCode = p_UserFullData.InviteCode;
        this.InviteCodeUsedCount = p_UserFullData.InviteCodeUsedCount;
        this.FriendInviteCodeUsed = p_UserFullData.FriendInviteCodeUsed;
        this.m_birthdate = p_UserFullData.BirthDate;
        this.m_parentagree = false;
        // The chained assignment stores the packet's StageRound in StageRound, then widens it to
        // int and casts it to DSInt for PlayerData's current round.
        PlayerData.Instance.m_currentround = (DSInt)(int)(this.StageRound = p_UserFullData.StageRound);
        this.m_charid = p_UserFullData.CharId;

        // Portrait paths are built for the WAR class here, while SetUserLoginData uses m_class.
        this.m_texture = TextureIndexToPath(this.m_charid, PetClass.WAR);
        this.m_portraitCut = PortraitTextureIndexToPath(m_charid, PetClass.WAR);
        m_gender = TextureIndexToGender(p_UserFullData.CharId);

        SetTutorialFlags(p_UserFullData.TutorialProgress);

        if (!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE)) return;

        UpdateLevel();
        // flag 에 따라 FLAG_NEW_ITEM을 설정하기 위함
        CreateShopItemNewData(true);

        m_ResetSpotDay = p_UserFullData.ResetSpotDay;
        // 데이터를 설정한다음 저장
        SaveDataToFile(true);

        // DataLoad 성공표시
        m_bLoaded = true;
    }

    #endregion

    // 초기 데이터 로딩에서 설정하는 함수
    public void SetUserLoginData(DS_ServerClient.UserLoginData UserLoginData)
    {
        //서버의 유저ID, 서비스ID, 캐릭터ID등의 데이터 설정

        _SetUserLoginData(UserLoginData);

        CreateShopItemNewData(false);

        LoadDataFromFile();
        UpdateLevel();
        UpdateEquip();

        this.m_texture = TextureIndexToPath(this.m_charid, m_class);
        this.m_portraitCut = PortraitTextureIndexToPath(m_charid, m_class);
        // Gender comes from the texture path string here, while SetServerFullData reads it from
        // the character table.
        m_gender = TextureToGender(m_texture);

        if (PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE))
        {
            // 데이터가 엉켰니...??
            CheckVerifyData(VerifyDataErrorType.ALL);
        }
    }

    /// <summary>
    /// Returns 0 for an id with no entry in the token map.
    /// </summary>
    public int GetGachaToken(int id)
    {
        if (m_gachatokenmap.ContainsKey(id))
            return m_gachatokenmap[id];
        else
            return 0;
    }

    /// <summary>
    /// Copies the fields shared by both login packets. Setting MaxItemInventory and MaxPetInventory
    /// through their properties also marks the data dirty.
    /// </summary>
    private void _SetUserLoginData(DS_ServerClient.UserLoginData UserLoginData)
    {
        StageRound = UserLoginData.StageRound;
        ServerMgr.Instance.UserUniqueId = UserLoginData.Id;
        ServerMgr.Instance.ServiceId = UserLoginData.ServiceId;
        m_name = UserLoginData.Name;
        m_charid = UserLoginData.CharId;
        m_CashMagicStone = (DSInt)UserLoginData.CashMagicStone;
        m_MagicStoneNormal = (DSInt)UserLoginData.MagicStone;
        m_level = (DSInt)(int)UserLoginData.Level;
        m_EXP = (DSInt)UserLoginData.Exp;
        m_Rubit = (DSInt)UserLoginData.Rubit;

        // The server time is converted to UTC before the client-time adjustment; ApUpdate later
        // compares it with DateTime.UtcNow.
        LastApRegenTime = DungeonManager.AdjustToClientTime(UserLoginData.LastStaminaRegenTime.ToUniversalTime());
        // 아이템 슬롯의 개수
        MaxItemInventory = UserLoginData.InvenSlotCount;
        // 펫 슬롯의 개수
        MaxPetInventory = UserLoginData.PetSlotCount;
        absoluteAP = UserLoginData.AbsoluteStamina;
        FriendManager.Instance.friendCoutnMax = UserLoginData.FriendSlotCount;
        // 튜토리얼 정보
        SetTutorialFlags(UserLoginData.TutorialProgress);
        m_advpoint = (DSInt)UserLoginData.AdventurePoint;
        CashItemBuyFlag = UserLoginData.CashItemBuyFlag;
        // Ap 추가 구입 여부
        additionalap = (DSInt)(int)UserLoginData.AdditionalStamina;
        // 스테미나 아이템 사용횟수
        m_staminaitem = (DSInt)UserLoginData.StaminaPoint;

        // The whole dictionary reference is replaced, so GetGachaToken reads the packet's map from
        // this point on.
        m_gachatokenmap = UserLoginData.GachaTokenMap;
    }

    public void UpdateLoginBonusStandardTime()
    {
        // Converts to local time and then adds 24 hours; each call moves the standard time one
        // more day ahead.
        this.ServerStandardTime = this.ServerStandardTime.ToLocalTime().AddDays(1.0);
    }

    /// <summary>
    /// Throttles item verification to at most once per five minutes of local clock. The timer moves
    /// only when a request is actually attempted.
    /// </summary>
    public void VerifyItemData()
    {
        if (DateTime.Now > this.m_nextitemverifytime)
        {
            PlayerData.Instance.CheckVerifyData(VerifyDataErrorType.ITEM);
            this.m_nextitemverifytime = DateTime.Now.AddMinutes(5.0);
        }
    }

    /// <summary>
    /// Sends the server a checksum of the local data: a count and sum per collection, for each
    /// category whose bit is set in verifytype. It does nothing until the prologue flag is set, or
    /// while the prologue is running. Categories not selected send zeros. For example, items with
    /// UniqueId 5 and 7 and Amount 3 and 1 give ItemCount 2, ItemTotalUId 12 and ItemTotalAmount 4.
    /// </summary>
    public void CheckVerifyData(VerifyDataErrorType verifytype)
    {
        if (!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE) || DungeonManager.Instance.m_prologueprogress) return;

        m_lastverifytype = verifytype;
        m_waitingverify = true;

        // 아이템
        int itemcount = 0;              /// 아이템 인벤토리 내의 아이템의 총 개수
        long itemtotaluid = 0;          /// 아이템 UniqueID의 총합
        int itemtotalamount = 0;        /// 아이템의 Amount의 총합
        // 펫
        int petcount = 0;               /// 펫 인벤토리의 펫 개수
        long pettotaluid = 0;           /// 펫 UniqueID의 총합
        int pettotaltableid = 0;        /// Pet 테이블이 UId의 총합
        // 스팟
        int spotcount = 0;              /// 스팟 인벤토리의 스팟 개수
        int spottotalid = 0;            /// 스팟 아이디 총합
        // 스테이지
        int stagecount = 0;             /// 스테이지 인벤토리의 스테이지 개수
        int stagetotalid = 0;           /// 스테이지 아이디 총합
        int stagetotalclearcount = 0;   /// 스테이지 클리어 횟수 총합

        long itemequipvalue = 0;
        long usableitemslotvalue = 0;
        long petequipvalue = 0;
        // 추가
        long itemtotalLvExp = 0;

        // 아이템
        if ((verifytype & VerifyDataErrorType.ITEM) > 0)
        {
            itemcount += m_ItemInventory.Count;

            foreach (var item in m_ItemInventory)
            {
                // Each UniqueId is cast to int before it is added to the long sum, and RefineLevel
                // and EXP go into the single itemtotalLvExp total.
                itemtotaluid += (int)item.UniqueId;
                itemtotalamount += (int)item.Amount;
                itemtotalLvExp += (int)item.RefineLevel;
                itemtotalLvExp += (int)item.EXP;
            }
            // Null equipment slots are skipped, so empty slots add nothing to the equip checksum.
            foreach (var item in m_EquipItem)
            {
                if (item == null) continue;
                itemequipvalue += (int)item.UniqueId;
            }
            foreach (var item in m_EquipConsumeItem)
            {
                if (item == null) continue;
                usableitemslotvalue += (int)item.UniqueId;
            }
        }

        // 펫
        if ((verifytype & VerifyDataErrorType.PET) > 0)
        {
            petcount += m_PetInventory.Count;

            foreach (var pet in m_PetInventory)
            {
                pettotaluid += (int)pet.UniqueId;
            }
            foreach (var pet in m_PetInventory)
            {
                pettotaltableid += (int)pet.m_tableid;
            }
            // Sums every deck entry in all groups, not just the equipped six; empty entries are 0
            // and add nothing.
            foreach (var pet in m_petlist)
            {
                petequipvalue += pet;
            }
        }

        // 스팟,스테이지
        if ((verifytype & VerifyDataErrorType.SPOTSTAGE) > 0)
        {
            spotcount += m_SpotInfo.Count;

            foreach (var info in m_SpotInfo)
            {
                spottotalid += info;
            }

            // A plain assignment here gives the same result as += because the counter starts at 0.
            stagecount = m_StageClearInfo.Count;

            foreach (var info in m_StageClearInfo)
            {
                stagetotalid += info.Key;
                stagetotalclearcount += info.Value;
            }
        }

        CSPacket.VerifyDataReqPacket verify = new CSPacket.VerifyDataReqPacket();
        // Only a request for exactly ALL is marked as the login verification; a partial mask such
        // as ITEM alone is not.
        verify.IsLogin = (verifytype == VerifyDataErrorType.ALL);
        verify.VerifyType = verifytype;

        verify.ItemCount = itemcount;
        verify.ItemTotalUId = itemtotaluid;
        verify.ItemTotalAmount = itemtotalamount;

        verify.PetCount = petcount;
        verify.PetTotalUId = pettotaluid;
        verify.PetTotalTableId = pettotaltableid;

        verify.SpotCount = spotcount;
        verify.SpotTotalId = spottotalid;
        verify.StageCount = stagecount;
        verify.StageTotalId = stagetotalid;
        verify.StageTotalClearCount = stagetotalclearcount;

        verify.ItemEquipValue = itemequipvalue;
        verify.UsableItemSlotValue = usableitemslotvalue;
        verify.PetEquipValue = petequipvalue;

        verify.ItemTotalLevelExp = itemtotalLvExp;

        GALRALIX.Server.Send(verify, null);
    }

    /// <summary>
    /// Reloads the level-dependent limits from the level-up table row for the current level. It
    /// skips on the dungeon page and when the level is 0 or less. MaxStamina is the table value
    /// plus absoluteAP; for example, 50 plus 10 gives 60. SetParameters runs last, after the new
    /// values are in place.
    /// </summary>
    public void UpdateLevel()
    {
        if (GALRALIX.UI.GetCurrentPage() == UIPageType.Dungeon) return;   // UITopPlayerInfo 인스턴스가 필요한 관계로 조건 packet 받거나 UITopPlayerInfo나왔을때

        if ((int)m_level <= 0)
        {
            return;
        }

        this.m_MaxEXP = DSTableDB.PC_Level_Up.rowsByLEVEL[(int)m_level].EXP;
        this.MaxStamina = (int)DSTableDB.PC_Level_Up.rowsByLEVEL[(int)m_level].MAX_STAMINA;

        // Both operands are whole numbers, so the float sum and FloorToInt return their exact
        // integer total for ordinary stamina values.
        this.MaxStamina = Mathf.FloorToInt((float)this.MaxStamina + (float)this.absoluteAP);
        FriendManager.Instance.friendCoutnMax = (int)DSTableDB.PC_Level_Up.rowsByLEVEL[(int)m_level].FRIEND_LIST;
        SetParameters();
    }

    // 세이브/로드 관련
    public string SaveDataFileName
    {
        get
        {
            // Every local save file name is this value plus a suffix, such as "_l", "_s", "_g",
            // "_f" or "_fav", so all of them depend on the account name, hashed the same in every run.
            return System.Linq.Enumerable.Aggregate(LoginInfo.Instance.accountName, 0, (h, c) => h * 31 + c).ToString();
        }
    }


    /// <summary>
    /// Clears the item and pet inventories, deletes the local save files and asks the server for
    /// full data, passing the failure flags as DataErrorType. It returns without doing anything
    /// when the tutorial UI reports the prologue completed, or while the prologue is running.
    /// </summary>
    private void ResetAndRequestFullDataByError(byte flags)
    {
        if (UISystemPage.Instance.m_tutorial.PrologueCompleted || DungeonManager.Instance.m_prologueprogress) return;
        m_ItemInventory.Clear();
        m_PetInventory.Clear();

        DeleteSaveFile();

        CSPacket.RequestUserFullDataPacket RequestUserFullData = new CSPacket.RequestUserFullDataPacket();
        RequestUserFullData.Reason = FullDataReason.NORMAL;
        RequestUserFullData.DataErrorType = flags;
        GALRALIX.Server.Send(RequestUserFullData, null);
    }

    /// <summary>
    /// Reads "_fav" in the layout SaveFavoriteData writes: item lock count, the item ids, pet lock
    /// count, the pet ids. A missing file leaves both sets unchanged. A parse error is swallowed
    /// and keeps whatever was read before it.
    /// </summary>
    private void LoadFavoriteData()
    {
        string ReadData = FileUtility.readStringFromFile(this.SaveDataFileName + "_fav", true);
        int index = 0;

        if (ReadData != null)
        {
            try
            {
                string[] strSplit = ReadData.Split(',');

                m_lockeditemlist.Clear();
                int count = int.Parse(strSplit[index++]);
                for (int i = 0; i < count; ++i)
                {
                    m_lockeditemlist.Add(int.Parse(strSplit[index++]));
                }

                m_lockedpetlist.Clear();
                count = int.Parse(strSplit[index++]);
                for (int i = 0; i < count; ++i)
                {
                    m_lockedpetlist.Add(int.Parse(strSplit[index++]));
                }
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// Reads "_l" in SaveDataToFile's order: stage id/count pairs, opened spots, cleared spots,
    /// popup keys, the mail check value, the current round, 20 last spot names, and the
    /// parent-agree flag. Each list is preceded by its count. A missing file still counts as
    /// success, leaving the progress sets cleared except for spot 1. Running out of fields or a
    /// parse exception returns false.
    /// </summary>
    private bool LoadLocalData1()
    {
        string ReadData = FileUtility.readStringFromFile(this.SaveDataFileName + "_l", true);
        int index = 0;

        m_StageClearInfo.Clear();
        m_SpotInfo.Clear();
        m_SpotInfo.Add(1);

        m_spotclearinfo.Clear();

        if (ReadData != null)
        {
            try
            {
                string[] strSplit = ReadData.Split(',');

                int splitlength = strSplit.Length;

                /// 스테이지 클리어
                if (index >= splitlength) return false;
                int count = int.Parse(strSplit[index++]);
                for (int i = 0; i < count; ++i)
                {
                    if (index >= splitlength) return false;
                    m_StageClearInfo.Add(int.Parse(strSplit[index++]), int.Parse(strSplit[index++]));
                }

                /// 스팟 오픈
                if (index >= splitlength) return false;
                count = int.Parse(strSplit[index++]);
                for (int i = 0; i < count; ++i)
                {
                    if (index >= splitlength) return false;
                    m_SpotInfo.Add(int.Parse(strSplit[index++]));
                }

                /// 스팟 클리어
                if (index >= splitlength) return false;
                count = int.Parse(strSplit[index++]);
                for (int i = 0; i < count; ++i)
                {
                    if (index >= splitlength) return false; m_spotclearinfo.Add(int.Parse(strSplit[index++]));
                }

                /// 팝업 보여주기
                if (index >= splitlength) return false;
                count = int.Parse(strSplit[index++]);
                // The popup set is replaced with a new one rather than cleared, so when the file
                // is missing the old popup keys stay in place.
                m_popupinfo = new HashSet<int>();
                for (int i = 0; i < count; ++i)
                {
                    if (index >= splitlength) return false; m_popupinfo.Add(int.Parse(strSplit[index++]));
                }

                if (index >= splitlength) return false;
                MailManager.Instance.m_latestcheck = int.Parse(strSplit[index++]);

                if (index >= splitlength) return false;
                PlayerData.Instance.m_currentround = (DSInt)int.Parse(strSplit[index++]);

                // Exactly 20 names are read, matching the fixed 20 that SaveDataToFile writes.
                for (int i = 0; i < 20; ++i)
                {
                    if (index >= splitlength) return false;
                    DungeonManager.Instance.lastspotname[i] = strSplit[index++];
                }

                bool agree = false;
                // Every field is written with a trailing comma, so Split always leaves a final
                // element to test here. Text that parses as a bool sets m_parentagree. Otherwise
                // the fields are read as item and pet lock lists and m_parentagree becomes true.
                if (bool.TryParse(strSplit[index], out agree))
                {
                    m_parentagree = agree;
                }
                else
                {
                    m_lockeditemlist.Clear();
                    if (index >= splitlength) return false;
                    count = int.Parse(strSplit[index++]);
                    for (int i = 0; i < count; ++i)
                    {
                        if (index >= splitlength) return false; m_lockeditemlist.Add(int.Parse(strSplit[index++]));
                    }

                    m_lockedpetlist.Clear();
                    count = int.Parse(strSplit[index++]);
                    for (int i = 0; i < count; ++i)
                    {
                        if (index >= splitlength) return false;
                        m_lockedpetlist.Add(int.Parse(strSplit[index++]));
                    }

                    m_parentagree = true;
                }
            }
            catch
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Reads "_s" in SaveDataToFile's order, starting with a version stamp. It returns false when
    /// the file is missing, the version differs, a field runs out or any parse throws, and any of
    /// these makes LoadDataFromFile request full data. Items and pets are parsed by their own
    /// LoadData methods, which advance the shared index.
    /// </summary>
    private bool LoadLocalData2()
    {
        string strReadData = FileUtility.readStringFromFile(this.SaveDataFileName + "_s", true);

        if (strReadData == null)
            return false;

        int prevStringIndex = 0;
        string[] strSplit = strReadData.Split(',');
        int iStringLength = strSplit.Length;

        if (strSplit[prevStringIndex++] != BattleConstValue.Version.ToString()) return false;

        try
        {
            if (prevStringIndex >= iStringLength) return false;
            // The saved name and StageRound are skipped: both come from the login packet, so the
            // file's copies are never applied.
            prevStringIndex++;

            if (prevStringIndex >= iStringLength) return false;
            prevStringIndex++;

            if (prevStringIndex >= iStringLength) return false;
            Memo = strSplit[prevStringIndex++];
            // Reverses the DSUtil.encode applied on save; a decoded memo of five or more
            // characters is passed through GetServerString as well.
            Memo = DSUtil.decode(Memo);
            if (Memo.Length >= 5)
                Memo = DSUtil.GetServerString(Memo);

            if (prevStringIndex >= iStringLength) return false;
            InviteCode = strSplit[prevStringIndex++];

            if (prevStringIndex >= iStringLength) return false;
            InviteCodeUsedCount = int.Parse(strSplit[prevStringIndex++]);

            if (prevStringIndex >= iStringLength) return false;
            FriendInviteCodeUsed = bool.Parse(strSplit[prevStringIndex++]);

            if (prevStringIndex >= iStringLength) return false;
            IsReviewReward = bool.Parse(strSplit[prevStringIndex++]);

            if (prevStringIndex >= iStringLength) return false;
            m_ResetSpotDay = int.Parse(strSplit[prevStringIndex++]);

            if (prevStringIndex >= iStringLength) return false;
            int iItemCount = int.Parse(strSplit[prevStringIndex++]);
            // The inventory is cleared only after the count parses, so an earlier failure leaves
            // the old list in place.
            m_ItemInventory.Clear();

            ItemData TempItem = null;
            for (int i = 0; i < iItemCount; ++i)
            {
                TempItem = new ItemData();

                if (!TempItem.LoadData(ref strSplit, ref prevStringIndex))
                {
                    return false;
                }
                m_ItemInventory.Add(TempItem);
            }

            // Equipped slots hold unique ids, so they are resolved after the item inventory they
            // point into has been rebuilt.
            if (!LoadEquipItemData(ref strSplit, ref prevStringIndex)) return false;      // EquipItemData

            if (prevStringIndex >= iStringLength) return false;
            int PetInventorySize = int.Parse(strSplit[prevStringIndex++]);
            m_PetInventory.Clear();
            PetData TempPet = null;

            for (int i = 0; i < PetInventorySize; ++i)
            {
                TempPet = new PetData();

                if (!TempPet.LoadData(ref strSplit, ref prevStringIndex))
                {
                    return false;
                }
                // Pets loaded from file get this object as their owner, the same as pets added
                // through ADDPet.
                TempPet.SetOwner(this);
                m_PetInventory.Add(TempPet);
            }

            if (!LoadEquipPetData(ref strSplit, ref prevStringIndex)) return false;      // EquipPetData
            if (!LoadShopItemNewData(ref strSplit, ref prevStringIndex)) return false;   // 알림 표시 정보

            if (!LoadCollection(ref strSplit, ref prevStringIndex)) return false; //<콜렉션 데이터

            if (prevStringIndex >= iStringLength) return false;
            m_birthdate = DateTime.Parse(strSplit[prevStringIndex++]);
        }
        catch
        {
            return false;
        }
        return true;
    }
    private void InitDataBeforeLoad()
    {
        MailManager.Instance.m_latestcheck = 0;
    }
    // 파일로부터 데이터를 불러오는 함수
    private void LoadDataFromFile()
    {
        byte flags = 0;
        InitDataBeforeLoad();
        LoadFavoriteData();  // 즐겨찾기 정보
        LoadFriendData();   // FriendPopup - UIPartyPopup.cs 에서 보유중인 친구데이타
        DungeonManager.Instance.LoadSpotStageInfo();
        LoadPetGuide();

        // 로컬에 저장된 정보를 읽고 불일치가 있는 경우 서버로 요청하여 최신 완전판 데이터를 받아온다
        if (!LoadLocalData1()) flags |= 15;
        if (!LoadLocalData2()) flags |= 15;

        if (flags > 0) ResetAndRequestFullDataByError(flags);
        else m_bLoaded = true;
    }

    /// <summary>
    /// Set from OnApplicationQuit, which Unity calls on shutdown; once set, SaveDataToFile stops
    /// writing.
    /// </summary>
    bool isQuit;
    void OnApplicationQuit()
    {
        isQuit = true;
    }

    /// <summary>
    /// Runs only while the bottom bar shows the new-item icon. It clears the new mark on each new
    /// item and on its shop entry, then saves once.
    /// </summary>
    public void MarkAllItemShown()
    {
        //new 아이콘이 안바뀌어 넣어둠
        if (UIBotButtons.IsNewIconItem)
        {
            foreach (var item in ItemInventory)
            {
                if (item.IsNew)
                {
                    ShownShopItem(item.Name);
                    item.MarkAsShown();
                }
            }
            SaveDataToFile(false);
        }
    }
    /// <summary>
    /// Clears IsNew on every pet, not only the new ones, then saves, but only while the bottom bar
    /// shows the new-pet icon.
    /// </summary>
    public void MarkAllPetShown()
    {
        //new 아이콘이 안바뀌어 넣어둠
        if (UIBotButtons.IsNewIconPet)
        {
            foreach (var pet in PetInventory)
            {
                pet.IsNew = false;
            }
            SaveDataToFile(false);
        }
    }

    /// <summary>
    /// Removes the per-account save files with these suffixes. "_fav" and "_g" are not among them,
    /// so lock lists and the pet guide survive the reset.
    /// </summary>
    public void DeleteSaveFile()
    {
        FileUtility.DeleteFile(this.SaveDataFileName + "_a");
        FileUtility.DeleteFile(this.SaveDataFileName + "_l");
        FileUtility.DeleteFile(this.SaveDataFileName + "_s");
        FileUtility.DeleteFile(this.SaveDataFileName + "_g");
        FileUtility.DeleteFile(this.SaveDataFileName + "_stage");
        FileUtility.DeleteFile(this.SaveDataFileName + "_f");
        FileUtility.DeleteFile(this.SaveDataFileName + "_r");
    }

    /// <summary>
    /// Writes each set as its count followed by its ids, every value ending in a comma, which is
    /// the layout LoadFavoriteData expects.
    /// </summary>
    public void SaveFavoriteData()
    {
        StringBuilder builder = new StringBuilder();

        builder.Append(this.m_lockeditemlist.Count.ToString() + ",");
        foreach (int i in this.m_lockeditemlist)
        {
            builder.Append(i.ToString() + ",");
        }
        builder.Append(this.m_lockedpetlist.Count.ToString() + ",");
        foreach (int i in this.m_lockedpetlist)
        {
            builder.Append(i.ToString() + ",");
        }

        FileUtility.writeStringToFile(builder.ToString(), this.SaveDataFileName + "_fav", true);
    }

    // 파일에 데이터를 저장하는 함수
    public void SaveDataToFile(bool p_bForce)
    {
        if (!p_bForce && !m_bLoaded) return;
        if (isQuit) return;

        // 즐겨찾기 세이브
        SaveFavoriteData();

        StringBuilder builder = new StringBuilder();

        ///// 스테이지 클리어 스테이지
        builder.Append(string.Format("{0},", this.m_StageClearInfo.Count.ToString()));
        foreach (KeyValuePair<int, int> pair in m_StageClearInfo)
        {
            builder.Append(string.Format("{0},", pair.Key.ToString()));
            builder.Append(string.Format("{0},", pair.Value.ToString()));
        }

        ///// 스팟 오픈
        builder.Append(string.Format("{0},", this.m_SpotInfo.Count.ToString()));
        foreach (int info in m_SpotInfo)
        {
            builder.Append(string.Format("{0},", info.ToString()));
        }

        ///// 스팟 클리어
        builder.Append(string.Format("{0},", this.m_spotclearinfo.Count.ToString()));
        foreach (int spotid in m_spotclearinfo)
        {
            builder.Append(string.Format("{0},", spotid.ToString()));
        }

        ///// 보여지는 팝업
        builder.AppendFormat("{0},", this.m_popupinfo.Count);
        foreach (int popupinfo in m_popupinfo)
        {
            builder.AppendFormat("{0},", popupinfo);
        }

        builder.Append(MailManager.Instance.m_latestcheck.ToString() + ",");
        builder.Append(PlayerData.Instance.m_currentround + ",");

        ///// 스팟 입장의 잠금을 위해 서버에서 받아오는 값
        for (int i = 0; i < 20; ++i)
        {
            builder.Append(DungeonManager.Instance.lastspotname[i] + ",");
        }

        // The "_l" file ends with the parent-agree bool, so LoadLocalData1 takes its bool branch
        // and skips the lock-list layout.
        builder.Append(this.m_parentagree.ToString() + ",");

        //파일로 저장
        FileUtility.writeStringToFile(builder.ToString(), this.SaveDataFileName + "_l", true);

        // ----------
        StringBuilder SaveBuilder = new StringBuilder();
        // The version stamp goes first so LoadLocalData2 can reject the file before reading
        // anything else.
        SaveBuilder.Append(string.Format("{0},", BattleConstValue.Version.ToString()));
        SaveBuilder.Append(string.Format("{0},", this.m_name));
        SaveBuilder.Append(string.Format("{0},", this.StageRound.ToString()));
        SaveBuilder.Append(string.Format("{0},", DSUtil.encode(this.Memo)));
        SaveBuilder.Append(string.Format("{0},", this.InviteCode));
        SaveBuilder.Append(string.Format("{0},", this.InviteCodeUsedCount.ToString()));
        SaveBuilder.Append(string.Format("{0},", this.FriendInviteCodeUsed.ToString()));
        SaveBuilder.Append(string.Format("{0},", this.IsReviewReward.ToString()));
        SaveBuilder.Append(string.Format("{0},", this.m_ResetSpotDay.ToString()));
        SaveBuilder.Append(string.Format("{0},", this.m_ItemInventory.Count.ToString()));
        for (int i = 0; i < m_ItemInventory.Count; ++i) m_ItemInventory[i].SaveData(ref SaveBuilder);

        SaveEquipItemData(ref SaveBuilder);

        SaveBuilder.Append(string.Format("{0},", this.m_PetInventory.Count.ToString()));
        for (int i = 0; i < m_PetInventory.Count; ++i) m_PetInventory[i].SaveData(ref SaveBuilder);
        SaveEquipPetData(ref SaveBuilder);

        // 표시하고 있는 알림 아이콘
        SaveShopItemNewData(ref SaveBuilder);
        // Written as the byte length followed by Base64 text; LoadCollection skips the length and
        // decodes only the text.
        SaveCollection(ref SaveBuilder); //<콜랙션 데이터 

        // The birth date is the last field, which is why LoadLocalData2 reads it after the
        // collection.
        SaveBuilder.AppendFormat("{0},", this.m_birthdate.ToString());

        FileUtility.writeStringToFile(SaveBuilder.ToString(), this.SaveDataFileName + "_s", true);
    }

    /// <summary>
    /// Reads one unique id per slot in the current equipment lists, so save and load must see the
    /// same slot counts. A 0 clears the slot. An id not in the inventory gives null through Find. A
    /// consumable slot holding anything other than a POTION is emptied.
    /// </summary>
    private bool LoadEquipItemData(ref string[] p_LoadData, ref int p_StringIndex)
    {
        int splitlength = p_LoadData.Length;

        uint ItemUniqueId = 0;
        // 장착 아이템
        for (int i = 0; i < m_EquipItem.Count; ++i)
        {
            if (p_StringIndex >= splitlength) return false;
            ItemUniqueId = uint.Parse(p_LoadData[p_StringIndex++]);

            if (ItemUniqueId == 0)
            {
                m_EquipItem[i] = null;
                continue;
            }

            m_EquipItem[i] = m_ItemInventory.Find((item) => { return item.UniqueId == ItemUniqueId; });
        }

        // 장착 소비 아이템
        for (int i = 0; i < m_EquipConsumeItem.Count; ++i)
        {
            if (p_StringIndex >= splitlength) return false;
            ItemUniqueId = uint.Parse(p_LoadData[p_StringIndex++]);

            if (ItemUniqueId == 0)
            {
                m_EquipConsumeItem[i] = null;
                continue;
            }

            m_EquipConsumeItem[i] = m_ItemInventory.Find((item) => { return item.UniqueId == ItemUniqueId; });

            if ( m_EquipConsumeItem[i].ItemCategory != ItemCategory.POTION ) {
                // 룬이 들어와 있으면 포션만 찰 수 있게 한다.
                m_EquipConsumeItem[i] = null;
            }
        }

        return true;
    }
    /// <summary>
    /// Reads the 30 deck ids and then the selected group, and calls SelectPetDeck to rebuild the
    /// equipped pets from that group.
    /// </summary>
    private bool LoadEquipPetData(ref string[] p_LoadData, ref int p_StringIndex)
    {
        int splitlength = p_LoadData.Length;

        // PetGroup의 Pet
        for (int i = 0; i < 30; ++i)
        {
            if (p_StringIndex >= splitlength) return false;

            this.m_petlist[i] = int.Parse(p_LoadData[p_StringIndex++]);
        }

        if (p_StringIndex >= splitlength) return false;

        this.m_petgroup = int.Parse(p_LoadData[p_StringIndex++]);
        SelectPetDeck(m_petgroup);
        return true;
    }

    /// <summary>
    /// Writes 0 for an empty slot, which LoadEquipItemData reads back as null.
    /// </summary>
    private void SaveEquipItemData(ref StringBuilder p_SaveData)
    {
        // 장착 아이템
        for (int i = 0; i < m_EquipItem.Count; ++i)
        {
            if (m_EquipItem[i] == null)
            {
                p_SaveData.Append("0,");
                continue;
            }
            p_SaveData.Append(string.Format("{0},", m_EquipItem[i].UniqueId.ToString()));
        }

        // 장착 소비 아이템
        for (int i = 0; i < m_EquipConsumeItem.Count; ++i)
        {
            if (m_EquipConsumeItem[i] == null)
            {
                p_SaveData.Append("0,");
                continue;
            }
            p_SaveData.Append(string.Format("{0},", m_EquipConsumeItem[i].UniqueId.ToString()));
        }
    }
    private void SaveEquipPetData(ref StringBuilder p_SaveData)
    {
        // PetGroup의 Pet
        for (int i = 0; i < 30; ++i)
        {
            p_SaveData.Append(string.Format("{0},", m_petlist[i].ToString()));
        }
        p_SaveData.Append(string.Format("{0},", this.m_petgroup.ToString()));
    }

    // 기능사용이 제한된 아이템 데이터를 셋팅후 로딩시에만 초기화를 한다.
    private void CreateShopItemNewData(bool p_FullDataLoad)
    {
        m_ItemNewData = new Dictionary<string, bool>();

        // FullDataLoad 조건에 따라 NewData 의 초기값을 지정
        if (p_FullDataLoad)
        {
            foreach (KeyValuePair<string, Item_Data> pair in DSTableDB.Item.rowsByNAME)
            {
                m_ItemNewData.Add(pair.Key, ((int)pair.Value.REQUIRE_LEVEL >= (int)this.m_level));
            }
        }
        else
        {
            foreach (KeyValuePair<string, Item_Data> pair in DSTableDB.Item.rowsByNAME)
            {
                m_ItemNewData.Add(pair.Key, true);
            }
        }
    }

    /// <summary>
    /// Saves only the shown names, those whose flag is false, preceded by their count. On load
    /// everything else is new by default.
    /// </summary>
    private void SaveShopItemNewData(ref StringBuilder p_SaveData)
    {
        int false_count = 0;
        foreach (KeyValuePair<string, bool> pair in m_ItemNewData)
        {
            if (!pair.Value)
            {
                ++false_count;
            }
        }

        p_SaveData.AppendFormat("{0},", false_count);
        foreach (KeyValuePair<string, bool> pair in m_ItemNewData)
        {
            if (!pair.Value)
            {
                p_SaveData.AppendFormat("{0},", pair.Key);
            }
        }
    }
    /// <summary>
    /// Marks each saved name as shown. Names no longer in the item table are ignored by
    /// ShownShopItem.
    /// </summary>
    private bool LoadShopItemNewData(ref string[] p_LoadData, ref int p_StringIndex)
    {
        int splitlength = p_LoadData.Length;

        if (p_StringIndex >= splitlength) return false;

        int show_item_count = int.Parse(p_LoadData[p_StringIndex++]);
        for (int i = 0; i < show_item_count; ++i)
        {
            if (p_StringIndex >= splitlength) return false;
            string ShownItemName = p_LoadData[p_StringIndex++];
            ShownShopItem(ShownItemName);
        }
        return true;
    }

    #region 커렉션

    /// <summary>
    /// Advances past the length field that SaveCollection writes and decodes only the Base64 bytes
    /// after it.
    /// </summary>
    private bool LoadCollection(ref string[] p_LoadData, ref int p_StringIndex)
    {
        int nLength = p_LoadData.Length;

        p_StringIndex++;
        if (p_StringIndex >= nLength)
            return false;

        CollectionBitFlag.BitData = Convert.FromBase64String(p_LoadData[p_StringIndex++]);

        return true;
    }

    private void SaveCollection(ref StringBuilder SaveData)
    {
        SaveData.AppendFormat("{0},", CollectionBitFlag.BitData.Length.ToString());
        SaveData.AppendFormat("{0},", Convert.ToBase64String(CollectionBitFlag.BitData));
    }
    #endregion
    #region 친구데이타 저장
    /// <summary>
    /// Serializes one friend as comma-terminated fields. A missing leader pet is written as a
    /// single 0; otherwise six pet fields follow, starting with the pet UID.
    /// </summary>
    string FriendToString(DS_ServerClient.FriendData data)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(data.UserId.ToString() + ",");
        builder.Append(data.Name + ",");
        builder.Append(data.Level.ToString() + ",");
        builder.Append(data.LoginTime.ToString() + ",");
        builder.Append(data.CharId.ToString() + ",");
        builder.Append(data.EndCoolTime.ToString() + ",");
        builder.Append(data.PrimaryItemId.ToString() + ",");
        builder.Append(data.PowerRank.ToString() + ",");
        if (data.LeaderPet == null) builder.Append("0,");
        else
        {
            builder.Append(data.LeaderPet.PetUID.ToString() + ",");
            builder.Append(data.LeaderPet.PetTableID.ToString() + ",");
            builder.Append(data.LeaderPet.Lv.ToString() + ",");
            builder.Append(data.LeaderPet.CurExp.ToString() + ",");
            builder.Append(data.LeaderPet.Grade.ToString() + ",");
            builder.Append(data.LeaderPet.TrainingStep.ToString() + ",");
        }
        return builder.ToString();
    }

    /// <summary>
    /// Parses the layout FriendToString writes. A leader UID of 0 means no pet, and no further pet
    /// fields are read. Any parse error propagates to LoadFriendData.
    /// </summary>
    DS_ServerClient.FriendData FriendFromString(string str)
    {
        DS_ServerClient.FriendData result = new DS_ServerClient.FriendData();
        string[] strSplit = str.Split(',');
        int index = 0;
        result.UserId = long.Parse(strSplit[index++]);
        result.Name = strSplit[index++];
        result.Level = int.Parse(strSplit[index++]);
        result.LoginTime = DateTime.Parse(strSplit[index++]);
        result.CharId = int.Parse(strSplit[index++]);
        result.EndCoolTime = DateTime.Parse(strSplit[index++]);
        result.PrimaryItemId = int.Parse(strSplit[index++]);
        result.PowerRank = DSUtil.ParseEnum<PowerRank>(strSplit[index++]);
        int petuid = int.Parse(strSplit[index++]);
        if (petuid == 0) result.LeaderPet = null;
        else
        {
            result.LeaderPet = new PetInfo();
            result.LeaderPet.PetUID = (int)petuid;
            result.LeaderPet.PetTableID = short.Parse(strSplit[index++]);
            result.LeaderPet.Lv = byte.Parse(strSplit[index++]);
            result.LeaderPet.CurExp = int.Parse(strSplit[index++]);
            result.LeaderPet.Grade = byte.Parse(strSplit[index++]);
            result.LeaderPet.TrainingStep = byte.Parse(strSplit[index++]);
        }
        return result;
    }

    /// <summary>
    /// Reads "_f" as a JSON object keyed 0, 1 and 2: JSON for friends, JSON for strangers, and the
    /// next update time. Any failure clears all three, so a partly read file is never kept.
    /// </summary>
    public void LoadFriendData()
    {
        UIPartyPopup.m_friends.Clear();
        UIPartyPopup.m_strangers.Clear();
        UIPartyPopup.m_nextupdate = DateTime.MinValue;

        string buf = FileUtility.readStringFromFile(SaveDataFileName + "_f", true);
        if (buf == null) return;
        Dictionary<int, string> data1;
        Dictionary<int, string> data2;
        Newtonsoft.Json.Linq.JObject dataobj;
        try
        {
            dataobj = Newtonsoft.Json.Linq.JObject.Parse(buf);
            data1 = dataobj.ToObject<Dictionary<int, string>>();
            dataobj = Newtonsoft.Json.Linq.JObject.Parse(data1[0]);
            data2 = dataobj.ToObject<Dictionary<int, string>>();
            foreach (KeyValuePair<int, string> pair in data2)
            {
                UIPartyPopup.m_friends.Add(FriendFromString(pair.Value));
            }
            dataobj = Newtonsoft.Json.Linq.JObject.Parse(data1[1]);
            data2 = dataobj.ToObject<Dictionary<int, string>>();
            foreach (KeyValuePair<int, string> pair in data2)
            {
                UIPartyPopup.m_strangers.Add(FriendFromString(pair.Value));
            }
            UIPartyPopup.m_nextupdate = DateTime.Parse(data1[2]);
        }
        catch
        {
            UIPartyPopup.m_friends.Clear();
            UIPartyPopup.m_strangers.Clear();
            UIPartyPopup.m_nextupdate = DateTime.MinValue;
        }
    }

    /// <summary>
    /// Friends and strangers are each keyed by UserId cast to int. Dictionary.Add throws if two
    /// entries share that key. The outer object stores both as JSON text plus the next update time.
    /// </summary>
    public void SaveFriendData()
    {
        Dictionary<int, string> data1 = new Dictionary<int, string>();
        Dictionary<int, string> data2 = new Dictionary<int, string>();
        data2.Clear();
        foreach (DS_ServerClient.FriendData data in UIPartyPopup.m_friends)
        {
            data2.Add((int)data.UserId, FriendToString(data));
        }
        data1.Add(0, Newtonsoft.Json.Linq.JObject.FromObject(data2).ToString());
        data2.Clear();
        foreach (DS_ServerClient.FriendData data in UIPartyPopup.m_strangers)
        {
            data2.Add((int)data.UserId, FriendToString(data));
        }
        data1.Add(1, Newtonsoft.Json.Linq.JObject.FromObject(data2).ToString());
        data1.Add(2, UIPartyPopup.m_nextupdate.ToString());
        FileUtility.writeStringToFile(Newtonsoft.Json.Linq.JObject.FromObject(data1).ToString(), SaveDataFileName + "_f", true);
    }
    #endregion
    /// <summary>
    /// Item name to "show the new mark"; filled by CreateShopItemNewData and cleared entry by entry
    /// through ShownShopItem.
    /// </summary>
    private Dictionary<string, bool> m_ItemNewData = new Dictionary<string, bool>();   // 표시할 Item 중 New 표시가 필요한 Item 표시 정보
    #endregion
    /// <summary>
    /// Only existing names are changed; an unknown name adds no entry.
    /// </summary>
    public void ShownShopItem(string p_ItemName)
    {
        if (m_ItemNewData.ContainsKey(p_ItemName)) m_ItemNewData[p_ItemName] = false;
    }

    /// <summary>
    /// Unknown names count as not new.
    /// </summary>
    public bool IsNewShopItem(string p_ItemName)
    {
        if (m_ItemNewData.ContainsKey(p_ItemName))
        {
            return m_ItemNewData[p_ItemName];
        }
        return false;
    }

    /// <summary>
    /// A stage counts as new when it is unknown or not opened (-1) or opened with zero clears.
    /// </summary>
    public bool IsNewStage(string stagename)
    {
        bool result = GetStageClearInfo(stagename) < 1 ? true : false;
        return result;
    }

    /// <summary>
    /// A spot is new only if every real stage in it is new; "0" entries are placeholders. A null
    /// spot is not new, and a spot with only placeholders is new.
    /// </summary>
    public bool IsNewSpot(Spot_Data spotdata)
    {
        if (spotdata == null) return false;

        foreach (string stage in spotdata.STAGE)
        {
            if (stage == "0") continue;
            if (!IsNewStage(stage)) return false;
        }
        return true;
    }

    public bool IsNewSpot(string spotname)
    {
        // Looks up the name with the table indexer, which throws for a name that is not in the
        // table.
        Spot_Data spotdata = DSTableDB.Spot.rowsByNAME[spotname];
        return IsNewSpot(spotdata);
    }

    public void Notify()
    {
        Dirty = true;
    }

    public void Notify_Stamina()
    {
        updatestamina = true;
    }

    #region property
    /// <summary>
    /// Only marks the data dirty; the slider itself is not touched here.
    /// </summary>
    public override void UpdateHpSlider()
    {
        Dirty = true;
    }

    public DSInt Rubit
    {
        get { return m_Rubit; }
        // Setting rubit raises the stamina flag rather than Dirty.
        set { m_Rubit = value; Notify_Stamina(); }
    }

    public DSInt MagicStoneTotal
    {
        // Combined balance of the normal and cash magic stones, computed on every read.
        get { return (DSInt)((int)m_MagicStoneNormal + (int)m_CashMagicStone); }
    }
    public DSInt MagicStoneNormal
    {
        get { return (DSInt)m_MagicStoneNormal; }
        set { m_MagicStoneNormal = (DSInt)value; Notify(); }
    }

    public DSInt MagicStoneCash
    {
        get { return (DSInt)m_CashMagicStone; }
        set { m_CashMagicStone = (DSInt)value; Notify(); }
    }

    public DSInt EXP
    {
        get { return m_EXP; }
        set { m_EXP = (DSInt)value; Notify(); }
    }

    public DSInt MaxEXP
    {
        get { return m_MaxEXP; }
        set { m_MaxEXP = (DSInt)value; Notify(); }
    }

    /// <summary>
    /// Callers get read-only views, so changes must go through the equip and add or remove methods
    /// that call Notify.
    /// </summary>
    public IList<ItemData> EquipConsumeItem
    {
        get
        {
            return m_EquipConsumeItem.AsReadOnly();
        }
    }

    /// <summary>
    /// Compares references, so it only matches the same PetData instance that sits in an equip
    /// slot.
    /// </summary>
    public bool IsEquipedPet(PetData petData) {
        foreach (var pet in m_EquipPet) {
            if (pet == petData) return true;
        }
        return false;
    }

    public IList<ItemData> ItemInventory
    {
        get
        {
            return m_ItemInventory.AsReadOnly();
        }
    }

    public bool IsNewItemInInventory()
    {
        foreach (var item in this.ItemInventory)
        {
            if (item.IsNew) return true;
        }

        return false;
    }

    public IList<PetData> PetInventory
    {
        get
        {
            return m_PetInventory.AsReadOnly();
        }
    }

    #endregion

    #region  Tutorial
  /// <summary>
  /// Returns if the tutorial is already done. Otherwise it reports the event for two types, sets
  /// the flag locally, which for PROLOGUE may be forced true, and sends the tutorial id to the
  /// server.
  /// </summary>
  public void TutorialComplete(TutorialType type)
    {
        if ( GetTutorialFlag(type) ) return; // 이미 완료된 튜토리얼은 하다
        if( type == TutorialType.GACHA ) FoxPlugin.sendLtv(3169); 
        if( type == TutorialType.PROLOGUE ) FoxPlugin.sendLtv(3121);//프롤로그 시작
        // type 에 따라 flag 
        this.SetTutorialFlags(type, true);


        int TutorialProgress = 0;
        for (int i = 0; i < 21; ++i)
        {
            if (m_tutorialflags[i] == true)
                TutorialProgress += (int)Mathf.Pow(2, i);
        }
        CSPacket.CompletedTutorialReqPacket packet = new CSPacket.CompletedTutorialReqPacket();
        packet.TutorialId = (int)type;
        GALRALIX.Server.Send(packet, null);
    }

    /// <summary>
    /// Unpacks the low 22 bits into a new array, bit i becoming flag i; for example, 5 (binary 101)
    /// sets flags 0 and 2. Higher bits are ignored.
    /// </summary>
    public void SetTutorialFlags(long flags)
    {
        m_tutorialflags = new bool[22];

        long seek = flags;
        for (int i = 0; i < 22; ++i)
        {
            m_tutorialflags[i] = ((seek & 1L) == 1L);
            seek = seek >> 1;
        }
    }
    /// <summary>
    /// Creates the array on first use. A PROLOGUE flag cannot be cleared while the tutorial UI
    /// reports the prologue completed.
    /// </summary>
    public void SetTutorialFlags(TutorialType type, bool flag)
    {
        if (m_tutorialflags == null) m_tutorialflags = new bool[22];
        m_tutorialflags[(int)type] = flag;
        if (type == TutorialType.PROLOGUE)
        {
            // 프롤로그 시작시
            if (UISystemPage.Instance.m_tutorial.PrologueCompleted)
            {
                // 프롤로그 완료
                m_tutorialflags[(int)type] = true;
            }
        }
    }

    public bool GetTutorialFlag(TutorialType type)
    {
        // Creating the array lazily means an early read returns false instead of failing.
        if (m_tutorialflags == null) m_tutorialflags = new bool[22];
        return m_tutorialflags[(int)type];
    }

    public bool CheckTutorial(TutorialType type)
    {
        if (TutorialSequence(type))
        {
            UISystemPage.Instance.m_tutorial.RunScript(type);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries types 0 to 21 in order and starts only the first eligible one; it does nothing while
    /// another tutorial is running.
    /// </summary>
    public void CheckAllTutorial()
    {
        if (UISystemPage.Instance.m_tutorial.IsRunning) return;
        for (TutorialType i = 0; (int)i < 22; i++)
        {
            if (this.CheckTutorial(i)) return;
        }
    }

    /// <summary>
    /// Starts the script directly, bypassing TutorialSequence's prerequisites; it only checks that
    /// no tutorial is running and this one is not done.
    /// </summary>
    public void StartTutorial(TutorialType type)
    {
        if (UISystemPage.Instance.m_tutorial.IsRunning) return;
        if (this.GetTutorialFlag(type)) return;

        UISystemPage.Instance.m_tutorial.RunScript(type);
    }

    /// <summary>
    /// Decides whether a not-yet-done tutorial may start. Most steps require the prologue flag and
    /// the previous step's flag, forming a chain: PET_SET, ITEM_EQUIP, STAGE_ENTER,
    /// STAGE_ENTER_REWARD, GACHA, GACHA_REWARD. Some also need a stage clear count above 0, level
    /// 10 or more, or the dungeon gate page. Types not listed return false.
    /// </summary>
    public bool TutorialSequence(TutorialType type)
    {
        if (GetTutorialFlag(type)) return false;

        bool isPrologue = GetTutorialFlag(TutorialType.PROLOGUE);

        switch (type)
        {
            // 241 시간
            case TutorialType.PROLOGUE:
                    return true;

            // 242 시간
            case TutorialType.PET_SET:
                // PET_SET opens only while the prologue flag is set but the tutorial UI does not
                // yet report the prologue completed.
                if (isPrologue && !UISystemPage.Instance.m_tutorial.PrologueCompleted)
                    return true;

                return false;

            //부르기
            case TutorialType.ITEM_EQUIP:
                if (isPrologue && GetTutorialFlag(TutorialType.PET_SET))
                    return true;

                return false;

            // 243 스팟 입장
            case TutorialType.STAGE_ENTER:
                if (isPrologue && GetTutorialFlag(TutorialType.ITEM_EQUIP))
                    return true;

                return false;

            // 244 스테이지 입장 보상
            case TutorialType.STAGE_ENTER_REWARD:
                if (isPrologue && GetTutorialFlag(TutorialType.STAGE_ENTER) &&
                    GetStageClearInfo("STAGE_T01_SPOT01_01") > 0)
                    return true;

                return false;

            // 246 보급 상자 구입
            case TutorialType.GACHA:
                if (isPrologue && GetTutorialFlag(TutorialType.STAGE_ENTER_REWARD) &&
                    GetStageClearInfo("STAGE_T01_SPOT01_01") > 0)
                    return true;

                return false;

            // 247 보급상자 보상
            case TutorialType.GACHA_REWARD:
                if (isPrologue && GetTutorialFlag(TutorialType.GACHA))
                    return true;
                return false;

            // 248 대전 시간
            case TutorialType.ARENA:
                if (isPrologue && GetTutorialFlag(TutorialType.PET_SET) && (int)PlayerData.Instance.m_level >= 10) 
                    return true;              
                return false;

            // 260 스팟 오픈 UIDungeonGate Tutorial
            case TutorialType.SPOTOPEN:

                if (isPrologue && GetStageClearInfo("STAGE_T01_SPOT01_03") > 0 &&
                    GALRALIX.UI.GetCurrentPage() == UIPageType.DungeonGate)
                    return true;
                return false;

            // 261 스팟 보상 UIDungeonGate Tutorial
            case TutorialType.SPOTREWARD:

                if (isPrologue && GetStageClearInfo("STAGE_T01_SPOT06_05") > 0 &&
                    GALRALIX.UI.GetCurrentPage() == UIPageType.DungeonGate)
                    return true;
                return false;

        }

        return false;
    }
    #endregion

    #region  게임 데이터
    #region  인벤토리
    /// <summary>
    /// Name lookups return the first matching inventory entry; later stacks with the same name are
    /// not counted.
    /// </summary>
    public bool ExistItem(string name)
    {
        foreach (ItemData item in m_ItemInventory)
        {
            if (item.Name == name)
                return true;
        }
        return false;
    }

    public ItemData GetItem(string name)
    {
        foreach (ItemData item in m_ItemInventory)
        {
            if (item.Name == name)
                return item;
        }
        return null;
    }

    public int GetItemAmount(string name)
    {
        ItemData data = this.GetItem(name);
        if (data != null) return (int)data.Amount;
        return 0;
    }

    public string[] soulstonename = new string[] { "G1_SOULSTONE_01", "G2_SOULSTONE_01", "G3_SOULSTONE_01", "G4_SOULSTONE_01", "G5_SOULSTONE_01", "G6_SOULSTONE_01" };
    /// <summary>
    /// Grades 1 to 6 map to the six names above (grade 3 reads index 2); any other grade returns 0
    /// without a lookup.
    /// </summary>
    public int SoulStoneAmount(int grade)
    {
        if (grade < 1 || grade > 6) return 0;
        return GetItemAmount(soulstonename[grade - 1]);
    }

    #endregion
    #region  조합관련
    /// <summary>
    /// Checks only the six entries of the given group, starting at group * 6.
    /// </summary>
    public bool PetExistsInGroup(int group, int uniqueid)
    {
        for (int i = 0; i < 6; i++)
        {
            if (m_petlist[group * 6 + i] == uniqueid)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Among pets of the given set group with at least the given grade, returns the one with the
    /// highest grade; on a tie the first found is kept. It returns null if none qualifies.
    /// </summary>
    public PetData GetPetBySetGroup(string setgroup, int grade)
    {
        PetData found = null;
        foreach (var pet in m_PetInventory)
        {
            if (pet.m_tabledata.SET_GROUP == setgroup &&
                (int)pet.m_grade >= grade)
            {
                if (found == null) found = pet;
                else if (pet.m_grade > found.m_grade)
                    found = pet;
            }
        }
        return found;
    }
    /// <summary>
    /// All six set slots must be met; slots holding "0" are placeholders and are skipped.
    /// </summary>
    public bool CheckPetSetAvailable(Pet_Set_Data petsetdata)
    {
        for (int i = 0; i < 6; ++i)
        {
            if (petsetdata.PET_GROUP[i] == "0") continue;
            if (GetPetBySetGroup(petsetdata.PET_GROUP[i], (int)petsetdata.PET_GRADE[i]) == null)
                return false;
        }
        return true;
    }
    #endregion
    // 스테이지 클리어 정보 처리
    #region  스테이지 클리어 정보

    public bool bStageClearInfoReset = false;
    /// <summary>
    /// Raises bStageClearInfoReset, optionally clears the map, then inserts or overwrites each
    /// stage's count and saves. Stages not in the list keep their old counts unless reset is true.
    /// </summary>
    public void ResetStageClearInfo(List<StageHistoryInfo> p_StageDataList,bool reset)
    {
        bStageClearInfoReset = true;
        if(reset) m_StageClearInfo.Clear();
        foreach (StageHistoryInfo info in p_StageDataList)
        {
                if (!m_StageClearInfo.ContainsKey(info.Id))
                 {
                     m_StageClearInfo.Add(info.Id, info.Count);
                 }    
                else
                {
                    m_StageClearInfo[info.Id] = info.Count;
                }
        }
        SaveDataToFile(false);
    }
    /// <summary>
    /// Reverse index from stage name to spot name, built once on first lookup. Dictionary.Add
    /// throws if one stage name appears in two spots.
    /// </summary>
    Dictionary<string, string> m_stage2spot;
    // 메인미션 진척도 저장을 위한 조회함수
    public string GetSpotNameIncluding(string stagename)
    {
        if (m_stage2spot == null)
        {
            m_stage2spot = new Dictionary<string, string>();
            foreach (var spot in DSTableDB.Spot.rowsByNAME)
            {
                foreach (var stage in spot.Value.STAGE)
                {
                    if (stage == "0") continue;
                    m_stage2spot.Add(stage, spot.Key);
                }
            }
        }

        string result;
        if (m_stage2spot.TryGetValue(stagename, out result))
            return result;

        // "0" means no spot contains the stage, the same placeholder the tables use.
        return "0";
    }

    #region 스팟 데일리 보상
    /// <summary>
    /// Applies a daily reset at most once per reset-day value. A day of 0 does nothing. A new
    /// value, for example stored 3 and incoming 4, sets the count of every stage in the spots from
    /// SelectByRESET(1) to 0, so they stay opened but uncleared, then records the day and saves.
    /// </summary>
    public void DailySpotReset(int p_ResetSpotDay)
    {
        if (p_ResetSpotDay == 0)
            return; //보드가 스팟보상 없는 상품일 경우


        if (m_ResetSpotDay == p_ResetSpotDay) return; // 오늘 리셋이 있었다
                                                      // 요일별 스팟보상이 하나라도 있으면해당 보상을 지워주고 오늘로맞춤
                                                      // ex) 1,2,6 월,화,토
        List<Spot_Data> DayofWeekSpot = DSTableDB.Spot.SelectByRESET(1);// 원래 월,화,토,일 을 1로 설정 SelectByRESET(1)은 이런 식으로 바껴서 들어감 그래서 DSTableDB.Spot.SelectByRESET(1) 이 월화토일 이된다. 
        foreach (var spot in DayofWeekSpot)
        {
            foreach (var stage in spot.STAGE)
            {
                if (stage == "0") continue; // 0인경우는 값이 없는 스테이지임

                Stage_Data stageData;

                // Stage names missing from the stage table are skipped instead of failing the
                // reset.
                if (DSTableDB.Stage.rowsByNAME.TryGetValue(stage, out stageData))
                {
                    m_StageClearInfo[(int)stageData.ID] = 0;
                }
            }
        }

        m_ResetSpotDay = p_ResetSpotDay;
        SaveDataToFile(false);
    }
    #endregion

    /// <summary>
    /// Uses the stage table indexer, so an unknown name throws here, whereas
    /// GetStageClearInfo(string) returns -1.
    /// </summary>
    public bool IsOpenedStage(string p_MapName)
    {
        int stageid = (int)DSTableDB.Stage.rowsByNAME[p_MapName].ID;

        return m_StageClearInfo.ContainsKey(stageid);
    }

    public bool IsOpenedStage(int p_StageID)
    {
        return m_StageClearInfo.ContainsKey(p_StageID);
    }

    /// <summary>
    /// Returns -1 for a name not in the table or a stage not opened, otherwise the stored clear
    /// count, which may be 0.
    /// </summary>
    public int GetStageClearInfo(string p_MapName)
    {
        Stage_Data stagedata;
        if (DSTableDB.Stage.rowsByNAME.TryGetValue(p_MapName, out stagedata))
        {
            return GetStageClearInfo((int)stagedata.ID);
        }
        return -1;
    }

    public int GetStageClearInfo(int p_StageID)
    {
        int StageEnterCount = -1;

        if (m_StageClearInfo.TryGetValue(p_StageID, out StageEnterCount))
        {
            return StageEnterCount;
        }
        return -1;
    }

    /// <summary>
    /// Same upsert as ResetStageClearInfo but leaves bStageClearInfoReset untouched.
    /// </summary>
    public void SetStageClearInfo(List<StageHistoryInfo> stageclearinfolist, bool reset)
    {
        if (reset)
            m_StageClearInfo.Clear();
        
        // 스테이지 정보를 셋팅
        foreach (StageHistoryInfo info in stageclearinfolist)
        {
            if (m_StageClearInfo.ContainsKey(info.Id))
            {
                m_StageClearInfo[(int)info.Id] = info.Count;
            }
            else
            {
                m_StageClearInfo.Add(info.Id, info.Count);
            }
        }
        SaveDataToFile(false);
    }

    /// <summary>
    /// Upserts one stage's count and saves straight away, so every clear report writes the local
    /// files.
    /// </summary>
    public void SetStageClearInfo(StageHistoryInfo ClearStageData)
    {
        if (m_StageClearInfo.ContainsKey(ClearStageData.Id))
        {
            m_StageClearInfo[ClearStageData.Id] = ClearStageData.Count;
        }
        else
        {
            m_StageClearInfo.Add(ClearStageData.Id, ClearStageData.Count);
        }

        SaveDataToFile(false);
    }

    #endregion
    #region  스팟 클리어 정보
    // 스팟 클리어 정보
    public void ResetSpotClearInfo(Dictionary<int, int> spotlist, bool bFirst)
    {
        if (bFirst)
        {
            m_SpotInfo.Clear();
            //공용 스팟 넣어둠
            m_SpotInfo.Add(1);
            m_spotclearinfo.Clear();
        }
        foreach (KeyValuePair<int, int> pair in spotlist)
        {
            m_SpotInfo.Add(pair.Key);
            if (pair.Value > 0)
            {
                m_spotclearinfo.Add(pair.Key);
            }
        }
        SaveDataToFile(false);

        return;
    }

    /// <summary>
    /// Opens the spot and marks it cleared when clearcount is positive; a later 0 does not remove
    /// the cleared mark.
    /// </summary>
    public void SetSpotClearCount(int spotid, int clearcount)
    {
        m_SpotInfo.Add(spotid);
        if (clearcount > 0)
            m_spotclearinfo.Add(spotid);
        SaveDataToFile(false);
    }

    public void SetSpotClear(int spotid)
    {
        m_spotclearinfo.Add(spotid);
        SaveDataToFile(false);
    }

    public bool GetSpotClearInfo(int spotid)
    {
        return m_spotclearinfo.Contains(spotid);
    }

    /// <summary>
    /// Unknown spot names throw from the table indexer.
    /// </summary>
    public bool GetSpotClearInfo(string spotname)
    {
        int spotid = (int)DSTableDB.Spot.rowsByNAME[spotname].ID;
        return m_spotclearinfo.Contains(spotid);
    }
    /// <summary>
    /// Spot 1 is open even if the set is missing it.
    /// </summary>
    public bool IsOpenedSpot(int spotid)
    {
        //공용 스팟은 무조건 오픈
        if (spotid == 1)
            return true;
        return m_SpotInfo.Contains(spotid);
    }

    public bool IsOpenedSpot(string spotname)
    {
        int spotid = (int)DSTableDB.Spot.rowsByNAME[spotname].ID;
        return IsOpenedSpot(spotid);
    }



    // 팝업정보
    public bool GetPopupInfo(int key)
    {
        return m_popupinfo.Contains(key);
    }

    /// <summary>
    /// Popup keys are remembered so a popup is shown once; each new key saves to file.
    /// </summary>
    public void SetPopupInfo(int key)
    {
        m_popupinfo.Add(key);
        SaveDataToFile(false);
    }
    #endregion
    #region  아이템
    /// <summary>
    /// Appends without a duplicate check, unlike ADDPet, and returns true on every call.
    /// </summary>
    public bool ADDItem(ItemData p_GainItem)
    {

        m_ItemInventory.Add(p_GainItem);

        Notify();
        return true;
    }

    /// <summary>
    /// An unknown id gives null, which the overload below rejects, returning false.
    /// </summary>
    public bool RemoveItem(int p_UID)
    {
        return RemoveItem(GetItem(p_UID));
    }
    /// <summary>
    /// Items that are equipped in either slot list cannot be removed; disarm them first.
    /// </summary>
    public bool RemoveItem(ItemData p_GainItem)
    {
        if (!m_ItemInventory.Contains(p_GainItem)) return false;

        if (m_EquipItem.Contains(p_GainItem)) return false;

        if (m_EquipConsumeItem.Contains(p_GainItem)) return false;

        m_ItemInventory.Remove(p_GainItem);

        Notify();
        return true;
    }

    /// <summary>
    /// Resets to six empty slots without calling UpdateEquip or Notify.
    /// </summary>
    public void RemoveAllEquipItem()
    {
        m_EquipItem.Clear();
        for (int i = 0; i < 6; ++i)
        {
            m_EquipItem.Add(null);
        }
    }

    public void RemoveAllEquipConsumeItem()
    {
        m_EquipConsumeItem.Clear();
        for (int i = 0; i < 5; ++i)
        {
            m_EquipConsumeItem.Add(null);
        }
    }

    public void RemoveAllInventoryItem()
    {
        m_ItemInventory.Clear();
    }
    /// <summary>
    /// Slot indices map onto the six equipment slots and then the five consumable slots; any other
    /// value returns null.
    /// </summary>
    public ItemData GetEquipedItem( int i ) {
        return GetEquipedItem((ItemSlotIndex)i);
    }
    public ItemData GetEquipedItem(ItemSlotIndex index) {
        switch (index)
        {
            case ItemSlotIndex.PRIMARY: return GetEquipedItemInfo(ItemEquipType.PRIMARY);
            case ItemSlotIndex.SECONDARY: return GetEquipedItemInfo(ItemEquipType.SECONDARY);
            case ItemSlotIndex.UPPER: return GetEquipedItemInfo(ItemEquipType.CHEST);
            case ItemSlotIndex.LOWER: return GetEquipedItemInfo(ItemEquipType.LEGGINGS);
            case ItemSlotIndex.ACC1: return GetEquipedItemInfo(ItemEquipType.ACCESSORIES1);
            case ItemSlotIndex.ACC2: return GetEquipedItemInfo(ItemEquipType.ACCESSORIES2);
            case ItemSlotIndex.CONSUMABLE1: return GetEquipedConsumeItemInfo(ConsumeItemEquipType.SLOT_1);
            case ItemSlotIndex.CONSUMABLE2: return GetEquipedConsumeItemInfo(ConsumeItemEquipType.SLOT_2);
            case ItemSlotIndex.CONSUMABLE3: return GetEquipedConsumeItemInfo(ConsumeItemEquipType.SLOT_3);
            case ItemSlotIndex.CONSUMABLE4: return GetEquipedConsumeItemInfo(ConsumeItemEquipType.SLOT_4);
            case ItemSlotIndex.CONSUMABLE5: return GetEquipedConsumeItemInfo(ConsumeItemEquipType.SLOT_5);
        }
        return null;
    }
    /// <summary>
    /// Returns null for types outside 0..5, for a slot beyond the list's current length, or for an
    /// empty slot.
    /// </summary>
    public ItemData GetEquipedItemInfo(ItemEquipType type)
    {
        int index = (int)type;
        if (index < 0 || index >= 6) return null;//인덱스
        IList<ItemData> items = this.EquipItem;
        if (items.Count > index
        && items[index] != null)
            return items[index];

            return null;
    }

    

/// <summary>
/// Indexes the consumable list directly, so the type must fall inside the list's current count or
/// the List indexer throws.
/// </summary>
public ItemData GetEquipedConsumeItemInfo(ConsumeItemEquipType type) {
        int index = (int)type;
        if (m_EquipConsumeItem[index] != null)
            return m_EquipConsumeItem[index];

        return null;
    }
    #endregion
    #region  장비 장착 정보 처리
    /// <summary>
    /// Returns a new list of inventory items that IsEquipment accepts for the slot; changing the
    /// list does not change the inventory.
    /// </summary>
    public List<ItemData> GetItemList(ItemEquipType p_EquipmentType)
    {
        List<ItemData> ItemList = new List<ItemData>();

        foreach (ItemData itemData in m_ItemInventory)
        {
            if (IsEquipment(p_EquipmentType, itemData.ItemCategory, itemData.ItemEquipSlotType))
            {
                ItemList.Add(itemData);
            }
        }
        return ItemList;
    }

    public ItemData GetItem(int p_UniqueId)
    {
        ItemData FindItem = m_ItemInventory.Find((item) => { return item.UniqueId == p_UniqueId; });

        return FindItem;
    }

    /// <summary>
    /// PRIMARY takes NONE, ONEHAND or TWOHAND items with slot type NONE, BOTH or DEFAULT. SECONDARY
    /// takes NONE, ONEHAND or SHIELD with SUB or DEFAULT. So a ONEHAND DEFAULT item fits either
    /// hand, BOTH only the main hand and SUB only the off hand. Both accessory slots take any ACC
    /// item.
    /// </summary>
    public bool IsEquipment(ItemEquipType p_EquipmentType, ItemCategory p_eItemCategory, ItemEquipSlotType p_eItemEquipSlotType)
    {
        switch (p_EquipmentType)
        {
            case ItemEquipType.PRIMARY:
                if ((p_eItemCategory == ItemCategory.NONE || p_eItemCategory == ItemCategory.ONEHAND
                    || p_eItemCategory == ItemCategory.TWOHAND)
                    && (p_eItemEquipSlotType == ItemEquipSlotType.NONE || p_eItemEquipSlotType == ItemEquipSlotType.BOTH
                    || p_eItemEquipSlotType == ItemEquipSlotType.DEFAULT))
                    return true;
                break;
            case ItemEquipType.SECONDARY:
                if ((p_eItemCategory == ItemCategory.NONE || p_eItemCategory == ItemCategory.ONEHAND
                    || p_eItemCategory == ItemCategory.SHIELD)
                    && (p_eItemEquipSlotType == ItemEquipSlotType.SUB || p_eItemEquipSlotType == ItemEquipSlotType.DEFAULT))    
                    return true;
                break;
            case ItemEquipType.CHEST:
                if (p_eItemCategory == ItemCategory.CHEST)
                    return true;
                break;
            case ItemEquipType.LEGGINGS:
                if (p_eItemCategory == ItemCategory.LEG)
                    return true;
                break;
            case ItemEquipType.ACCESSORIES1:
                if (p_eItemCategory == ItemCategory.ACC)
                    return true;
                break;
            case ItemEquipType.ACCESSORIES2:
                if (p_eItemCategory == ItemCategory.ACC)
                    return true;
                break;
        }
        return false;
    }

    public bool IsEquipItem(int p_UniqueID)
    {
        ItemData item = null;
        foreach (ItemData p in m_EquipItem)
        {
            if (p != null)
                if (p.UniqueId == p_UniqueID)
                {
                    item = p;
                    break;
                }
        }

        if (item == null)
            return false;
        return true;
    }

    public bool IsEquipConsumeItem(int p_UniqueID)
    {
        ItemData item = null;
        foreach (ItemData p in m_EquipConsumeItem)
        {
            if (p != null)
                if (p.UniqueId == p_UniqueID)
                {
                    item = p;
                    break;
                }
        }

        if (item == null)
            return false;
        return true;
    }
    /// <summary>
    /// The ref argument is overwritten only on a match and then tested, so it must come in null for
    /// the result to reflect this search.
    /// </summary>
    public bool IsEquipItem(uint p_UniqueID, ref ItemData p_FindItemData)
    {
        foreach (ItemData p in m_EquipItem)
        {
            if (p != null)
                if (p.UniqueId == p_UniqueID)
                {
                    p_FindItemData = p;
                    break;
                }
        }

        if (p_FindItemData == null)
            return false;
        return true;
    }

    public bool IsEquipConsumeItem(uint p_UniqueID, ref ItemData p_FindItemData)
    {
        foreach (ItemData p in m_EquipConsumeItem)
        {
            if (p != null)
                if (p.UniqueId == p_UniqueID)
                {
                    p_FindItemData = p;
                    break;
                }
        }

        if (p_FindItemData == null)
            return false;
        return true;
    }

    /// <summary>
    /// Equips an inventory item into a slot after the type check. The off hand is refused while a
    /// TWOHAND item is in the main hand. Equipping the main hand also switches the portrait to the
    /// class derived from the item's table id. Level values and equipment stats are then
    /// recomputed.
    /// </summary>
    public bool SetEquipItem(int p_UniqueId, ItemEquipType p_eItemEquipType, bool full)
    {
        ItemData FindItem = m_ItemInventory.Find((FindItem) => { return FindItem.UniqueId == p_UniqueId; });

        if (FindItem == null)
            return false;
        if (!IsEquipment(p_eItemEquipType, FindItem.ItemCategory, FindItem.ItemEquipSlotType))
            return false;

        if (p_eItemEquipType == ItemEquipType.SECONDARY && m_EquipItem[(int)ItemEquipType.PRIMARY] != null && m_EquipItem[(int)ItemEquipType.PRIMARY].ItemCategory == ItemCategory.TWOHAND)
            return false;

        if( p_eItemEquipType == ItemEquipType.PRIMARY ) {
            m_texture = TextureIndexToPath( m_charid, DSUtil.ItemID2Class( (int) FindItem.TableID ) );
            m_portraitCut = PortraitTextureIndexToPath( m_charid, DSUtil.ItemID2Class( (int) FindItem.TableID ) );
        }

        m_EquipItem[(int)p_eItemEquipType] = FindItem;

        UpdateLevel();
        UpdateEquip();

        Notify();
        return true;
    }

    /// <summary>
    /// 소보 장비 장착
    /// </summary>
    /// <param name="p_UniqueId"></param>
    /// <param name="p_eConsumeItemEquipType"></param>
    /// <returns></returns>
    public bool SetEquipConsumeItem(int p_UniqueId, ConsumeItemEquipType p_eConsumeItemEquipType)
    {
        ItemData FindItem = m_ItemInventory.Find((FindItem) => { return FindItem.UniqueId == p_UniqueId; });

        if (FindItem == null)
            return false;

        if (!FindItem.IsConsumeItem)
            return false;

        if (IsEquipConsumeItem((int)FindItem.UniqueId))
            return false;

        m_EquipConsumeItem[(int)p_eConsumeItemEquipType] = FindItem;
        Notify();
        return true;
    }

    /// <summary>
    /// Clears the first slot holding this id and recomputes stats; it returns false if no slot
    /// holds it.
    /// </summary>
    public bool DisarmEquipItem(int p_UniqueId)
    {
        for (int i = 0; i < m_EquipItem.Count; ++i)
        {
            if (m_EquipItem[i] != null &&
                m_EquipItem[i].UniqueId == p_UniqueId)
            {
                m_EquipItem[i] = null;

                UpdateLevel();
                UpdateEquip();

                Notify();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 소비 장비 내리기
    /// </summary>
    /// <param name="p_UniqueId"></param>
    /// <returns></returns>
    public bool DisarmEquipConsumeItem(int p_UniqueId)
    {
        for (int i = 0; i < m_EquipConsumeItem.Count; ++i)
        {
            if (m_EquipConsumeItem[i] != null &&
                m_EquipConsumeItem[i].UniqueId == p_UniqueId)
            {
                m_EquipConsumeItem[i] = null;

                Notify();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 소비 장비 Solt 내리기
    /// </summary>
    /// <param name="p_SlotType"></param>
    /// <returns></returns>
    public bool DisarmEquipConsumeItemSolt(ConsumeItemEquipType p_SlotType)
    {
        int solt = (int)p_SlotType;

        if (solt >= 0 && solt < (int)m_EquipConsumeItem.Count)
        {
            m_EquipConsumeItem[solt] = null;

            Notify();
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Valid slots are 0 to 5. Clearing the main hand also resets the portrait to the WAR class.
    /// </summary>
    public bool DisarmEquipItem(ItemEquipType p_DisarmEquipItem)
    {
        if ((int)p_DisarmEquipItem <= -1 || (int)p_DisarmEquipItem >= 6)
            return false;

        m_EquipItem[(int)p_DisarmEquipItem] = null;

        if( p_DisarmEquipItem == ItemEquipType.PRIMARY ) {
            m_texture = TextureIndexToPath( m_charid, PetClass.WAR );
            m_portraitCut = PortraitTextureIndexToPath( m_charid, PetClass.WAR );
        }

        UpdateLevel();
        UpdateEquip();

        Notify();
        return true;
    }

    #endregion
    #region  펫 인벤토리 장착 정보 처리
    /// <summary>
    /// Rejects a pet whose UniqueId is already in the inventory. New pets are recorded in the pet
    /// guide and given this object as owner.
    /// </summary>
    public bool ADDPet(PetData p_GainPet)
    {
        if (m_PetInventory.Exists((e) => { return e.UniqueId == p_GainPet.UniqueId; }))
            return false;

        m_PetInventory.Add(p_GainPet);

        this.CheckPetGuide( (int) p_GainPet.m_tableid );

        p_GainPet.SetOwner( this );
        Notify();
        return true;
    }

    public void RemoveAllEquipPet()
    {
        m_EquipPet.Clear();
        for (int i = 0; i < 6; ++i)
        {
            m_EquipPet.Add(null);
        }
    }

    public void RemoveAllPet()
    {
        m_PetInventory.Clear();
    }

    public bool RemovePet(int p_UniqueID)
    {
        PetData PetData = m_PetInventory.Find((pet) => { return pet.UniqueId == p_UniqueID; });
        if (PetData == null)
            return false;

        if (!m_PetInventory.Contains(PetData)) return false;

        m_PetInventory.Remove(PetData);
        Notify();
        return true;
    }

    public bool IsEquipPet(int p_UniqueID)
    {
        PetData pet = null;
        foreach (PetData p in m_EquipPet)
        {
            if (p != null)
                if (p.UniqueId == p_UniqueID)
                {
                    pet = p;
                    break;
                }
        }

        if (pet == null)
            return false;
        return true;
    }

    /// <summary>
    /// Refuses a pet already in any equip slot or missing from the inventory. The position is used
    /// as given, so an index outside the list makes the List indexer throw.
    /// </summary>
    public bool SetEquipPet(int p_UniqueId, int p_PetPosition)
    {
        if (IsEquipPet(p_UniqueId))
            return false;

        PetData FindItem = m_PetInventory.Find((FindItem) => { return FindItem.UniqueId == p_UniqueId; });
        if (FindItem == null)
            return false;

        m_EquipPet[p_PetPosition] = FindItem;
        UpdateEquip();
        Notify();
        return true;
    }

    //몇번째 슬롯에 장비를 장착하려는건지도 함께 체크를 한다.
    public bool DisarmEquipPet_Position(int p_petEquipPos)
    {
        if (p_petEquipPos < 0 || p_petEquipPos >= m_EquipPet.Count)
            return false;

        m_EquipPet[p_petEquipPos] = null;
        UpdateEquip();
        Notify();

        return true;
    }

    public bool DisarmEquipPet(int p_UniqueId)
    {
        for (int i = 0; i < m_EquipPet.Count; ++i)
        {
            if (m_EquipPet[i] != null &&
                m_EquipPet[i].UniqueId == p_UniqueId)
            {
                m_EquipPet[i] = null;
                UpdateEquip();
                Notify();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Matches by reference and returns -1 when the pet is not equipped; GetEquipPetIndex below
    /// matches by UniqueId instead.
    /// </summary>
    public int GetEquipPetindex(PetData p_PetData)
    {
        int Pet_Index = -1;
        for (int i = 0; i < m_EquipPet.Count; ++i)
        {
            if (m_EquipPet[i] == p_PetData)
            {
                Pet_Index = i;
                break;
            }
        }
        return Pet_Index;
    }

    public int GetEquipPetIndex(int p_PetUniqueIndex)
    {
        int Pet_Index = -1;
        for (int i = 0; i < m_EquipPet.Count; ++i)
        {
            if (m_EquipPet[i] != null)
            {
                if (p_PetUniqueIndex == (int)m_EquipPet[i].UniqueId)
                {
                    Pet_Index = i;
                    break;
                }
            }
        }
        return Pet_Index;
    }

    public PetData GetPetData(int p_UniqueID)
    {
        PetData FindItem = m_PetInventory.Find((pet) => { return pet.UniqueId == p_UniqueID; });

        return FindItem;
    }

    public void UpdatePortrait()
    {
        this.m_texture = TextureIndexToPath(this.m_charid, m_class);
        this.m_portraitCut = PortraitTextureIndexToPath(m_charid, m_class);
    }

    /// <summary>
    /// Character ids below 10000 are raised to 10000 before the lookup; the class enum then selects
    /// one entry from the row's ICON array.
    /// </summary>
    public static string TextureIndexToPath(int index, PetClass p_Class)
    {
        if (index < 10000)
            index = 10000;
        // 텍스쳐 리스트 불러오기
        return DSTableDB.Character.rowsByID[index].ICON[(int)p_Class];
    }
    /// <summary>
    /// String.Remove throws if the portrait path is shorter than four characters.
    /// </summary>
    public static string BattleTextureIndexToPath( int index, PetClass p_Class ) {
        // _cut 부분을 없애서 원본 리턴
        string texstr = PortraitTextureIndexToPath( index, p_Class );

        return texstr.Remove( texstr.Length - 4 );
    }
    public static string PortraitTextureIndexToPath(int index, PetClass p_Class) {
        if (index < 10000)
            index = 10000;
        return DSTableDB.Character.rowsByID[index].PORTRAIT[(int)p_Class];
    }

    public static Gender TextureIndexToGender(int index)
    {
        if (index < 10000)
            index = 10000;
        return DSUtil.ParseEnum<Gender>(DSTableDB.Character.rowsByID[index].GENDER);
    }

    /// <summary>
    /// Any path containing "FEMALE" gives female; every other path, including one without a gender
    /// marker, gives male.
    /// </summary>
    public static Gender TextureToGender(string tex)//현재 텍스쳐 패스로 성별 데이터 찾는 함수
    {
        if (tex.IndexOf("FEMALE") == -1) return Gender.MALE;
        else return Gender.FEMALE;
    }
    #endregion

    #region  펫도감 관리
    /// <summary>
    /// Writes every guide table id followed by a comma, overwriting "_g" in full.
    /// </summary>
    void WritePetGuide() {
        StringBuilder builder = new StringBuilder();
        foreach (var info in m_PetGuideList) {
            builder.Append(string.Format("{0},", info));
        }
        FileUtility.writeStringToFile(builder.ToString(), SaveDataFileName + "_g", true);
    
    }
    /// <summary>
    /// Skips empty pieces, such as the one after the trailing comma, and returns false when the
    /// file is missing.
    /// </summary>
    bool LoadPetGuide()
    {
        m_PetGuideList.Clear();

        string petlistreadfile = FileUtility.readStringFromFile(SaveDataFileName + "_g", true);
        if (petlistreadfile == null) return false;

        string[] strsplit = petlistreadfile.Split(',');
        foreach (var str in strsplit)
        {
            if (str == string.Empty) continue;
            m_PetGuideList.Add(int.Parse(str));
        }

        return true;
    }

    /// <summary>
    /// Writes the guide file only when the table id is new, so repeat pets cause no I/O.
    /// </summary>
    public void CheckPetGuide(int p_PetTableId)
    {
        if (!m_PetGuideList.Contains(p_PetTableId))
        {
            m_PetGuideList.Add(p_PetTableId);
            WritePetGuide();
        }
    }

    /// <summary>
    /// Replaces the guide with the server's list; the Contains check drops duplicates before the
    /// file is written.
    /// </summary>
    public void ResetPetGuide(List<int> p_ServerPetGuide)
    {
        m_PetGuideList.Clear();

        foreach (int PetData in p_ServerPetGuide)
        {
            if (!m_PetGuideList.Contains(PetData))
            {
                m_PetGuideList.Add(PetData);
            }
        }

        WritePetGuide();
    }

    /// <summary>
    /// Returns the live set, so caller changes affect the guide but are written only on the next
    /// WritePetGuide.
    /// </summary>
    public HashSet<int> GetPetGuideList()
    {
        return m_PetGuideList;
    }
    #endregion
    #endregion
    #endregion
}
