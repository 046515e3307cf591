/*
 * Drives the dungeon's walking state: each frame DungeonMove advances a tick clock, scrolls the
 * terrain, reads swipes for dodging, and turns scheduled tick events into chest, shrine, battle or
 * end-of-dungeon handling. Events are queued through m_eventcounter and m_nextevent, a countdown
 * of ticks that, on reaching zero, either switches this state's internal phase (Chest, Gold,
 * Shrine, Drink) or asks Dungeon to change to another state. Init must run before Enter, because
 * Enter uses the caution sprite that Init finds. RaidInfo holds the current raid's table row, boss
 * display data and a JSON history file. SpotData derives a spot's displayed level and recommended
 * rank from the tables, and SpotStageInfo keeps new-flags for a spot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DS_ServerClient;

/// <summary>
/// Reloads boss data only when the raid ID changes, and keeps per-raid history in SaveData, stored
/// in a file next to the player save file.
/// </summary>
public class RaidInfo
{
    /// <summary>
    /// Counters held as DSInt and read or reset through int casts; Init sets every one of them to
    /// zero.
    /// </summary>
    public DSInt m_id;
    public Raid_Data m_raidtabledata = null;
    public DSInt m_point;
    public DSInt m_ranking;
    public DSInt m_killcount;
    public DSInt m_supportcount;
    public DSInt m_bosscount;
    public DSInt m_pastcount;
    /// <summary>
    /// Boss display values filled by SetRaid; the two textures arrive later through coroutine
    /// callbacks.
    /// </summary>
    public int m_bosstableid = 0;
    public string m_bossname = null;
    public int m_bossdialogid = 0;
    public Texture m_bosstexture = null;
    public Texture m_bosscutintexture = null;
    public string m_bossiconname = null;
    public PetClass m_bosspetclass;
    public Stage_Data m_bossstagedata = null;
    public RaidBossData m_curbossdata = new RaidBossData();
    public SaveData m_savedata = new SaveData();
    /// <summary>
    /// Clears every cached field and overwrites the raid save file with an empty SaveData, so any
    /// stored history is lost.
    /// </summary>
    public void Init()
    {
        m_raidtabledata = null;
        m_id = 0;
        m_point = 0;
        m_ranking = 0;
        m_killcount = 0;
        m_supportcount = 0;
        m_bosscount = 0;
        m_pastcount = 0;
        m_bosstableid = 0;
        m_bossname = string.Empty;
        m_bossdialogid = 0;
        m_bosstexture = null;
        m_bosscutintexture = null;
        m_bossiconname = string.Empty;
        m_bossstagedata = null;
        m_savedata.Init();
        Save();
    }
    /// <summary>
    /// The table lookup uses the dictionary indexer, so an unknown raid name throws
    /// KeyNotFoundException. When the ID matches the one already loaded, nothing is refreshed,
    /// including the textures.
    /// </summary>
    public void SetRaid(string raidname)
    {
        m_raidtabledata = DSTableDB.Raid.rowsByNAME[raidname];
        if ((int)m_raidtabledata.ID != (int)m_id)
        {
            // SaveData.Init reads DungeonManager.m_raidinfo.m_id, so when this object is that
            // static instance the new ID must be set before m_savedata.Init below.
            m_id = m_raidtabledata.ID;
            // Takes the first monster row matching the raid's MONSTER name; an empty result
            // throws.
            Monster_Data monster_data = DSTableDB.Monster.SelectByNAME(m_raidtabledata.MONSTER)[0];
            m_bosstableid = (int)monster_data.ID;
            m_bossname = DSUtil.OutputString(m_raidtabledata.BOSS_STRING, StringTableType.NORMAL);
            List<Monster_Dialogue_Group_Data> list = DSTableDB.Monster_Dialogue_Group.SelectByNAME(m_raidtabledata.DIALOGUE_GROUP);
            // With no dialogue group row, 0 is used as the dialog id.
            if (list.Count > 0)
            {
                m_bossdialogid = (int)list[0].ID;
            }
            else
            {
                m_bossdialogid = 0;
            }
            // Both textures load asynchronously as coroutines on DungeonManager, so m_bosstexture
            // and m_bosscutintexture keep their previous values until the callbacks run; the
            // cut-in asset name is the monster texture name plus "_CUT".
            DungeonManager.Instance.StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, monster_data.TEXTURE, SetRaidBossTexture));
            DungeonManager.Instance.StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, monster_data.TEXTURE + "_CUT", SetRaidBossCutInTexture));
            m_bossiconname = m_raidtabledata.ICON;
            m_bossstagedata = DSTableDB.Stage.rowsByNAME[m_raidtabledata.STAGE];
            m_bosspetclass = DSUtil.Str2Class(monster_data.CLASS);
            // History is reset before Load, so a missing, unreadable or mismatched file ends with
            // an empty SaveData for this raid.
            m_savedata.Init();
            Load();
        }
    }
    /// <summary>
    /// Coroutine callback; a result that is not a Texture leaves m_bosstexture null.
    /// </summary>
    private void SetRaidBossTexture(object texture)
    {
        m_bosstexture = texture as Texture;
    }
    private void SetRaidBossCutInTexture(object texture)
    {
        m_bosscutintexture = texture as Texture;
    }
    /// <summary>
    /// Serializes the whole SaveData to JSON and writes it under the player save file name with an
    /// "_r" suffix.
    /// </summary>
    public void Save()
    {
        var file = Newtonsoft.Json.Linq.JObject.FromObject(m_savedata);
        FileUtility.writeStringToFile(file.ToString(), PlayerData.Instance.SaveDataFileName + "_r", true);
    }
    /// <summary>
    /// Reads the file that Save writes. Any exception during reading or parsing is swallowed and
    /// replaced by a freshly initialized SaveData, which is saved at once.
    /// </summary>
    public void Load()
    {
        try
        {
            var save_data_string = FileUtility.readStringFromFile(PlayerData.Instance.SaveDataFileName + "_r", true);
            if (save_data_string != null)
            {
                m_savedata = Newtonsoft.Json.Linq.JObject.Parse(save_data_string).ToObject<SaveData>();
                List<RaidBossData> list = new List<RaidBossData>();
                // Drops repeated bosses by UniqueString and keeps the first occurrence; for
                // example, entries A, B, A2, where A2 shares A's string, become A, B.
                foreach (var cur in m_savedata.m_pastlist)
                {
                    if (!list.Exists(x => x.UniqueString == cur.UniqueString))
                    {
                        list.Add(cur);
                    }
                }
                m_savedata.m_pastlist = list;
                // History recorded for a different raid is discarded and the file is overwritten.
                if (m_savedata.m_id != (int)m_id)
                {
                    m_savedata.Init();
                    Save();
                }
            }
            else
            {
                m_savedata.Init();
                Save();
            }
        }
        catch
        {
            m_savedata.Init();
            Save();
        }
    }
    /// <summary>
    /// Serialized raid history: the raid id it belongs to, a last-update time, the past bosses, and
    /// timeline packets keyed by boss uid.
    /// </summary>
    public class SaveData
    {
        public int m_id;
        public DateTime m_lastupdate;
        public List<RaidBossData> m_pastlist = new List<RaidBossData>();
        public Dictionary<string, SCPacket.RaidBossTimeLineListAnsPacket> m_pasttimeline = new Dictionary<string, SCPacket.RaidBossTimeLineListAnsPacket>();

        public void Init()
        {
            m_id = (int)DungeonManager.m_raidinfo.m_id;
            m_lastupdate = DateTime.Parse("2000-01-01").ToLocalTime();
            m_pastlist = new List<RaidBossData>();
            m_pasttimeline = new Dictionary<string, SCPacket.RaidBossTimeLineListAnsPacket>();
        }
        /// <summary>
        /// Keeps one timeline per boss uid; a later packet replaces the earlier one.
        /// </summary>
        public void AddTimeLine(string bossuid, SCPacket.RaidBossTimeLineListAnsPacket packet)
        {
            if (m_pasttimeline.ContainsKey(bossuid))
            {
                m_pasttimeline[bossuid] = packet;
            }
            else
            {
                m_pasttimeline.Add(bossuid, packet);
            }
        }
    }
}

/// <summary>
/// Holds one new-flag for each entry of a fixed nine-entry array, plus the last selected index.
/// </summary>
public class SpotStageInfo
{
    public int lastindex;
    public bool[] isnew = new bool[9];
    public SpotStageInfo()
    {
        Init(0);
    }
    public SpotStageInfo(int index)
    {
        Init(index);
    }
    /// <summary>
    /// Marks all nine flags as new and records index; both constructors go through here.
    /// </summary>
    public void Init(int index)
    {
        for (int i = 0; i < 9; i++)
        {
            isnew[i] = true;
        }
        lastindex = index;
    }
}

/// <summary>
/// Caches the values a spot needs from the level tables, so Level and RecommendedRank are plain
/// reads.
/// </summary>
public class SpotData
{
    Spot_Data m_tabledata = null;
    string m_recommendedrank;
    DSInt m_adjustedlevel = 0;
    DSInt m_bossstagelevel = 0;
    public SpotData()
    {
    }
    /// <summary>
    /// Every field is reset first, so passing null leaves an empty SpotData whose ID and Level read
    /// 0 and whose rank is empty.
    /// </summary>
    public void SetTableData(Spot_Data spottabledata)
    {
        m_tabledata = spottabledata;
        m_adjustedlevel = 0;
        m_bossstagelevel = 0;
        m_recommendedrank = string.Empty;
        if (m_tabledata == null)
        {
            return;
        }
        VariableLevel_Data variable;
        // A VariableLevel row keyed by the spot's NAME supplies an override level.
        if (DSTableDB.VariableLevel.rowsBySPOT_ID.TryGetValue(m_tabledata.NAME, out variable))
        {
            m_adjustedlevel = variable.VARIABLELEVEL;
        }
        Stage_Data stage = null;
        // BOSS_STAGE is a 1-based index into STAGE and is accepted only from 1 to 16; for example,
        // BOSS_STAGE 3 reads STAGE[2]. Outside that range, or when the stage name is unknown, the
        // boss level stays 0 and the rank stays empty.
        if ((int)m_tabledata.BOSS_STAGE > 0 && (int)m_tabledata.BOSS_STAGE < 17)
        {
            DSTableDB.Stage.rowsByNAME.TryGetValue(m_tabledata.STAGE[(int)m_tabledata.BOSS_STAGE - 1], out stage);
        }
        if (stage != null)
        {
            m_bossstagelevel = stage.LEVEL;
            m_recommendedrank = stage.RECOMMEND_RANK;
        }
    }
    public Spot_Data TableData
    {
        get
        {
            return m_tabledata;
        }
    }
    public int ID
    {
        get
        {
            if (m_tabledata == null)
                return 0;
            return (int)m_tabledata.ID;
        }
    }
    /// <summary>
    /// Uses the variable-level override when it is positive and otherwise the boss stage level; for
    /// example, an override of 0 with a boss stage level of 25 gives 25.
    /// </summary>
    public int Level
    {
        get
        {
            if (m_tabledata == null)
                return 0;
            if (LevelAdjusted)
                return (int)m_adjustedlevel;
            return (int)m_bossstagelevel;
        }
    }
    public bool LevelAdjusted
    {
        get
        {
            return (int)m_adjustedlevel > 0;
        }
    }
    public string RecommendedRank
    {
        get
        {
            return m_recommendedrank;
        }
    }
}

/// <summary>
/// Lazily created singleton for the walking phase of the dungeon state machine.
/// </summary>
public class DungeonMove : iDungeonState
{
    static DungeonMove m_Instance = null;
    public static DungeonMove Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new DungeonMove();
            }
            return m_Instance;
        }
    }
    private UISprite m_caution = null;
    /// <summary>
    /// -1 means no event is pending, a positive value counts the ticks left, and 0 means
    /// m_nextevent is due now; while it is 0, UpdateMove stops advancing the tick clock.
    /// </summary>
    int m_eventcounter;
    DungeonEventType m_nextevent;
    ArenaEventType m_nextarenaevent;
    /// <summary>
    /// Seconds per tick; Enter sets it to 0.6.
    /// </summary>
    float m_ticktime;
    /// <summary>
    /// Counts ticks so that the turn start and HP regen in UpdateTurn run on every second tick.
    /// </summary>
    int m_hpregencounter = 0;
    GameObject m_chestobj = null;
    MovePhase m_phase;
    int m_chestgold = 0;
    /// <summary>
    /// Number of coin objects to spawn for the current chest, chosen in CheckTickEvent.
    /// </summary>
    int m_tocreate;
    /// <summary>
    /// Shared by UpdateChest, as a short input delay, and by UpdateGold, as the spawn clock.
    /// </summary>
    float m_cointimer = 0;
    float m_coininterval = 0.1f;
    GameObject m_coinprefab = null;
    bool m_chestattacked = false;
    /// <summary>
    /// Outside auto mode, limits PlayerData.UpdateNextInterval polling to once per m_buffinterval
    /// seconds after each update.
    /// </summary>
    float m_bufftimer = 0;
    float m_buffinterval = 0.2f;
    /// <summary>
    /// Makes the end-of-dungeon tutorial script run at most once per Enter, whether it comes from
    /// death or from the end event.
    /// </summary>
    bool m_tutorialcheck = true;
    GameObject m_shrineobj = null;
    Shrine_Data m_shrinedata = null;
    /// <summary>
    /// Shrine progress: 0 waits for the swipe, 1 waits for effects and then applies the skill, and
    /// 2 waits half a second before the Drink phase.
    /// </summary>
    int m_drink = 0;
    /// <summary>
    /// Only a true value lets UpdateMove read a swipe; it is cleared after each swipe is used.
    /// </summary>
    public bool m_movable = false;
    float m_drinktime;
    /// <summary>
    /// Sub-phases of the walking state; only Move advances the tick clock.
    /// </summary>
    enum MovePhase
    {
        Move,
        Chest,
        Gold,
        Shrine,
        Drink
    }
    /// <summary>
    /// Looks up the caution sprite once and clears the pending event; it must run before Enter,
    /// which dereferences m_caution.
    /// </summary>
    public void Init()
    {
        if (m_caution == null)
        {
            m_caution = DSUtil.FindChild<UISprite>(Dungeon.Instance.gameObject, "caution");
        }
        m_eventcounter = -1;
        m_nextevent = DungeonEventType.None;
    }
    /// <summary>
    /// Resets the phase, the pending event and the tick length for a fresh walk; the caution sprite
    /// is shown but fully transparent until a trap exists.
    /// </summary>
    public void Enter()
    {
        m_hpregencounter = 0;
        m_phase = MovePhase.Move;
        m_eventcounter = -1;
        m_tutorialcheck = true;
        m_nextevent = DungeonEventType.None;
        m_caution.gameObject.SetActive(true);
        m_caution.alpha = 0;
        UpdateUI();
        UIDungeon.UpdateNoticeText(string.Empty);
        m_ticktime = 0.6f;
        m_movable = false;
    }
    /// <summary>
    /// Destroys any chest or shrine left from an unfinished event and hides the caution sprite.
    /// </summary>
    public void Leave()
    {
        if (m_chestobj != null)
        {
            GameObject.Destroy(m_chestobj);
        }
        if (m_shrineobj != null)
        {
            GameObject.Destroy(m_shrineobj);
        }
        m_caution.alpha = 0;
        m_caution.gameObject.SetActive(false);
    }

    /// <summary>
    /// Per-frame entry point: pauses while a dialog is open or after the game ends, handles player
    /// death, runs the current phase, then updates buff intervals and the clear rate.
    /// </summary>
    public void UpdateState()
    {
        if (GALRALIX.UI.IsShowDialog())
            return;
        if (DungeonManager.Instance.IsGameEnd)
            return;
        // Death is checked only after the second tick. A tutorial flagged invincible keeps the
        // player at 1 HP instead.
        if ((int)PlayerData.Instance.m_hp <= 0 && (int)DungeonManager.Instance.m_currenttick > 2)
        {
            if (UISystemPage.Instance.m_tutorial.GetInvincible())
            {
                PlayerData.Instance.m_hp = 1;
                PlayerData.Instance.Notify();
            }
            else
            {
                if (m_tutorialcheck)
                {
                    m_tutorialcheck = false;
                    StageChat_Data tutorialdata = Dungeon.Instance.GetTutorialData(999);
                    if (tutorialdata != null)
                    {
                        UISystemPage.Instance.m_stagechat.RunScript(tutorialdata.SCRIPT);
                    }
                }
                // Outside the tutorial and user battles, death also marks the dungeon failed; the
                // method returns either way, so no phase runs for a dead player.
                if (UISystemPage.Instance.m_tutorial.DungeonProcess)
                {
                    if (DungeonManager.Instance.IsTutorial == false && DungeonManager.Instance.IsUserBattle == false)
                    {
                        DungeonManager.Instance.m_dungeonfailed = true;
                    }
                    Dungeon.Instance.EndDungeon();
                }
                return;
            }
        }
        switch (m_phase)
        {
            case MovePhase.Move:
                UpdateMove();
                break;
            case MovePhase.Chest:
                UpdateChest();
                break;
            case MovePhase.Gold:
                UpdateGold();
                break;
            case MovePhase.Shrine:
                UpdateShrine();
                break;
            case MovePhase.Drink:
                UpdateDrink();
                break;
            default:
                break;
        }
        PlayerData.Instance.ShowBattleTexts();
        // In auto mode the countdown is skipped, so UpdateNextInterval is polled every frame.
        if (m_bufftimer > 0 && !DungeonManager.Instance.IsAuto)
        {
            m_bufftimer -= Time.deltaTime;
        }
        else if (PlayerData.Instance.UpdateNextInterval())
        {
            PlayerData.Instance.Notify();
            m_bufftimer = m_buffinterval;

        }
        //Clear Rate
        float etime = ((int)DungeonManager.Instance.m_currenttick - 1f) * m_ticktime + DungeonManager.Instance.m_tickcounter;
        float ftime = (int)DungeonManager.Instance.m_maxtick * m_ticktime;
        // Elapsed time over total time as a percentage: with a 0.6 s tick, tick 3, a counter of
        // 0.3 s and 10 max ticks, etime is 2 * 0.6 + 0.3 = 1.5 and ftime is 6, giving 25.
        float ctime = (etime * 100f / ftime);

        // Clamped to 0..100 and floored, so running past the last tick still reports 100.
        DungeonManager.Instance.m_clearrate = Mathf.FloorToInt(Mathf.Clamp(ctime, 0, 100));
        UIDungeon.SetMoveProgress((int)DungeonManager.Instance.m_clearrate);
    }
    /// <summary>
    /// Advances the tick clock unless an event is due, scrolls the terrain and any pending chest or
    /// shrine, turns swipes into dodge moves, and dispatches due events.
    /// </summary>
    void UpdateMove()
    {
        float deltatime = 0;
        if (m_eventcounter != 0)
        {
            // deltatime is capped at the time left in the current tick, so scrolling never
            // overshoots it; for example, a 0.6 s tick with a counter of 0.55 and a 0.1 s frame
            // gives 0.05.
            if (DungeonManager.Instance.m_tickcounter + Time.deltaTime >= m_ticktime)
            {
                deltatime = m_ticktime - DungeonManager.Instance.m_tickcounter;
            }
            else
            {
                deltatime = Time.deltaTime;
            }
            DungeonManager.Instance.m_tickcounter += Time.deltaTime;
            if (DungeonManager.Instance.IsSkip)
            {
                // Skip mode forces the current tick to finish this frame.
                DungeonManager.Instance.m_tickcounter = 999f;
            }
            if (DungeonManager.Instance.m_tickcounter >= m_ticktime)
            {
                DungeonManager.Instance.m_tickcounter = 0;
                DungeonManager.Instance.m_currenttick = (DSInt)((int)DungeonManager.Instance.m_currenttick + 1);
                // Reaching tick 2 tells the server the stage was entered, except in the tutorial.
                if ((int)DungeonManager.Instance.m_currenttick == 2)
                {
                    if (DungeonManager.Instance.IsTutorial == false)
                    {
                        CSPacket.NotifyStageEnteredPacket packet = new CSPacket.NotifyStageEnteredPacket();
                        GALRALIX.Server.Send(packet, null);
                    }
                }
                // Past the last tick, the end event is scheduled with zero delay, so it dispatches
                // later in this same call.
                if ((int)DungeonManager.Instance.m_currenttick > (int)DungeonManager.Instance.m_maxtick)
                {
                    SetEvent(0, DungeonEventType.EndDungeon);
                }
                else
                {
                    UpdateTurn();
                    CheckTutorial();
                    UISystemPage.Instance.m_tutorial.CheckWaitTick((int)DungeonManager.Instance.m_currenttick);
                    // A pending event counts down one tick; a new tick event is read only when
                    // none is pending.
                    if (m_eventcounter > 0)
                    {
                        m_eventcounter--;
                    }
                    else
                    {
                        CheckTickEvent();
                    }
                }
            }
            CameraController.Instance.Walk(DungeonManager.Instance.m_tickcounter);
            if (m_phase == MovePhase.Move && m_movable)
            {
                Vector2 diff = Dungeon.m_endpos - Dungeon.m_startpos;
                // A swipe counts only when its length reaches m_slicelength.
                if (diff.sqrMagnitude >= (Dungeon.m_slicelength * Dungeon.m_slicelength))
                {
                    InputDirection dir = InputDirection.UP;
                    // Atan2(x, y) measures from the up axis and is positive toward +x: a swipe of
                    // (10, 0) gives 90 and RIGHT, (0, -10) gives 180 and DOWN, (-10, 0) gives -90
                    // and LEFT, and anything within 45 degrees of up stays UP.
                    float angle = (Mathf.Atan2(diff.x, diff.y)) * Mathf.Rad2Deg;
                    if (angle < -135 || angle > 135)
                    {
                        dir = InputDirection.DOWN;
                    }
                    else if (angle < -45)
                    {
                        dir = InputDirection.LEFT;
                    }
                    else if (angle > 45)
                    {
                        dir = InputDirection.RIGHT;
                    }
                    // The dodge voice plays only when the camera is not already moving.
                    if (CameraController.Instance.MoveDir == InputDirection.None)
                    {
                        if (dir == InputDirection.DOWN)
                        {
                            PlayerData.Instance.PlayVoice(VoiceType.EvadeTrap2);
                        }
                        else if (dir == InputDirection.UP)
                        {
                            PlayerData.Instance.PlayVoice(VoiceType.EvadeTrap1);
                        }
                        else
                        {
                            PlayerData.Instance.PlayVoice(VoiceType.EvadeTrap3);
                        }
                    }
                    CameraController.Instance.MoveCamera(dir);
                    m_movable = false;
                    // Collapsing the swipe to zero length and clearing m_movable stops the same
                    // gesture from being read twice.
                    Dungeon.m_endpos = Dungeon.m_startpos;
                }
            }
        }
        if (m_eventcounter != 0 || m_nextevent != DungeonEventType.GatherRubit || m_nextevent != DungeonEventType.Shrine)
        {
            // Terrain scrolls toward -z and wraps by 20 units, so the tiles repeat endlessly; for
            // example, -21.5 becomes -1.5.
            Vector3 ofs = Dungeon.Instance.m_terrains.transform.position;
            ofs.z -= deltatime * DungeonManager.Instance.m_movespeed;
            while (ofs.z < -20)
                ofs.z += 20;
            Dungeon.Instance.m_terrains.transform.position = ofs;
            if (Dungeon.Instance.IsTrapExist == true)
            {
                // Blinks while a trap exists and is hidden in one of every three tenths of a
                // second; at 1.23 s, 12 % 3 is 0 and it is hidden, while at 1.35 s it shows.
                m_caution.alpha = (int)(Time.time * 10) % 3 == 0 ? 0 : 1;
            }
            else
            {
                m_caution.alpha = 0;
            }
            // A chest or shrine travels with the terrain only while its event is still pending;
            // otherwise it is destroyed.
            if (m_chestobj != null)
            {
                if (m_nextevent != DungeonEventType.GatherRubit)
                {
                    GameObject.Destroy(m_chestobj);
                }
                else
                {
                    ofs = m_chestobj.transform.position;
                    ofs.z -= deltatime * DungeonManager.Instance.m_movespeed;
                    m_chestobj.transform.position = ofs;
                }
            }
            if (m_shrineobj != null)
            {
                if (m_nextevent != DungeonEventType.Shrine)
                {
                    GameObject.Destroy(m_shrineobj);
                }
                else
                {
                    ofs = m_shrineobj.transform.position;
                    ofs.z -= deltatime * DungeonManager.Instance.m_movespeed;
                    m_shrineobj.transform.position = ofs;
                }
            }
        }
        // Both switches can set nextstate; the dungeon event switch runs second, so its choice
        // wins when both set one.
        if (m_eventcounter == 0)
        {
            DungeonState nextstate = DungeonState.Move;
            switch (m_nextarenaevent)
            {
                case ArenaEventType.PCEnemy:
                    nextstate = DungeonState.Battle;
                    break;
                case ArenaEventType.ChangeFloor:
                    // A floor change needs no state switch, and the event is cleared here.
                    DungeonManager.Instance.ArenaFloor++;
                    m_nextarenaevent = ArenaEventType.None;
                    m_eventcounter = -1;
                    break;
                case ArenaEventType.Clear:
                    nextstate = DungeonState.End;
                    break;
            }
            switch (m_nextevent)
            {
                case DungeonEventType.GatherRubit:
                    // Chest and shrine are handled as sub-phases of this state and set
                    // Dungeon.m_waitinginput while they wait for the player's swipe.
                    m_phase = MovePhase.Chest;
                    Dungeon.m_waitinginput = true;
                    m_eventcounter = -1;
                    break;
                case DungeonEventType.Shrine:
                    m_phase = MovePhase.Shrine;
                    Dungeon.m_waitinginput = true;
                    m_eventcounter = -1;
                    break;
                case DungeonEventType.EncounterMonster:
                case DungeonEventType.EncounterFabledMonster:
                    nextstate = DungeonState.Battle;
                    break;
                case DungeonEventType.EndDungeon:
                    nextstate = DungeonState.End;
                    if (m_tutorialcheck)
                    {
                        m_tutorialcheck = false;
                        StageChat_Data tutorialdata = Dungeon.Instance.GetTutorialData(999);
                        if (tutorialdata != null)
                        {
                            UISystemPage.Instance.m_stagechat.RunScript(tutorialdata.SCRIPT);
                        }
                    }
                    break;
            }
            // Transitions happen only while the tutorial allows dungeon processing, and battles
            // start only after the camera has finished a dodge move; until then m_eventcounter
            // stays 0 and this is retried next frame.
            if (UISystemPage.Instance.m_tutorial.DungeonProcess)
            {
                if (nextstate == DungeonState.End)
                {
                    Dungeon.Instance.EndDungeon();
                }
                else if (CameraController.Instance.MoveDir == InputDirection.None)
                {
                    if (nextstate != DungeonState.Move)
                    {
                        Dungeon.Instance.ChangeState(nextstate);
                        m_eventcounter = -1;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Waits 0.1 s after the chest appears, then counts a released swipe crossing a circle of
    /// radius 80 at (0, -60) as the hit, or any frame in auto mode; once the hit effect finishes,
    /// the chest opens and Gold begins.
    /// </summary>
    void UpdateChest()
    {
        if (m_chestattacked == false)
        {
            UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitChest);
            if (m_cointimer < 0.1f)
            {
                m_cointimer += Time.deltaTime;
                return;
            }
            if (Dungeon.m_released || DungeonManager.Instance.IsAuto)
            {
                if (Intersection2D.LineToCircle(Dungeon.m_startpos, Dungeon.m_endpos, new Vector2(0, -60), 80) || DungeonManager.Instance.IsAuto)
                {
                    m_chestattacked = true;

                    Vector2 dir = Dungeon.m_startpos - Dungeon.m_endpos;
                    float sqrDir = dir.SqrMagnitude();
                    // Short swipes, with a squared length of 100 or less, use a fixed 30 degree
                    // swing.
                    float angle = sqrDir > 100f ? Mathf.Rad2Deg * Mathf.Atan2(dir.y, dir.x) : 30;
                    string fxname = "FX_FIRE_COMMON_ATTACK";
                    // The swing effect comes from the first equipment slot, falls back to the
                    // second, and then to the default name.
                    ItemData equip = PlayerData.Instance.EquipItem[0];
                    if (equip == null)
                    {
                        equip = PlayerData.Instance.EquipItem[1];
                    }
                    if (equip != null)
                    {
                        fxname = equip.SwingFX;
                    }
                    // Places the effect at the swipe's midpoint.
                    dir = Dungeon.m_endpos + dir / 2;
                    EffectLayer.Instance.AddEffect(fxname, dir.x, dir.y, angle);
                }
            }
        }
        else if (EffectLayer.Instance.IsReady)
        {
            UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitChestOpen);
            m_phase = MovePhase.Gold;
            m_chestgold = 0;
            m_cointimer = 0;
            m_chestobj.GetComponent<Chest>().Open();
            EffectLayer.Instance.AddEffect("FX_HIT_NORMAL_ATTACK_01", 0, -60, 0);
        }
    }
    /// <summary>
    /// Spawns one coin every m_coininterval seconds until m_tocreate is reached; the phase returns
    /// to Move only when EffectLayer has no children left, so every coin must be gone first.
    /// </summary>
    void UpdateGold()
    {
        m_cointimer += Time.deltaTime;
        if (DungeonManager.Instance.IsSkip)
        {
            // Skip adds 10 s of backlog, about 100 intervals, which is more than the at most 39
            // coins, so all of them spawn this frame.
            m_cointimer = 10;
        }
        while (m_cointimer > m_coininterval && m_chestgold < m_tocreate)
        {
            m_cointimer -= m_coininterval;
            Vector3 pos = Dungeon.Instance.transform.position;
            pos.y = 1;
            pos.z = 15;
            if (m_coinprefab == null)
            {
                // The coin prefab is loaded on first use and then cached.
                m_coinprefab = Resources.Load("Dungeon/chestgold01") as GameObject;
            }
            GameObject coin = GameObject.Instantiate(m_coinprefab) as GameObject;
            coin.transform.parent = EffectLayer.Instance.transform;
            coin.transform.localPosition = new Vector3(0, -60, 0);
            coin.transform.localScale = Vector3.one;
            m_chestgold++;
        }
        if (m_chestgold >= m_tocreate)
        {
            if (m_chestobj != null)
            {
                m_chestobj.GetComponent<Chest>().Delete();
                m_chestobj = null;
            }
            if (EffectLayer.Instance.transform.childCount == 0)
            {
                GameObject.Destroy(m_chestobj);
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitAllGoldTaken);
                m_phase = MovePhase.Move;
                Dungeon.m_waitinginput = false;
                m_movable = false;
            }
        }
    }
    void UpdateShrine()
    {
        if (m_drink == 0)
        {
            if (Dungeon.m_released)
            {
                if (Intersection2D.LineToCircle(Dungeon.m_startpos, Dungeon.m_endpos, new Vector2(0, -60), 80))
                {
                    m_drink = 1;
                    // The shrine is replaced by its mesh variant with a "D" suffix at the same
                    // position; if that resource is missing, no replacement is created.
                    Vector3 pos = m_shrineobj.transform.position;
                    GameObject.Destroy(m_shrineobj);
                    GameObject shrineobj = Resources.Load("Dungeon/" + m_shrinedata.MESH + "D") as GameObject;
                    if (shrineobj != null)
                    {
                        m_shrineobj = GameObject.Instantiate(shrineobj, pos, Quaternion.identity) as GameObject;
                    }
                    PlayerData.Instance.PlayVoice(VoiceType.Shrine);
                }
            }
        }
        else if (m_drink == 1)
        {
            if (EffectLayer.Instance.IsReady)
            {
                m_drink = 2;
                m_drinktime = 0.0f;
                var basestatus = PlayerData.Instance.m_basestat;
                SkillInfo info = new SkillInfo(m_shrinedata.SKILL);
                PlayerData.Instance.ApplyBuff(ref basestatus, false);
                // The shrine's skill is cast by the player on the player.
                PlayerData.Instance.SkillAttack(PlayerData.Instance, PlayerData.Instance.m_basestat, info, 1f);
            }
        }
        else if (m_drink == 2)
        {
            m_drinktime += Time.deltaTime;
            // Half a second after the skill, the Drink phase starts and the skill's fire effect
            // plays at the player's center.
            if (m_drinktime > 0.5f)
            {
                m_phase = MovePhase.Drink;
                SkillInfo info = new SkillInfo(m_shrinedata.SKILL);
                EffectLayer.Instance.AddEffect(info.m_skilldata.FIRE_FX, PlayerData.Instance.m_center.x, PlayerData.Instance.m_center.y, 0);
            }
        }
    }
    /// <summary>
    /// Returns to Move once effects are done and the shrine object is gone; Unity compares a
    /// destroyed object as equal to null.
    /// </summary>
    void UpdateDrink()
    {
        if (EffectLayer.Instance.IsReady && m_shrineobj == null)
        {
            m_phase = MovePhase.Move;
            Dungeon.m_waitinginput = false;
        }
    }
    /// <summary>
    /// Spawns the stage's chest prefab ahead at the distance covered in four ticks plus 8 units,
    /// matching the four-tick delay set in CheckTickEvent; for example, 0.6 s ticks at speed 5 give
    /// z = 20. Returns null when the prefab is missing.
    /// </summary>
    GameObject CreateChest()
    {
        GameObject obj = Resources.Load("Dungeon/" + DungeonManager.Instance.m_stagetabledata.CHEST) as GameObject;
        if (obj != null)
        {
            Vector3 pos = new Vector3(0, 0.01f, m_ticktime * DungeonManager.Instance.m_movespeed * 4 + 8);
            var chest = GameObject.Instantiate(obj, pos, Quaternion.identity) as GameObject;
            return chest;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Uses the same placement as CreateChest and also stores the shrine row for the later skill.
    /// An unknown id throws from the dictionary indexer.
    /// </summary>
    GameObject CreateShrine(int shrineid)
    {
        m_shrinedata = DSTableDB.Shrine.rowsByID[shrineid];
        GameObject obj = Resources.Load("Dungeon/" + m_shrinedata.MESH) as GameObject;
        if (obj != null)
        {
            Vector3 pos = new Vector3(0, 0.01f, m_ticktime * DungeonManager.Instance.m_movespeed * 4 + 8);
            var shrine = GameObject.Instantiate(obj, pos, Quaternion.identity) as GameObject;
            return shrine;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Runs the stage chat script registered for the current tick, if there is one.
    /// </summary>
    void CheckTutorial()
    {
        StageChat_Data tutorialdata = Dungeon.Instance.GetTutorialData((int)DungeonManager.Instance.m_currenttick);
        if (tutorialdata != null)
        {
            UISystemPage.Instance.m_stagechat.RunScript(tutorialdata.SCRIPT);
        }
    }
    /// <summary>
    /// Reads the next tick event: encounters fire at once, chests and shrines are spawned now and
    /// trigger four ticks later, and traps are passed to Dungeon without scheduling an event.
    /// </summary>
    void CheckTickEvent()
    {
        StageTickEvent tickevent = DungeonManager.Instance.GetTickEventList();
        DungeonEventType eventtype = tickevent.EventType;
        switch (eventtype)
        {
            case DungeonEventType.EncounterMonster:
            case DungeonEventType.EncounterFabledMonster:
                SetEvent(0, eventtype);
                break;
            case DungeonEventType.GatherRubit:
                m_chestobj = CreateChest();
                DungeonManager.Instance.m_totalchest = (DSInt)((int)DungeonManager.Instance.m_totalchest + 1);
                SetEvent(4, eventtype);
                int value = tickevent.Value;
                // Int Range excludes 40, so 20 to 39 coins are chosen. If the total is smaller,
                // that many coins spawn and each is worth 1. Otherwise, integer division sets the
                // worth of each coin; for example, 100 over 25 coins gives 4, and 50 over 30 coins
                // gives 1 with the remainder dropped.
                m_tocreate = UnityEngine.Random.Range(20, 40);
                if (m_tocreate > value)
                {
                    DungeonManager.Instance.m_rubit4coin = 1;
                    m_tocreate = value;
                }
                else
                {
                    DungeonManager.Instance.m_rubit4coin = value / m_tocreate;
                }
                DungeonManager.Instance.m_freeautorubitrate = 100;
                m_chestattacked = false;
                m_cointimer = 0;

                break;
            case DungeonEventType.Shrine:
                int shrineid = tickevent.Value;
                m_shrineobj = CreateShrine(shrineid);
                SetEvent(4, eventtype);
                m_drink = 0;
                break;
            case DungeonEventType.UpperTrapped:
            case DungeonEventType.LowerTrapped:
            case DungeonEventType.LeftTrapped:
            case DungeonEventType.RightTrapped:
                Dungeon.Instance.AddTrap(eventtype, tickevent.Value);
                eventtype = DungeonEventType.None;
                break;
            case DungeonEventType.None:

                eventtype = DungeonEventType.None;
                break;
            default:
                break;
        }
    }


    void SetEvent(int tick, DungeonEventType nextevent)
    {
        m_eventcounter = tick;
        m_nextevent = nextevent;
    }
    void SetEvent(int tick, ArenaEventType nextevent)
    {
        m_eventcounter = tick;
        m_nextarenaevent = nextevent;
    }
    /// <summary>
    /// Every second tick, starts a turn for the player and each party member, and below max HP
    /// heals by the regen value and delays the next buff interval update; the UI refreshes on every
    /// tick.
    /// </summary>
    public void UpdateTurn()
    {
        m_hpregencounter++;
        if (m_hpregencounter >= 2)
        {
            m_hpregencounter = 0;
            PlayerData.Instance.StartTurn();
            foreach (var member in DungeonManager.Instance.m_partymember)
            {
                member.StartTurn();
            }
            if ((int)PlayerData.Instance.m_hp < (int)PlayerData.Instance.m_adjustedstat.m_maxhp)
            {
                PlayerData.Instance.InstantHeal((int)PlayerData.Instance.m_hp_regen);
                PlayerData.Instance.UpdateHeal();
                m_bufftimer = m_buffinterval;
            }
        }
        UpdateUI();
    }
    /// <summary>
    /// Refreshes the player, party, pet and item panels.
    /// </summary>
    private void UpdateUI()
    {
        UIDungeon.SetPlayerUI(false, false);
        UIDungeon.UpdatePartyUI(false);
        UIDungeon.UpdatePetUI(false, false, false);
        UIDungeon.UpdateItemUI(true);
    }
}
