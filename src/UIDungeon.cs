/*
 * Drives the dungeon battle HUD: one scene component stores itself in a static instance in Awake,
 * looks up its child widgets by name, and exposes static setters that battle code calls to refresh
 * them. Each slot setter builds a BattleSlotState from PlayerData, DungeonManager, the first enemy
 * or the tutorial gates, then passes it to the matching UIButtonBattleSlot through
 * OnBattleSlotStateChanged. The Update* methods run those setters over every pet, item or party
 * index. Setters check the instance before touching widgets. The per-frame Update shakes the
 * player HP bar and refreshes the raid boss countdown once per wall-clock second.
 */
using UnityEngine;
using System.Collections.Generic;
using DS_ServerClient;

public class UIDungeon : MonoBehaviour
{
 public UILabel moveProgress;
  public GameObject moveProgressRoot;
  public GameObject kickRoot;
  public GameObject battlePointRoot;
  public GameObject battleCountRoot;
  public GameObject gainedRubitRoot;

  public UILabel battlePoint;
  public UILabel battleCount;
  public UICounterLabel totaldamage;
  public GameObject remaintimeroot;
  public UILabel remaintime;

  public UIButtonBattleSlot playerSlot;
  public GameObject pvpenemyroot;
  public UIButtonBattleSlot pvpenemySlot;
  public List<UIButtonBattleSlot> petSlots = new List<UIButtonBattleSlot>() ;
  public List<UIButtonBattleSlot> friendSlots = new List<UIButtonBattleSlot>() ;
  public List<UIButtonBattleSlot> itemSlots = new List<UIButtonBattleSlot>() ;
  public List<UIButtonBattleSlot> enemypetslots = new List<UIButtonBattleSlot>() ;
  public UIPanel m_fade;
  public GameObject m_partybuttonroot;

  public GameObject m_prologueskip;
  GameObject m_jobRelativityIconViewRoot;
  public GameObject[] m_friendicon = new GameObject[5];
  public GameObject[] m_peticon = new GameObject[6];

  public NoticeText m_notice;
  /// <summary>
  /// Last non-empty notice key that UpdateNoticeText sent. It is static, so it outlives this
  /// component and is compared against the next call to skip repeats.
  /// </summary>
  static string m_noticestr;
 
  public GameObject m_uiroot;
  public UIButton m_returnbutton;
  public UIButton m_chatbutton;
  public GameObject m_dpbutton;
  public GameObject m_enemydpbutton;
  public UIButton m_quitauto;
  public GameObject m_freeauto;
  public GameObject m_quitfreeauto;
  public GameObject m_freeautodisabled;
  public GameObject m_playerhpbar;
  /// <summary>
  /// Seconds left in the current HP bar shake. ShakePlayerHPBar sets it and Update counts it down.
  /// Update uses it both as the stop condition and as the shrinking jitter range.
  /// </summary>
  float  m_shakehpbarremain;
  /// <summary>
  /// Multiplier on the jitter range. With remain 0.5 and width 10, the first shaking frame offsets
  /// by up to ±5 units.
  /// </summary>
  float m_shakehpbarwidth;

  //-----------------------------------------------
  private UIDungeon()
  {
  }
  /// <summary>
  /// Set in Awake. Static methods read it, so they only reach widgets once a UIDungeon has woken.
  /// </summary>
  public static UIDungeon instance = null;

