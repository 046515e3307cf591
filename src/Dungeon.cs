/*
 * Runs one dungeon run. It reads touch swipes, drives a four-slot state machine of start, move,
 * battle and end, loads terrain and skybox, spawns swipe traps and sends finish packets to the
 * server. Awake sets the singleton and the input scaling, and OnEnable calls InitDungeon only
 * while the static m_reset flag is set. Each Update first resends any pending finish packet. If a
 * stage finish packet is in flight, Update returns there; otherwise it polls input, refreshes
 * status icons and updates the current state while the tutorial allows it. EndDungeon and
 * DungeonGiveup both check IsGameEnd first, so only the first of them does anything for a run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using System;

public enum DungeonState {
  Start,
  Move,
  Battle,
  End,
}
public enum InputDirection {
  LEFT,
  RIGHT,
  UP,
  DOWN,
  None
}
public class Dungeon : MonoBehaviour {
  #region singleton
  static Dungeon m_Instance;
  public static Dungeon Instance { get { return m_Instance; } }
  #endregion
  public static bool m_reset = true;

  /// <summary>
  /// Retry interval for unanswered finish packets. The stage packet compares it against scaled
  /// time, and the raid boss and raid stage packets against unscaled time.
  /// </summary>
  const float StageFinishPacket_WaitingTime = 5.0f;
  /// <summary>
  /// While true, Update only resends StageFinishPacket and returns, so input and the state machine
  /// stop until InitSendStageFinishPacket clears it.
  /// </summary>
  bool SendingStageFinishPacket = false;
  StageFinishPacket StageFinishPacket = new StageFinishPacket();
  float StageFinishPacket_SendTime;

  /// <summary>
  /// Resets the resend state so the next run's Update goes back to normal processing;
  /// SendStageFinishPacket is what sets it again.
  /// </summary>
  public void InitSendStageFinishPacket()
  {
    SendingStageFinishPacket = false;
    StageFinishPacket = new StageFinishPacket();
    StageFinishPacket_SendTime = 0.0f;
  }

  #region initialize
  private void Awake() {
    // The camera reference may be unset in the scene, so it is looked up by name before being
    // hidden.
    if(m_3dcamera == null)
      m_3dcamera = GameObject.Find("3DCamera");
    m_3dcamera.SetActive(false);

    m_Instance = this;
    if(DungeonManager.Instance!=null)
      DungeonManager.Instance.InitScore();

    m_pressed = false;
    m_released = false;
    m_nextangle = 0;
    m_prevangle = 0;

    // Scale from a 640x960 reference layout to the screen, using the tighter axis. For example,
    // 1280x1920 gives min(2, 2) = 2.
    m_inputscale = Mathf.Min(Screen.width/640.0f,Screen.height/960.0f);
    m_inputoffset = new Vector2(Screen.width/2f,Screen.height/2f);
		// Ten percent of the limiting screen dimension. For example, on 1080x1920, 1080/640 = 1.69
		// is not greater than 1920/960 = 2, so the width is used and the result is 108.
		m_slicelength = (Screen.width / 640.0f > Screen.height / 960.0f ? Screen.height : Screen.width) * 0.1f;

    if(PlayerData.Instance != null)
      PlayerData.Instance.m_statusiconroot = DSUtil.FindChild(gameObject,"playerstatusicon").transform;

    DungeonMove.Instance.Init();
    DungeonBattle.Instance.Init();
  }
  #endregion

  #region dungeontype
    /// <summary>
    /// Raid packets kept static so Update can resend them until they are cleared. InitDungeon
    /// resets both to null.
    /// </summary>
    public static RaidStageFinishReqPacket m_stagefinishpacket = null;

    public static RaidBossFinishReqPacket m_bossfinishpacket = null;
    /// <summary>
    /// One timer serves both the raid boss and the raid stage packets. Both branches add unscaled
    /// time to it and reset it after each send.
    /// </summary>
    float m_bossfinishpackettime = 0f;

    public DungeonState m_currentstate = DungeonState.Start;
  #endregion
  
  #region UIInput
  Vector2 m_inputoffset;
  float m_inputscale;
  public static bool m_waitinginput {get;set;}
  public static Vector2 m_startpos {get;set;}
  public static Vector2 m_endpos {get;set;}
  public static float m_slicelength;
  public static bool m_prevclick {get;set;}
  public static bool m_curclick {get;set;}
  public static Vector2 m_curpos{get;set;}
  public static Vector2 m_prevpos{get;set;}
  public static bool m_pressed{get;set;}
  public static bool m_released{get;set;}
  
  void UpdateInput() 
  {
    // While the tutorial waits on a trap, every input field is zeroed so no press, release or
    // swipe can fire.
    if(UISystemPage.Instance.m_tutorial.IsWaitingTrap) {
      m_released = m_pressed = m_curclick = m_prevclick = false;
      m_endpos = m_startpos = Vector2.zero;
      return;
    }
    // Edge detection: m_pressed is true only on the frame the touch goes down, and m_released only
    // on the frame it goes up. This relies on m_prevclick being updated just below.
    if(m_prevclick == false && m_curclick == true) {
      m_pressed = true;
    }
    else {
      m_pressed = false;
    }
    if(m_prevclick == true && m_curclick == false) {
      m_released = true;
    } 
    else {
      m_released = false;
    }
    m_prevclick = m_curclick;
    m_prevpos = m_curpos;

    // release from empty trap.
    m_traplist.Remove(null);
    
    if(m_pressed) {
      DungeonMove.Instance.m_movable = true;
    }

    Vector2 delta = m_endpos - m_startpos;
    // Squared lengths are compared to avoid a square root. A swipe counts only if it is at least
    // m_slicelength long and the tutorial allows swiping.
    if(delta.sqrMagnitude>=(m_slicelength*m_slicelength) && UISystemPage.Instance.m_tutorial.GetSwipeEnbaled()) {
      InputDirection direction = InputDirection.UP;

      // Atan2(x, y) measures the angle from straight up, positive toward the right. For example,
      // (10, 0) gives 90, which is RIGHT; (0, -10) gives 180, which is DOWN; (-10, 0) gives -90,
      // which is LEFT; anything within 45 degrees of up stays UP.
      float angle = Mathf.Atan2(delta.x,delta.y)*Mathf.Rad2Deg;
      if(angle < -135 || angle >135)
        direction = InputDirection.DOWN;
      else if(angle < -45)
        direction = InputDirection.LEFT;
      else if(angle > 45)
        direction = InputDirection.RIGHT;

      if(direction == InputDirection.LEFT)
        UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSwipeLeft);
      else if(direction == InputDirection.RIGHT)
        UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSwipeRight);
      else if(direction == InputDirection.UP)
        UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSwipeUp);
      else if(direction == InputDirection.DOWN)
        UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSwipeDown);
    }
  }
  /// <summary>
  /// Maps screen pixels into the 640x960 reference space centred on the screen. For example, at
  /// scale 2 on 1280x1920, the touch (1280, 1920) becomes (320, 480).
  /// </summary>
  public Vector2 GetLocalPos(Vector2 pos) {
    return (pos-m_inputoffset)/m_inputscale;
  }
  public Vector2 GetLocalDelta(Vector2 delta) {
    return delta/m_inputscale;
  }

  private void OnDrag( Vector2 delta ) {
    // NGUI reports the left mouse button as -1 and the first finger as 0, so extra fingers and
    // other buttons are ignored.
    if(UICamera.currentTouchID == 0 || UICamera.currentTouchID == -1)
      m_endpos = m_curpos = GetLocalPos(UICamera.currentTouch.pos);
  }

  private void OnPress( bool down ) {
    if(UICamera.currentTouchID == 0 || UICamera.currentTouchID == -1) {
      if(down) {
        m_curclick = true;
        Vector2 pos = GetLocalPos(UICamera.currentTouch.pos);
        // Every position is reset to the press point, so the swipe delta starts at zero.
        m_prevpos=m_curpos=m_endpos=m_startpos=pos;
      } else {
        // The release point ends the swipe. m_startpos is left unchanged, so the full
        // press-to-release delta stays available to UpdateInput.
        m_endpos = GetLocalPos(UICamera.currentTouch.pos);
        m_curclick = false;

        EffectLayer.Instance.CloseAllBalloons();
      }
    }
  }
  #endregion
  
  #region Dungeon3D
  public GameObject m_3dcamera;
  #endregion

  #region DungeonObject
  public GameObject m_skybox {get;set;}
  public float m_nextangle{get;set;}
  public float m_prevangle{get;set;}
  public Terrains m_terrains;
  void Update() {
    if(SendingStageFinishPacket)
    {
      if(!GALRALIX.UI.IsShowConnecting())
      {
        GALRALIX.UI.ShowConnecting(true);
      }
      // Time.time is scaled, so the wait is multiplied by timeScale. At timeScale 2 the packet is
      // resent after 10 game seconds, which is 5 real seconds.
      if(StageFinishPacket_SendTime + StageFinishPacket_WaitingTime * Time.timeScale < Time.time)
      {
        StageFinishPacket_SendTime = Time.time;
        GALRALIX.Server.Send(StageFinishPacket);
      }
      return;
    }
    else if(m_bossfinishpacket != null)
    {
      // Dividing deltaTime by timeScale gives unscaled seconds. The boss packet is resent only
      // when no stage packet is being sent, because of the else.
      m_bossfinishpackettime += Time.deltaTime / Time.timeScale;
      if(m_bossfinishpackettime > StageFinishPacket_WaitingTime)
      {
        m_bossfinishpackettime = 0f;
        GALRALIX.Server.Send(m_bossfinishpacket);
      }
    }
    if(m_stagefinishpacket != null)
    {
      m_bossfinishpackettime += Time.deltaTime / Time.timeScale;
      if(m_bossfinishpackettime > StageFinishPacket_WaitingTime)
      {
        m_bossfinishpackettime = 0f;
        GALRALIX.Server.Send(m_stagefinishpacket);
      }
    }

    UpdateInput();
    PlayerData.Instance.UpdateStatusIcon();
    // The item timer counts down in scaled time every frame and is not clamped at zero.
    DungeonManager.Instance.m_itemtimer -= Time.deltaTime;
    foreach(PartyMember member in DungeonManager.Instance.m_partymember)
         member.UpdateStatusIcon();
    
    // Runs the current state's update only while the tutorial allows dungeon progress;
    // InitStageChat turns this on.
    if(UISystemPage.Instance.m_tutorial.DungeonProcess)
      m_state[(int)m_currentstate].UpdateState();
  }
  
  #region chatdata
  public List<StageChat_Data> m_stagechatdata = new List<StageChat_Data>();

  public void InitStageChat() {
    // Enables dungeon progress before the chat lookup, so Update advances states even when the
    // stage has no chat script.
    UISystemPage.Instance.m_tutorial.DungeonProcess = true;
    m_stagechatdata.Clear();
    if (DungeonManager.Instance.m_stagetabledata != null) {
      // The result may be null or empty; the tutorial and stage chat are set up only when entries
      // exist.
      m_stagechatdata = DSTableDB.StageChat.SelectBySTAGE(DungeonManager.Instance.m_stagetabledata.NAME);
      if (m_stagechatdata != null && m_stagechatdata.Count > 0) {
        UISystemPage.Instance.m_tutorial.Init();
        UISystemPage.Instance.m_stagechat.Init();
      }
    }
    // The return button is hidden in the tutorial and in player-versus-player battles; the chat
    // button is hidden only in the tutorial.
    UIDungeon.ShowReturnButton(DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && !DungeonManager.Instance.IsUserBattle);
    UIDungeon.ShowChatButton(!(DungeonManager.Instance.m_dungeontype == DungeonType.Tutorial));
  }

  /// <summary>
  /// Returns the first chat entry whose TICK matches, or null if none matches.
  /// </summary>
  public StageChat_Data GetTutorialData(int tick) {
    foreach (var data in m_stagechatdata) {
      if (data.TICK == tick)
        return data;
    }
    return null;
  }
  #endregion
  
  #region terrain
  String m_terrainname = string.Empty;

  public void InitTerrain(Stage_Data stagedata) {
    // Removes the previous terrain, skybox and status icons, so each load starts from an empty
    // scene.
    ClearDungeonObj();
    

    RenderSettings.fog = false;
    RenderSettings.skybox = null;
    
    // User battles, and calls without stage data, always use the fixed colosseum arena with white
    // ambient light and zero angles.
    if(DungeonManager.Instance.IsUserBattle || stagedata == null) {
      GameObject arena = ResourceMgr.Instance.LoadDungeonData("COLOSSEUM","COLOSSEUM_01") as GameObject;
      DSUtil.RefreshShader(arena);
      m_terrains.SetArena(arena);
      m_nextangle = 0;
      m_prevangle = 0;
      RenderSettings.ambientLight = Color.white;
    }
    else {
      // TERRAIN must contain an underscore, because IndexOf returns -1 otherwise and Substring
      // throws. For example, "CAVE_02" with AMBIENT "NIGHT" first tries "CAVE_02_NIGHT" in the
      // "CAVE" group and falls back to "CAVE_02".
      string pretype = stagedata.TERRAIN.Substring(0,stagedata.TERRAIN.IndexOf('_'));
      GameObject terrain = ResourceMgr.Instance.LoadDungeonData(pretype,stagedata.TERRAIN+"_"+stagedata.AMBIENT) as GameObject;
      if(terrain == null) {
        terrain = ResourceMgr.Instance.LoadDungeonData(pretype,stagedata.TERRAIN) as GameObject;
      }
      if(terrain != null) {
        DSUtil.RefreshShader(terrain);
        m_terrains.SetTerrains(terrain);
      }
      
      GameObject skybox = ResourceMgr.Instance.LoadData(stagedata.SKYBOX,ResourceType.SKYBOX) as GameObject;
      if(skybox!=null) {
        DSUtil.RefreshShader(skybox);
        m_skybox = (GameObject)Instantiate(skybox,Vector3.zero,Quaternion.identity);
        m_skybox.transform.parent = CameraController.Instance.transform;
        m_skybox.transform.localPosition = Vector3.zero;
        m_skybox.transform.localScale = Vector3.one;
      }
      
      if(stagedata.AMBIENT=="NIGHT") {
        RenderSettings.ambientLight = new Color(0.36078432f,0.39215687f,0.5882353f);
      }
      else if(stagedata.AMBIENT=="DAWN") {
        RenderSettings.ambientLight = new Color(0.9607843f,0.4862745f,0.0000f);
      }
      else {
        RenderSettings.ambientLight = Color.white;
      }
    }
  }

  /// <summary>
  /// Callback form of the same fallback: if the ambient-specific terrain fails to load, it retries
  /// with the plain terrain name, using its prefix before the first underscore as the group.
  /// </summary>
  private void FirstDungeonDataCallBack(object p_Terrains)
  {
      if(p_Terrains != null)
      {
          m_terrains.SetTerrains(p_Terrains as GameObject);
      }
      else
      {
          string pretype = m_terrainname.Split('_')[0];
          StartCoroutine(ResourceMgr.Instance.LoadDungeonData(pretype, m_terrainname, new ResourceMgr.DataLoadCallBack(SecondDungeonDataCallBack)));
      }
  }

  private void SecondDungeonDataCallBack(object p_Terrains)
  {
      if(p_Terrains != null)
      {
          m_terrains.SetTerrains(p_Terrains as GameObject);
      }
  }

  /// <summary>
  /// Parents the skybox to the camera with a zero local offset, so it follows the camera.
  /// </summary>
  private void SkyBoxCallBack(object p_SkyBox)
  {
      GameObject skybox = p_SkyBox as GameObject;
      if(skybox != null)
      {
          m_skybox = (GameObject)Instantiate(skybox, Vector3.zero, Quaternion.identity);
          m_skybox.transform.parent = CameraController.Instance.transform;
          m_skybox.transform.localPosition = Vector3.zero;
          m_skybox.transform.localScale = Vector3.one;
      }
  }
  #endregion

  #endregion
  
  #region traps
  List<DungeonTrap> m_traplist = new List<DungeonTrap>();
  /// <summary>
  /// A trap's prefab is the opposite side of its swipe direction. For example, a DOWN swipe loads
  /// the "upper" prefab. It returns null when the prefab is missing.
  /// </summary>
  public DungeonTrap CreateTrap(InputDirection dir,int tick,int damage) {
    GameObject prefab = null;
    switch (dir) {
      case InputDirection.DOWN:
        prefab = Resources.Load("Dungeon/"+DungeonManager.Instance.m_stagetabledata.TRAP+"/upper") as GameObject;
        break;
      case InputDirection.UP:
        prefab = Resources.Load("Dungeon/"+DungeonManager.Instance.m_stagetabledata.TRAP+"/lower") as GameObject;
        break;
      case InputDirection.RIGHT:
        prefab = Resources.Load("Dungeon/"+DungeonManager.Instance.m_stagetabledata.TRAP+"/left") as GameObject;
        break;
      case InputDirection.LEFT:
        prefab = Resources.Load("Dungeon/"+DungeonManager.Instance.m_stagetabledata.TRAP+"/right") as GameObject;
        break;
    }
    if(prefab!=null) {
      DungeonTrap trap = ((GameObject)Instantiate(prefab)).GetComponent<DungeonTrap>();
      trap.SetTrap(tick,damage);
      return trap;
    }
    return null;
  }
  
  /// <summary>
  /// Maps the trap event to the swipe that answers it, and any other event type falls to LEFT. The
  /// trap resolves four ticks after the current tick, and the total trap count is raised even when
  /// CreateTrap returns null.
  /// </summary>
  public void AddTrap(DungeonEventType eventtype,int damage) {
    InputDirection dir;
    if(eventtype==DungeonEventType.UpperTrapped)
      dir = InputDirection.DOWN;
    else if(eventtype==DungeonEventType.LowerTrapped)
      dir = InputDirection.UP;
    else if(eventtype==DungeonEventType.LeftTrapped)
      dir = InputDirection.RIGHT;
    else
      dir = InputDirection.LEFT;
    DungeonTrap trap = CreateTrap(dir,(int)DungeonManager.Instance.m_currenttick+4,damage);
    m_traplist.Add(trap);
    DungeonManager.Instance.m_totaltrap += 1;
  }
  public void ClearTrap() {
    foreach(DungeonTrap trap in m_traplist)
      GameObject.Destroy(trap.gameObject);
    m_traplist.Clear();
  }
  public bool IsTrapExist {
    get {
      return m_traplist.Count>0;
    }
  }
  #endregion
  
  #region PvE
  public void RaidBossForceQuit(string message)
  {
    // Does nothing once the run has ended or while another dialog is open, so only one force-quit
    // sequence starts.
    if (DungeonManager.Instance.IsGameEnd || GALRALIX.UI.IsShowDialog())
    {
      return;
    }
    m_forcequit = true;
    StartCoroutine(RaidBossForceQuitCoroutine(message));
  }
  /// <summary>
  /// The order is: start the item verify check, wait for the player to close the dialog, wait until
  /// verification finishes, and then give up the run.
  /// </summary>
  IEnumerator RaidBossForceQuitCoroutine(string message)
  {
    PlayerData.Instance.CheckVerifyData(VerifyDataErrorType.ITEM);
    yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, message, true, null));
    while(UserData.m_waitingverify)
      yield return null;
    DungeonGiveup();
  }

  #endregion

  #region dungeonend
  public void EndDungeon() {
    // The end guard makes the first call win; DungeonGiveup checks the same flag.
    if (DungeonManager.Instance.IsGameEnd)
      return;
    DungeonManager.Instance.IsGameEnd = true;

    DungeonManager.Instance.SetAuto(AutoType.OFF);

    if(DungeonManager.Instance.IsArena){
      DungeonManager.Instance.m_arenaresult.AddResult(DungeonManager.Instance.m_duelopponent,false);
    }
    if(DungeonManager.Instance.IsUserBattle) {
		  UIDungeonResultDuel.enemyLevel = DungeonManager.Instance.m_duelopponent.Level;
		  UIDungeonResultDuel.recordStr = DungeonManager.Instance.m_duelopponent.Name;
		  UIDungeonResultDuel.dateStr = DateTime.Now.ToString("yyyy/M/dd HH:mm");
		  UIDungeonResultDuel.isWin = false;
      PlayerData.Instance.PlayVoice(VoiceType.BattleLost);
      GALRALIX.Server.Send(new FinishPvpPacket() { Reason = StageFinishReason.DEFEATED, ConsumeItemList = PlayerData.Instance.GetConsumeItemVerifyData(), VerifyData = PlayerData.Instance.GetVerifyData() });
    }
    else if(DungeonManager.Instance.IsRaidBoss)
    {
      m_bossfinishpacket = new RaidBossFinishReqPacket();
      m_bossfinishpacket.RaidBossUId = DungeonManager.m_raidinfo.m_curbossdata.UniqueString;
      m_bossfinishpacket.Damage = (int)DungeonManager.Instance.m_totalattack;
      // The raid boss counts as beaten only if its HP has dropped to zero or below.
      m_bossfinishpacket.IsSuccess = DungeonManager.m_raidinfo.m_curbossdata.BossHp <= 0;
      m_bossfinishpacket.PartyMemberList = new List<PartyMemberData>();
      foreach(PartyMemberData member in DungeonManager.Instance.m_partylist)
        m_bossfinishpacket.PartyMemberList.Add(member);
 
      GALRALIX.UI.ShowConnecting(true); // start waiting for finishstage result before Rankingboard open  
      GALRALIX.Server.Send(m_bossfinishpacket);

      // Restarts the resend timer, so Update retries only after the full wait with no reply.
      m_bossfinishpackettime = 0f;
    }
    else if (DungeonManager.Instance.IsTutorial) {
      DungeonManager.Instance.InitScore();
      // InitScore clears IsGameEnd; the end event stays pending while the page fades out, so this run stays ended
      DungeonManager.Instance.IsGameEnd = true;
      PlayerData.Instance.TutorialComplete(TutorialType.PROLOGUE);
      PlayerData.Instance.ResetAll();
      DungeonManager.Instance.m_prologueprogress = false;
      UISystemPage.Instance.m_tutorial.PrologueCompleted = true;
      Instance.EndDungeonObj();
      ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
      GALRALIX.UI.ClearAndPushPage("Inn");
    }
    else {
      // The run counts as cleared only if the current tick has gone past the maximum tick;
      // otherwise it is a time-over.
      SendStageFinishPacket(
          (DungeonManager.Instance.m_currenttick>DungeonManager.Instance.m_maxtick)?
          StageFinishReason.CLEAR:StageFinishReason.TIMEOVER);
    }
  }

  
  /// <summary>
  /// Abandons the run: it aborts tutorial and chat scripts and sends a finish packet that always
  /// reports failure for the current mode.
  /// </summary>
  public void DungeonGiveup() {
    if (DungeonManager.Instance.IsGameEnd)
      return;
    DungeonManager.Instance.IsGameEnd = true;

    PlayerData.Instance.PlayVoice(VoiceType.RecallTown2);
    UISystemPage.Instance.m_tutorial.AbortTutorial();
    UISystemPage.Instance.m_stagechat.AbortTutorial();
    EffectLayer.Instance.Clear();
    if(DungeonManager.Instance.IsArena){
      DungeonManager.Instance.m_arenaresult.AddResult(DungeonManager.Instance.m_duelopponent,false);
    }
    if(DungeonManager.Instance.IsUserBattle) {
		  UIDungeonResultDuel.enemyLevel = DungeonManager.Instance.m_duelopponent.Level;
		  UIDungeonResultDuel.recordStr = DungeonManager.Instance.m_duelopponent.Name;
		  UIDungeonResultDuel.dateStr = DateTime.Now.ToString("yyyy/M/dd HH:mm");
		  UIDungeonResultDuel.isWin = false;
      GALRALIX.Server.Send(new FinishPvpPacket() { Reason = StageFinishReason.DEFEATED, ConsumeItemList = PlayerData.Instance.GetConsumeItemVerifyData(), VerifyData = PlayerData.Instance.GetVerifyData() });
    }
    else if(DungeonManager.Instance.IsRaidBoss)
    {
      m_bossfinishpacket = new RaidBossFinishReqPacket();
      m_bossfinishpacket.RaidBossUId = DungeonManager.m_raidinfo.m_curbossdata.UniqueString;
      m_bossfinishpacket.Damage = (int)DungeonManager.Instance.m_totalattack;
      m_bossfinishpacket.IsSuccess = false;
      m_bossfinishpacket.PartyMemberList = new List<PartyMemberData>();
      foreach(PartyMemberData member in DungeonManager.Instance.m_partylist)
        m_bossfinishpacket.PartyMemberList.Add(member);

	  GALRALIX.UI.ShowConnecting(true); // start waiting for finishstage result before Rankingboard open 
      GALRALIX.Server.Send(m_bossfinishpacket);
      m_bossfinishpackettime = 0f;
    }
    else {
      DungeonManager.Instance.ClearPartyMember();
      SendStageFinishPacket(StageFinishReason.GIVE_UP);
    }

    // The party is cleared after every branch, including player-versus-player and raid boss.
    DungeonManager.Instance.ClearPartyMember();
  }

  /// <summary>
  /// Fills the reusable packet, sends it once and switches Update into resend mode. The result
  /// field is cleared afterwards so a new server reply can be detected.
  /// </summary>
  private void SendStageFinishPacket(StageFinishReason reason)
    {
        StageFinishPacket.Reason = reason;
        StageFinishPacket.ConsumeItemList = PlayerData.Instance.GetConsumeItemVerifyData();

        var battlelog = new DS_ServerClient.StageBattleLog();
        battlelog.LastClearTick = (int)DungeonManager.Instance.m_currenttick;
        if (reason != StageFinishReason.CLEAR) // if dungeon is not cleared, not get reward
        {
            // Zeroing the gained rubit here also changes the manager's value, not just the battle
            // log.
            DungeonManager.Instance.m_gainedrubit = 0;
        }
        battlelog.TotalGainRubit = (int)DungeonManager.Instance.m_gainedrubit;
        battlelog.KickCount = (int)DungeonManager.Instance.m_kickcount;
        battlelog.KillMonsterCount = (int)DungeonManager.Instance.m_totalkickcount;

        StageFinishPacket.BattleLog = battlelog.StageBattleLogToString();

        if (DungeonManager.Instance.m_stagetabledata != null)
        {
            StageFinishPacket.StageId = (int)DungeonManager.Instance.m_stagetabledata.ID;
        }
        else
        {
            StageFinishPacket.StageId = 0;
        }
        StageFinishPacket.VerifyData = PlayerData.Instance.GetVerifyData();

        TimeSpan elapsed_time = System.DateTime.Now - DungeonManager.Instance.m_entertime;
        // Elapsed time since entry, with the fraction of a second dropped. For example, 90.8
        // seconds is sent as 90.
        StageFinishPacket.ElapsedSecond = (int)elapsed_time.TotalSeconds;

      GALRALIX.Server.Send(StageFinishPacket);
      StageFinishPacket_SendTime = Time.time;

      GALRALIX.UI.ShowConnecting(true); // start waiting for finishstage result before Rankingboard open 

      SendingStageFinishPacket = true;
      DungeonManager.Instance.RaidStageFinishResult = null;
    }

    /// <summary>
    /// Full teardown after a run: it hides the 3D camera and removes terrain, traps, enemies and
    /// effects, then resets player and party data.
    /// </summary>
    public void EndDungeonObj() {
    if(m_3dcamera == null)
      m_3dcamera = GameObject.Find("3DCamera");
    m_3dcamera.SetActive(false);
    ClearDungeonObj();
    ClearTrap();
    EnemyLayer.Instance.DeleteEnemies();
    EffectLayer.Instance.Clear();
    PlayerData.Instance.EndDungeon();
    DungeonManager.Instance.ClearPartyMember();
  }
  #endregion

  #region layer
  public void ClearDungeonObj() {
    if(m_terrains != null) 
      m_terrains.DeleteTerrains();
    if(m_skybox != null)
      GameObject.DestroyImmediate(m_skybox.gameObject);
    m_skybox  = null;
    RenderSettings.skybox = null;
    foreach(GameObject icon in UIDungeon.friendicon) {
      Transform root = icon.transform.FindChild("statusicon");
      // DestroyImmediate lowers childCount at once, which ends this loop; a deferred Destroy would
      // leave the count unchanged and the loop would never exit.
      while(root.childCount>0)
        GameObject.DestroyImmediate(root.GetChild(0).gameObject);
    }
  }
  #endregion

  #region initiation  
  public void InitDungeon() {
    UIDungeonResult.CapturePrevPlayerStat();

    DungeonManager.Instance.m_totalattack = 0;

    m_forcequit = false;
    m_stagefinishpacket = null;
    m_bossfinishpacket = null;
    // The state table is filled before the player check, so OnDisable and ChangeState have entries
    // even when initialization stops early.
    m_state[(int)DungeonState.Start] = DungeonStart.Instance;
    m_state[(int)DungeonState.Move] = DungeonMove.Instance;
    m_state[(int)DungeonState.Battle] = DungeonBattle.Instance;
    m_state[(int)DungeonState.End] = DungeonEnd.Instance;

    // Without initialized player data, the start state is not entered and the failure flag is left
    // as it was.
    if (PlayerData.Instance == null || !PlayerData.Instance.m_init) {
      return;
    }
    m_currentstate = DungeonState.Start;

    if(m_state[(int)m_currentstate]!=null)
      m_state[(int)m_currentstate].Enter();

    DungeonManager.Instance.m_dungeonfailed = false;
  }
  
  #endregion
  
  /// <summary>
  /// Indexed by DungeonState, so the slot order must match the enum order: Start, Move, Battle,
  /// End.
  /// </summary>
  iDungeonState[] m_state = new iDungeonState[4];
  
  #region unitymethods
  public static bool m_forcequit = false;
  private void OnEnable() {
    // The static flag limits initialization to the first enable after it is set; it is cleared
    // every time.
    if(m_reset)
      InitDungeon();
		m_reset = false;
  }
  private void OnDisable() {
    if(m_state[(int)m_currentstate]!=null)
      m_state[(int)m_currentstate].Leave();
  }
  #endregion
  
  #region statemachine
  /// <summary>
  /// Leave runs on the old state before Enter on the new one, so the old state can tear down before
  /// the new one sets up.
  /// </summary>
  public void ChangeState(DungeonState state) {
    m_state[(int)m_currentstate].Leave();
    m_currentstate = state;
    m_state[(int)m_currentstate].Enter();
  }
  #endregion

  private void OnSkipPrologue()
  {
    StartCoroutine(SkipPrologue());
  }

  private System.Collections.IEnumerator SkipPrologue()
  {
    // Status effects are hidden while the skip dialog is open and shown again afterwards.
    DungeonManager.Instance.ShowStatusFX(false);

    bool result = false;
    yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.NO_YES, DSUtil.OutputString("STR_UI_SKIP_PROLOGUE", StringTableType.UI), true, 600, (x) => { result = x; }));

    DungeonManager.Instance.ShowStatusFX(true);

    if (result)
    {
      UISystemPage.Instance.m_stagechat.RunScript("TUTORIAL_PROLOGUE_SKIP");
      // After the skip script runs, this waits until it gives dungeon progress back before ending
      // the run.
      while (!UISystemPage.Instance.m_tutorial.DungeonProcess)
        yield return null;
      EndDungeon();
    }
  }
}