  //-----------------------------------------------
  private void Awake()
  {
    // Registered first so that later lookups and any static call made during setup already see
    // this component.
    instance = this;

    moveProgress = DSUtil.FindChild<UILabel>(gameObject,"DungeonProgress");
    moveProgressRoot = DSUtil.FindChild(gameObject,"DungeonProgressRoot");
    kickRoot = DSUtil.FindChild(gameObject,"KickRoot");
    battlePointRoot = DSUtil.FindChild(gameObject,"BattlePointRoot");
    battleCountRoot = DSUtil.FindChild(gameObject,"BattleCountRoot");

    // Searched inside battlePointRoot, so the root lookup above must run first.
    battlePoint = DSUtil.FindChild<UILabel>(battlePointRoot,"BattlePoint");
    battleCount = DSUtil.FindChild<UILabel>(battleCountRoot,"BattleCount");
    
    gainedRubitRoot = DSUtil.FindChild(gameObject,"GainedRubitRoot");


    m_fade  = DSUtil.FindChild<UIPanel>(gameObject,"fade");

    GameObject petbuttons = DSUtil.FindChild(gameObject,"PetButtons");
      // Lists are cleared before filling, so list index i always matches child "Pet{i}". Slot
      // index lookups such as petSlots[index] depend on this order. Pets and enemy pets get six
      // slots, items five and friends four.
      petSlots.Clear();
      petSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(petbuttons,"Pet0"));
      petSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(petbuttons,"Pet1"));
      petSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(petbuttons,"Pet2"));
      petSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(petbuttons,"Pet3"));
      petSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(petbuttons,"Pet4"));
      petSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(petbuttons,"Pet5"));
    
    GameObject friendbuttons = DSUtil.FindChild(gameObject,"PartyButtons");
      friendSlots.Clear();
      friendSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(friendbuttons,"Friend0"));
      friendSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(friendbuttons,"Friend1"));
      friendSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(friendbuttons,"Friend2"));
      friendSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(friendbuttons,"Friend3"));
      playerSlot = DSUtil.FindChild<UIButtonBattleSlot>(friendbuttons,"Player");

    GameObject itembuttons= DSUtil.FindChild(gameObject,"ItemButtons");
      itemSlots.Clear();
      itemSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(itembuttons,"Item0"));
      itemSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(itembuttons,"Item1"));
      itemSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(itembuttons,"Item2"));
      itemSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(itembuttons,"Item3"));
      itemSlots.Add(DSUtil.FindChild<UIButtonBattleSlot>(itembuttons,"Item4"));

    pvpenemyroot = DSUtil.FindChild(gameObject,"PVPEnemy");
    pvpenemySlot = DSUtil.FindChild<UIButtonBattleSlot>(gameObject,"EnemyIcon");

    //EnemyPetSlot
    enemypetslots.Clear();
    enemypetslots.Add(DSUtil.FindChild<UIButtonBattleSlot>(pvpenemyroot,"EnemyPet0"));
    enemypetslots.Add(DSUtil.FindChild<UIButtonBattleSlot>(pvpenemyroot,"EnemyPet1"));
    enemypetslots.Add(DSUtil.FindChild<UIButtonBattleSlot>(pvpenemyroot,"EnemyPet2"));
    enemypetslots.Add(DSUtil.FindChild<UIButtonBattleSlot>(pvpenemyroot,"EnemyPet3"));
    enemypetslots.Add(DSUtil.FindChild<UIButtonBattleSlot>(pvpenemyroot,"EnemyPet4"));
    enemypetslots.Add(DSUtil.FindChild<UIButtonBattleSlot>(pvpenemyroot,"EnemyPet5"));

    // 잡 상성 아이콘 보기 옵션에 의한 온오프 처리.
    m_jobRelativityIconViewRoot = DSUtil.FindChild(gameObject, "JobRelativityIcon");
  }

  //-----------------------------------------------
  private void OnEnable()
  {
    m_prologueskip.SetActive(DungeonManager.Instance.IsTutorial);

    // 잡 상성 아이콘 보기 옵션에 의한 온오프 처리.
    if (null != m_jobRelativityIconViewRoot)
    {
      if (OptionData.Instance.jobRelativityIconView == true)
      {
        m_jobRelativityIconViewRoot.SetActive(true);
      }
      else
      {
        m_jobRelativityIconViewRoot.SetActive(false);
      }
    }

    // Move progress, kick and gained-rubit widgets appear only in normal, tutorial and raid
    // dungeons. Battle point and count are always hidden here.
    bool bival =
      DungeonManager.Instance.IsNormal || 
      DungeonManager.Instance.IsTutorial   ||
      DungeonManager.Instance.IsRaid;
    
    moveProgressRoot.SetActive(bival);
    kickRoot.SetActive(bival);
    battlePointRoot.SetActive(false);
    battleCountRoot.SetActive(false);
    gainedRubitRoot.SetActive(bival);
    totaldamage.gameObject.SetActive(DungeonManager.Instance.IsRaidBoss);
    remaintimeroot.SetActive(DungeonManager.Instance.IsRaidBoss);
    // Resets the raid boss damage counter to 0 on each enable. UpdateTotalDamage then moves it
    // toward the running total.
    if (DungeonManager.Instance.IsRaidBoss) totaldamage.Init(0);
    UpdateRaidBossRemainTime();
    // m_clearrate is truncated to an int. A rate of 42.9 shows as "42%".
    SetMoveProgress((int)DungeonManager.Instance.m_clearrate);
  }

  //-----------------------------------------------
  public static void SetMoveProgress(int val)
  {
    if(!instance) return;

    instance.moveProgress.text = val + "%";
  }

  public static void UpdateTotalDamage()
  {
    if(!DungeonManager.Instance.IsRaidBoss) return;

    if(!instance) return;
    // Only raid boss dungeons track total damage. Other modes leave the counter untouched even
    // when an instance exists.
    instance.totaldamage.SetTarget((int)DungeonManager.Instance.m_totalattack, 0.3f);
  }

  //-----------------------------------------------
  public static GameObject[] friendicon
  {
    get
    {
      // Returns null rather than an array when no HUD exists, so callers must check for null.
      if(!instance) return null;
      return instance.m_friendicon;
    }
  }

  //-----------------------------------------------
  public static GameObject[] peticon
  {
    get
    {
      if(!instance) return null;
      return instance.m_peticon;
    }
  }

  //-----------------------------------------------
  public static void SetPlayerUI(bool ready,bool animate,PetData petdata = null,ItemData itemdata = null,bool bIconFristRender = false)
  {
    // The player slot is always index 0 and unlocked. Its picture follows this priority: item over
    // pet over the player's own texture.
    BattleSlotState state = new BattleSlotState();
    state.type = BattleSlotType.PLAYER;
    state.index = 0;
    state.isLocked = false;

    state.unit = new BattleUnitState();
    // On the first icon render only curCoolTime is set, to 1. maxCoolTime keeps whatever a new
    // BattleUnitState holds, and the player's turn data is not read.
    if ( bIconFristRender == true )
    {
      state.unit.curCoolTime = 1;
    }
    else
    {
      state.unit.maxCoolTime = (int)PlayerData.Instance.m_adjustedstat.m_mainturn;
      state.unit.curCoolTime = (int)PlayerData.Instance.m_mainremain;
    }
    state.unit.isAnimating = animate;
    state.unit.itemgrade = ItemGrade.COMMON;

    Texture2D icon = null;

    state.unit.showpetclassicon = true;
    if(itemdata!=null){
      state.unit.showpetclassicon = false;
      icon = ResourceMgr.Instance.LoadData(itemdata.IconName, ResourceType.ITEM_ICON) as Texture2D;
      state.unit.itemgrade = itemdata.ItemGrade;
      // Shown level is the item's request level plus its refine level minus one. Request 10 with
      // refine 3 reads "Lv.12".
      state.text = "Lv." + ((int)itemdata.m_RequestLevel+(int)itemdata.RefineLevel-1).ToString();
    }else if(petdata!=null){
      icon = ResourceMgr.Instance.LoadData(petdata.ICon,ResourceType.MONSTER_ICON) as Texture2D;
      state.text = "Lv." + petdata.m_level;
    }else{
      state.text = "Lv." + PlayerData.Instance.m_level;
      icon = ResourceMgr.Instance.LoadData(PlayerData.Instance.m_texture, ResourceType.MONSTER_ICON) as Texture2D;
    }
    // The class icon always shows the player's class, even when a pet icon is displayed, and it is
    // hidden only for items.
    state.unit.petclass = PlayerData.Instance.m_class;

    // Falls back to the blank slot texture when the resource lookup yields nothing, so the slot
    // never gets a null texture.
    if(icon == null) icon = Resources.Load("UI/Texture/icon_slot_blank",typeof(Texture2D)) as Texture2D;
    state.unit.texture = icon;


    // The player can act only when the caller says ready and the tutorial allows skipping.
    state.unit.isWaitingInput = ready && UISystemPage.Instance.m_tutorial.GetSkipEnabled();

    if(instance){
      instance.playerSlot.OnBattleSlotStateChanged(state);
    }
  }

  //-----------------------------------------------
  public static void SetPetUI(int index,bool ready,bool counter,bool chain,bool animate)
  {
    // Pet icons are toggled by index-1 < 6, which is true for every index from 0 to 6. This line
    // is skipped when there is no instance.
    if(instance) instance.m_peticon[index].SetActive((index-1)<6);

    // The slot starts as an empty placeholder with cooldown 0 of 1 and no input. Only an equipped
    // pet overwrites these defaults.
    BattleSlotState state = new BattleSlotState();
    state.type = BattleSlotType.PET;
    state.index = index;
    state.isLocked = (index >= 6);

    PetData petdata = PlayerData.Instance.EquipPet[index];
    state.unit = new BattleUnitState();
    state.unit.texture = null;
    state.unit.showpetclassicon = false;
    state.unit.skillicon = null;
    state.unit.petbonus = 0;
    state.unit.maxCoolTime = 1;
    state.unit.curCoolTime = 0;
    state.unit.isAnimating = animate;
    state.unit.isWaitingInput = false;
    state.unit.itemgrade = ItemGrade.COMMON;

    if(petdata!=null){
      // Power-up bonus comes from DungeonManager, keyed by the pet's table id.
      state.unit.petbonus = DungeonManager.Instance.GetPetPowerUp((int)petdata.m_tableid);
      state.text = "Lv." + petdata.m_level;
      state.unit.texture = ResourceMgr.Instance.LoadData(petdata.ICon,ResourceType.MONSTER_ICON) as Texture2D;
      if(petdata.m_currentactiveskill!=null){
        state.unit.skillicon = ResourceMgr.Instance.LoadData(petdata.m_currentactiveskill.m_skilldata.ICON,ResourceType.FXICON) as Texture;
        state.unit.curCoolTime = (int)petdata.m_currentactiveskill.m_remainturn;
        state.unit.maxCoolTime = (int)petdata.m_currentactiveskill.m_skilldata.COOLTURN;
        // A skill the tutorial blocks is drawn fully on cooldown. For example, with COOLTURN 3 the
        // slot shows 3 of 3.
        if(!UISystemPage.Instance.m_tutorial.GetSkillEnable(index))
        {
          state.unit.curCoolTime = state.unit.maxCoolTime;
        }
        // Keeps the max cooldown at least 1. A skill with COOLTURN 0 is stored as 1.
        if(state.unit.maxCoolTime < 1) state.unit.maxCoolTime = 1;

        // Readiness narrows step by step. The cooldown must be 0. In a counter phase the skill
        // must be COUNTER. In a chain phase it must be CHAIN, and other skills are drawn fully
        // cooled. Stun or sleep, or a tutorial block, then force it false. A COUNTER skill at 0 of
        // 3 during a chain phase ends not ready and shows 3 of 3.
        ready = ready && (state.unit.curCoolTime == 0);
        if(counter) ready = ready && (petdata.m_currentactiveskill.m_skilldata.SKILL_TYPE==SkillType.COUNTER);
        if(chain){
          ready = ready && (petdata.m_currentactiveskill.m_skilldata.SKILL_TYPE==SkillType.CHAIN);
          if(petdata.m_currentactiveskill.m_skilldata.SKILL_TYPE != SkillType.CHAIN)
          {
            state.unit.curCoolTime = state.unit.maxCoolTime;
          }
        }
        if(PlayerData.Instance.IsStunOrSleep) ready = false;
        if(!UISystemPage.Instance.m_tutorial.GetSkillEnable(index)) ready = false;
        state.unit.isWaitingInput = ready;
      }else{
        // An equipped pet without an active skill shows a full 1-of-1 cooldown and never waits for
        // input.
        state.unit.maxCoolTime = state.unit.curCoolTime = 1;
        state.unit.isWaitingInput = false;
      }
      state.unit.showpetclassicon = true;
      state.unit.petclass = petdata.m_class;
    }
    if(instance){
      instance.petSlots[index].OnBattleSlotStateChanged(state);
    }
  }

  //-----------------------------------------------
  public static void UpdatePetUI(bool ready,bool counter,bool chain)
  {
    // Iterates over however many entries EquipPet holds. Each index also indexes petSlots and
    // m_peticon, which hold six entries.
    for(int i=0;i<PlayerData.Instance.EquipPet.Count;i++){
      SetPetUI(i,ready,counter,chain,false);
    }
  }

  //-----------------------------------------------
  public static void SetItemUI(int index,ItemData itemdata, bool ready)
  {
    BattleSlotState state = new BattleSlotState();
    state.type = BattleSlotType.ITEM;
    state.index = index;
    state.unit = new BattleUnitState();
    if(itemdata!=null){
      // Readiness uses this real cooldown. The displayed cooldown below may instead be forced to 1
      // of 1 by the tutorial, but then ready is already false.
      int curcooltime = PlayerData.Instance.GetItemCoolTurn(itemdata.UseCoolID);
      state.isLocked = false;

      state.unit = new BattleUnitState();
      state.unit.texture = ResourceMgr.Instance.LoadData(itemdata.IconName, ResourceType.ITEM_ICON) as Texture2D;
      state.unit.level = (int)itemdata.m_RequestLevel;
      state.unit.maxCoolTime = PlayerData.Instance.GetItemCoolTurnMax(itemdata.UseCoolID);
      state.unit.curCoolTime = PlayerData.Instance.GetItemCoolTurn(itemdata.UseCoolID);
      // A potion slot the tutorial disables shows a full 1-of-1 cooldown regardless of the real
      // turns left.
      if(!UISystemPage.Instance.m_tutorial.GetPotionEnable(index))
      {
        state.unit.curCoolTime = state.unit.maxCoolTime = 1;
      }
      state.unit.isAnimating = false;
      state.unit.itemgrade = itemdata.ItemGrade;
      if(!UISystemPage.Instance.m_tutorial.GetPotionEnable(index)) ready = false;
      // While the tutorial is focusing on something, no item can be used.
      if(UISystemPage.Instance.m_tutorial.GetFocusEnabled()) ready = false;
      if(PlayerData.Instance.IsStunOrSleep) ready = false;
      state.unit.isWaitingInput = (curcooltime==0) && ready;
      state.unit.curCount = (int)itemdata.Amount;
      state.unit.maxCount = (int)itemdata.MaxStack;
    }else{
      state.unit.itemgrade = ItemGrade.COMMON;
      // An empty item slot is locked, shows no text and is drawn fully on cooldown.
      state.isLocked = true;
      state.text = string.Empty;

      state.unit.maxCoolTime = 1;
      state.unit.curCoolTime = 1;
    }

    if(instance){
      instance.itemSlots[index].OnBattleSlotStateChanged(state);
    }
  }

  //-----------------------------------------------
  public static void UpdateItemUI(bool ready)
  {
    // Fixed at five item slots. It reads EquipConsumeItem indices 0 to 4, and a null entry yields
    // a locked slot.
    for(int i=0;i<5;i++){
      ItemData item = PlayerData.Instance.EquipConsumeItem[i];
      SetItemUI(i,item,ready);
    }
  }

  //-----------------------------------------------
  public static void SetPartyUI(int index,bool ready,bool animate,PetData petdata,ItemData itemdata,bool shield = false)
  {
    if(!instance) return;
    PartyMember member = null;
    // Indices beyond the current party size only hide their friend icon, so a party of two leaves
    // slots 2 and 3 hidden.
    if(index < DungeonManager.Instance.m_partymember.Count){
      instance.m_friendicon[index].SetActive(true);

      member = DungeonManager.Instance.m_partymember[index];

      BattleSlotState state = new BattleSlotState();
      state.type = BattleSlotType.FRIEND;
      state.index = index;
      state.isLocked = false;
      state.text = string.Empty;

      state.unit = new BattleUnitState();
      state.unit.isAnimating = animate;
      state.unit.isWaitingInput = false;

      state.unit.showpetclassicon = true;
      state.unit.petclass = member.m_class;
      state.unit.petbonus = 0;
      
      // The party member's own icon is the default. An item, pet or shield, checked in that order,
      // replaces it, and the shield uses a fixed block icon with no level text.
      Texture icon = DungeonManager.Instance.m_partyicon[index];

      if(itemdata!=null){
        state.unit.showpetclassicon = false;
        icon = ResourceMgr.Instance.LoadData(itemdata.IconName,ResourceType.ITEM_ICON) as Texture2D;
        state.text = "Lv." + itemdata.level.ToString();
      }else if(petdata!=null){
        icon = ResourceMgr.Instance.LoadData(petdata.ICon,ResourceType.MONSTER_ICON) as Texture2D;
        state.text = "Lv." + petdata.m_level;
        state.unit.petclass = petdata.m_class;
        state.unit.petbonus = DungeonManager.Instance.GetPetPowerUp((int)petdata.m_tableid);
      }else if(shield){
        icon = Resources.Load("UI/Texture/icon_friend_block_001") as Texture2D;
      }else{
        state.text = "Lv." + member.m_level;
      }
      if(icon == null) icon = Resources.Load("UI/Texture/icon_slot_blank",typeof(Texture2D)) as Texture2D;
      state.unit.texture = icon;

      state.unit.itemgrade = ItemGrade.COMMON;
      if(itemdata!=null) state.unit.itemgrade = itemdata.ItemGrade;

      state.unit.curCoolTime = (int)member.m_mainremain;
      // While the dungeon is in the Move state, party members are shown with no cooldown left.
      if(Dungeon.Instance.m_currentstate == DungeonState.Move) state.unit.curCoolTime = 0;
      state.unit.maxCoolTime = (int)member.m_adjustedstat.m_mainturn;
      // Tutorial-disabled party slots show a full cooldown. A max of 0 is then raised to 1.
      if(!UISystemPage.Instance.m_tutorial.GetPartyEnable(index))
      {
        state.unit.curCoolTime = state.unit.maxCoolTime;
      }
      if(state.unit.maxCoolTime < 1) state.unit.maxCoolTime = 1;
      state.unit.isWaitingInput = false;

      if(instance){
        instance.friendSlots[index].OnBattleSlotStateChanged(state);
      }
    }else{
      instance.m_friendicon[index].SetActive(false);
    }
  }

  //-----------------------------------------------
  public static void UpdatePartyUI(bool ready)
  {
    // Refreshes all four friend slots with no override, so each shows its member's default icon
    // and level, or is hidden.
    for(int i=0;i<4;i++){
      SetPartyUI(i,ready,false,null,null,false);
    }
  }

  //-----------------------------------------------
  public static void ShowPVPEnemyIcon(bool enable)
  {
    if(instance != null && instance.pvpenemyroot != null) instance.pvpenemyroot.SetActive(enable);
  }
  //-----------------------------------------------
  public static void SetPVPEnemyUI(ItemData itemdata)
  {
    if(!instance) return;
    // Only a PCEnemy at enemy index 0 in a user battle fills this slot. Any other case hides the
    // PvP enemy root.
    PCEnemy enemy = EnemyLayer.Instance.GetEnemy(0) as PCEnemy;
    if(DungeonManager.Instance.IsUserBattle && enemy != null)
    {
      instance.pvpenemyroot.SetActive(true);

      BattleSlotState state = new BattleSlotState();
      state.type = BattleSlotType.PVPENEMY;
      state.index = 0;
      state.isLocked = false;
      state.text = string.Empty;

      state.unit = new BattleUnitState();
      state.unit.isAnimating = false;
      state.unit.isWaitingInput = false;

      state.unit.showpetclassicon = true;
      state.unit.petclass = enemy.m_class;
      state.unit.petbonus = 0;

      // Defaults to the stored PvP enemy icon. An item overrides it, and a missing texture falls
      // back to the blank slot.
      Texture icon = DungeonManager.Instance.m_pvpenemyicon;

      if(itemdata!=null){
        state.unit.showpetclassicon = false;
        icon = ResourceMgr.Instance.LoadData(itemdata.IconName,ResourceType.ITEM_ICON) as Texture2D;
        state.text = "Lv." + itemdata.level.ToString();
      }else{
        state.text = "Lv." + enemy.m_level;
      }
      if(icon == null) icon = Resources.Load("UI/Texture/icon_slot_blank",typeof(Texture2D)) as Texture2D;
      state.unit.texture = icon;

      state.unit.itemgrade = ItemGrade.COMMON;
      if(itemdata!=null) state.unit.itemgrade = itemdata.ItemGrade;

      state.unit.curCoolTime = (int)enemy.m_mainremain;
      // As for party slots, the Move state zeroes the shown cooldown.
      if(Dungeon.Instance.m_currentstate == DungeonState.Move) state.unit.curCoolTime = 0;
      state.unit.maxCoolTime = (int)enemy.m_adjustedstat.m_mainturn;
      if(state.unit.maxCoolTime < 1) state.unit.maxCoolTime = 1;

      if(instance) instance.pvpenemySlot.OnBattleSlotStateChanged(state);
    }else{
      instance.pvpenemyroot.SetActive(false);
    }
  }

  //-----------------------------------------------
  public static void SetEnemyPetUI(int index,bool selectingdpskill,bool usingskill)
  {
    // Without an instance this still builds the state from enemy 0 and simply skips the slot
    // update.
    PCEnemy enemy = EnemyLayer.Instance.GetEnemy(0) as PCEnemy;
    if(DungeonManager.Instance.IsUserBattle && enemy != null)
    {
      BattleSlotState state = new BattleSlotState();
      state.type = BattleSlotType.ENEMY_PET;
      state.index = index;
      state.isLocked = (index >= 6);

      PetData petdata = enemy.EquipPet[index];
      state.unit = new BattleUnitState();
      state.unit.texture = null;
      state.unit.showpetclassicon = false;
      state.unit.skillicon = null;
      state.unit.petbonus = 0;
      state.unit.maxCoolTime = 1;
      state.unit.curCoolTime = 0;
      // While the enemy pet is using its skill, the slot animates, waits for input, and below
      // swaps its main picture for the skill icon.
      state.unit.isAnimating = usingskill;
      state.unit.isWaitingInput = usingskill;
      state.unit.itemgrade = ItemGrade.COMMON;

      if(petdata!=null){
        state.unit.petbonus = DungeonManager.Instance.GetPetPowerUp((int)petdata.m_tableid);
        state.text = "Lv." + petdata.m_level;
        state.unit.texture = ResourceMgr.Instance.LoadData(petdata.ICon,ResourceType.MONSTER_ICON) as Texture2D;
        if(petdata.m_currentactiveskill!=null){
          state.unit.skillicon = ResourceMgr.Instance.LoadData(petdata.m_currentactiveskill.m_skilldata.ICON,ResourceType.FXICON) as Texture2D;
          if(usingskill)
          {
            state.unit.texture = ResourceMgr.Instance.LoadData(petdata.m_currentactiveskill.m_skilldata.ICON,ResourceType.FXICON) as Texture2D;
          }
          state.unit.curCoolTime = (int)petdata.m_currentactiveskill.m_remainturn;
          state.unit.maxCoolTime = (int)petdata.m_currentactiveskill.m_skilldata.COOLTURN;
          // The same tutorial skill gate as the player's pets applies per index, drawing a blocked
          // slot at full cooldown.
          if(!UISystemPage.Instance.m_tutorial.GetSkillEnable(index))
          {
            state.unit.curCoolTime = state.unit.maxCoolTime;
          }
          if(state.unit.maxCoolTime < 1) state.unit.maxCoolTime = 1;
        }else{
          state.unit.maxCoolTime = state.unit.curCoolTime = 1;
        }
        state.unit.showpetclassicon = true;
        state.unit.petclass = petdata.m_class;
      }
      if(instance){
        instance.enemypetslots[index].OnBattleSlotStateChanged(state);
      }
    }
  }

  //-----------------------------------------------
  public static void UpdateEnemyPetUI(bool selectingdpskill,bool usingskill)
  {
    // The loop bound comes from the player's EquipPet count, while each call reads enemy.EquipPet
    // at the same index.
    for(int i=0;i<PlayerData.Instance.EquipPet.Count;i++){
      SetEnemyPetUI(i,selectingdpskill,usingskill);
    }
  }

  //-----------------------------------------------
  public static void UpdateNoticeText(string str)
  {
    if(!instance) return;

    // A non-empty key is looked up in the UI string table and shown, unless it equals the last one
    // sent. An empty string sends a single space to clear the display and leaves m_noticestr
    // unchanged, so repeating the previous key afterwards is still skipped.
    if(str.Length > 0){
      if(str==m_noticestr){
        return;
      }
      m_noticestr = str;

      // Sent through SendMessage with DontRequireReceiver, so no error is raised when no component
      // handles DisplayNoticeText.
      instance.m_notice.SendMessage("DisplayNoticeText",str.OutputString(StringTableType.UI),SendMessageOptions.DontRequireReceiver);
    }else{
      instance.m_notice.SendMessage("DisplayNoticeText"," ",SendMessageOptions.DontRequireReceiver);
    }
  }

  //-----------------------------------------------
  public static void ShowUI(bool enable)
  {
    if(!instance) return;

    instance.m_uiroot.SetActive(enable);

    // The enemy layer's UI is toggled together with the HUD root whenever that layer exists.
    if(EnemyLayer.Instance != null)
    {
      EnemyLayer.Instance.ShowUI(enable);
    }
  }
  //-----------------------------------------------
  public static void ShowReturnButton(bool enable)
  {
    if(!instance) return;
    instance.m_returnbutton.gameObject.SetActive(enable);
  }
  //-----------------------------------------------
  public static void ShowChatButton(bool enable)
  {
    if(!instance) return;
    instance.m_chatbutton.gameObject.SetActive(enable);
  }
  //-----------------------------------------------
  public static bool ShowDPButton(bool enable)
  {
    if(!instance) return false;
    // The DP button appears as soon as any equipped pet has a non-null entry at skill list index
    // 3. It returns true in that case. Otherwise, including when enable is false, the button is
    // hidden and false is returned.
    if(enable){ 
      foreach(PetData pet in PlayerData.Instance.EquipPet){
        if(pet!=null && pet.m_skilllist[3] != null){
          instance.m_dpbutton.SetActive(true);
          return true;
        }
      }
    }
    instance.m_dpbutton.SetActive(false);
    return false;
  }
  
  //-----------------------------------------------
  public static bool ShowEnemyDPButton()
  {
    if(!instance) return false;

    Enemy enemy = EnemyLayer.Instance.GetEnemy(0);

    // Outside user battles, or with no enemy at index 0, the enemy DP button is hidden. Otherwise
    // the same index-3 skill test as ShowDPButton is run on the enemy's pets.
    if(!DungeonManager.Instance.IsUserBattle || enemy == null ) {
      instance.m_enemydpbutton.SetActive(false);
      return false;
    }

    foreach(PetData pet in enemy.EquipPet){
      if(pet!=null && pet.m_skilllist[3] != null){
        instance.m_enemydpbutton.SetActive(true);

        return true;
      }
    }

    instance.m_enemydpbutton.SetActive(false);
    return false;
  }

  //-----------------------------------------------
  public static Transform GetTransform {
    get{
      if(instance == null) return null;
      return instance.transform;
    }
  }
  //-----------------------------------------------
  public static void ShowQuitAuto(int slot)
  {
    if(instance == null) return;

    // The quit-auto button is placed over the given item slot, so slot must be a valid index into
    // the five item slots.
    instance.m_quitauto.transform.localPosition = instance.itemSlots[slot].transform.localPosition;
    // Gauge and short auto types each set all four button sprites to one image. Any other type
    // keeps the sprites from the previous call.
    if(DungeonManager.Instance.m_auto == AutoType.GAUGE){
      instance.m_quitauto.normalSprite = "Soul_Seed_02";
      instance.m_quitauto.hoverSprite = "Soul_Seed_02";
      instance.m_quitauto.pressedSprite = "Soul_Seed_02";
      instance.m_quitauto.disabledSprite = "Soul_Seed_02";
    }else if(DungeonManager.Instance.m_auto == AutoType.SHORT){
      instance.m_quitauto.normalSprite = "Turbo_Seed_02";
      instance.m_quitauto.hoverSprite = "Turbo_Seed_02";
      instance.m_quitauto.pressedSprite = "Turbo_Seed_02";
      instance.m_quitauto.disabledSprite = "Turbo_Seed_02";
    }
    instance.m_quitauto.gameObject.SetActive(true);
  }

  //-----------------------------------------------
  public static void HideQuitAuto()
  {
    if(instance == null) return;
    instance.m_quitauto.gameObject.SetActive(false);
  }

  //-----------------------------------------------
  void OnQuitAuto()
  {
    // Quitting auto is ignored while the item timer is still running.
    if(DungeonManager.Instance.m_itemtimer > 0) return;

    DungeonManager.Instance.SetAuto(0);
  }

  //-----------------------------------------------
  public static void ShowFreeAuto(bool flag)
  {
    if(instance == null) return;

    if(flag){
      // When shown, the active auto button is enabled only if auto is off and this is not a
      // tutorial. Otherwise the disabled variant appears in its place.
      EnableAutoButton(!DungeonManager.Instance.IsAuto && !DungeonManager.Instance.IsTutorial);
    }else{
      instance.m_freeauto.SetActive(false);
      instance.m_freeautodisabled.SetActive(false);
    }
  }

  //-----------------------------------------------
  public static void ShowQuitFreeAuto(bool flag)
  {
    if(instance == null) return;

    instance.m_quitfreeauto.SetActive(flag);
  }

  public static void EnableAutoButton(bool enable)
  {
    if(!instance) return;

    // Exactly one of the two auto buttons is active after this call.
    instance.m_freeauto.SetActive(enable);
    instance.m_freeautodisabled.SetActive(!enable);
  }
  //-----------------------------------------------
  void OnFreeAuto()
  {
    // Balloons close on every press, even when one of the checks below then refuses to start free
    // auto.
    EffectLayer.Instance.CloseAllBalloons();

    if(DungeonManager.Instance.IsAuto || DungeonManager.Instance.IsTutorial || !UISystemPage.Instance.m_tutorial.m_autoenabled) return;
    // Any pending DP skill selection is cancelled before free auto starts.
    DungeonBattle.Instance.OnCancelDpSkill();
    DungeonManager.Instance.SetFreeAuto(true);

    EffectLayer.Instance.AddEffect("FX_DP_ICON_01",-260f,-413f,0);
  }

  //-----------------------------------------------
  void OnQuitFreeAuto()
  {
     EffectLayer.Instance.CloseAllBalloons();
     DungeonManager.Instance.SetFreeAuto(false);
  }

  //-----------------------------------------------
  public static void SetFade(float rate)
  {
    if(instance == null) return;

    // Fade alpha is the inverse of rate. A rate of 0.25 gives alpha 0.75, and rate 1 makes the
    // panel fully transparent.
    if(instance.m_fade != null)
      instance.m_fade.alpha = 1f-rate;
  }

  //-----------------------------------------------
  public static void AddKickEffect()
  {
    // The kick icon effect plays only in normal and raid dungeons, matching where OnEnable shows
    // the kick widget.
    if (  DungeonManager.Instance.IsNormal || 
      DungeonManager.Instance.IsRaid)
      EffectLayer.Instance.AddEffect("FX_ICON_S_01",-100f,440f,0);
  }

  //-----------------------------------------------
  public static void AddGoldEffect()
  {
    EffectLayer.Instance.AddEffect("FX_ICON_S_01",70f,440f,0);
  }

  //-----------------------------------------------
  public void ShakePlayerHPBar(int amount)
  {
    // Each call restarts a half-second shake at full strength. Update does the motion.
    m_shakehpbarremain = 0.5f;
    m_shakehpbarwidth = 10f;
  }

  /// <summary>
  /// Initialised to 60, a value DateTime.Second never returns (it ranges 0 to 59), so the first
  /// Update always refreshes the raid timer.
  /// </summary>
  int lastsecond = 60;
  //-----------------------------------------------
  void Update()
  {
    // Keeps decreasing after the shake ends. Any value at or below 0 just means the bar sits at
    // rest.
    m_shakehpbarremain -= Time.deltaTime;
    if(m_playerhpbar != null && m_shakehpbarremain > 0)
    {
      // Both axes jitter by a random amount within ±remain×width around the resting point (0,
      // -765). The range shrinks to nothing as remain falls.
      m_playerhpbar.transform.localPosition = new Vector3(UnityEngine.Random.Range(-m_shakehpbarremain,m_shakehpbarremain)*m_shakehpbarwidth,UnityEngine.Random.Range(-m_shakehpbarremain,m_shakehpbarremain)*m_shakehpbarwidth-(765),0);
    }else if(m_playerhpbar != null){
      m_playerhpbar.transform.localPosition = new Vector3(0f,-765f,0);
    }

    // Refreshes the countdown only when the wall-clock second changes, about once per second
    // rather than every frame.
    if(lastsecond != System.DateTime.Now.Second)
    {
      UpdateRaidBossRemainTime();
      lastsecond = System.DateTime.Now.Second;
    }

    // Each frame the party button root is placed at x 0 or 0.1 at random, with fixed y and z.
    m_partybuttonroot.transform.localPosition = new Vector3(UnityEngine.Random.Range(0,2)==0 ? 0.1f : 0f,-257f,-100f);
  }

  void UpdateRaidBossRemainTime()
  {
    if(!DungeonManager.Instance.IsRaidBoss) return;

    // The server end time is converted to client time before it is compared with DateTime.Now.
    System.DateTime bossendtime = DungeonManager.AdjustToClientTime(DungeonManager.m_raidinfo.m_curbossdata.EndTime);
    if(bossendtime > System.DateTime.Now)
    {
      System.TimeSpan remain = bossendtime - System.DateTime.Now;
      // Shows the TimeSpan's hour, minute and second components. For example, 1h 05m 30s left
      // formats as 1, 5, 30.
      UILabelFormat.Format(remaintime,remain.Hours,remain.Minutes,remain.Seconds);
    }else{
      // Once the end time has passed, the label shows zeros and the dungeon is told to force quit
      // with the localized timeout message.
      UILabelFormat.Format(remaintime,0,0,0);
      Dungeon.Instance.RaidBossForceQuit("STR_UI_RAID_BOSS_FORCEQUIT_TIMEOUT".OutputString(StringTableType.UI));
    }
  }

}
