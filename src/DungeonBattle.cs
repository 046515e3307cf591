/*
 * Runs one dungeon battle as a frame-driven state machine. Player input, auto-play AI and phase
 * steps mostly do not act at once: they queue SimpleMsg entries into three queues (priority 0,
 * normal 1, reserved 2). UpdateState then runs at most one queued message or one phase step per
 * frame. WaitReady messages and Delay messages pause the draining until EnemyLayer and EffectLayer
 * report ready or the delay runs out, so animations finish before later steps. UpdatePhase walks
 * BattlePhase from the encounter intro through turn start, turn order and each unit's action to
 * the next turn or End. Init must run before Enter, because Enter and the UI helpers use the
 * objects Init creates, and Leave tears the battle down again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using DS_ServerClient;

using UnityEngine;

/// <summary>
/// Battle state used by the dungeon's state machine through iDungeonState; all per-battle data
/// lives in the instance fields declared at the end of the class.
/// </summary>
public class DungeonBattle : iDungeonState
{
    /// <summary>
    /// Backing field for the lazily created singleton; the same object serves every battle, which
    /// is why Enter and Init reset the leftover state explicitly.
    /// </summary>
    private static DungeonBattle m_Instance = null;
    public static DungeonBattle Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new DungeonBattle();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Finds the turn label and skill timer bar under the Dungeon object and instantiates the turn
    /// and skill-name prefabs under its "UI" child. Each lookup is guarded by a null check, so
    /// repeated calls reuse the existing objects. ShowSkillTimer, ShowSkillName and
    /// m_turnui.SetMode at the end dereference these objects, so this must run before any of them.
    /// </summary>
    public void Init()
    {
        if (m_turnlabel == null)
        {
            m_turnlabel = Dungeon.Instance.gameObject.FindChild<TurnLabel>("TurnLabel");
        }
        if (m_skilltimerbar == null)
        {
            m_skilltimerbar = Dungeon.Instance.gameObject.FindChild<UISlider>("SkillTimerBar");
        }

        if (m_turnui == null)
        {
            var parent = Dungeon.Instance.gameObject.FindChild("UI");
            var obj = Resources.Load("UI/Prefab/turn") as GameObject;
            obj = UnityEngine.Object.Instantiate(obj) as GameObject;
            m_turnui = obj.GetComponent<UITurn>();
            m_turnui.transform.parent = parent.transform;
            // Fixed offset of the turn widget inside the UI parent; the skill-name widget below
            // sits at the parent origin instead.
            m_turnui.transform.localPosition = new Vector3(-320, 198, 0);
            m_turnui.transform.localScale = Vector3.one;
        }
        if (m_skillname == null)
        {
            var parent = Dungeon.Instance.gameObject.FindChild("UI");
            var obj = Resources.Load("UI/Prefab/SkillName") as GameObject;
            obj = UnityEngine.Object.Instantiate(obj) as GameObject;
            m_skillname = obj.GetComponent<UISkillName>();
            m_skillname.transform.parent = parent.transform;
            m_skillname.transform.localPosition = Vector3.zero;
            m_skillname.transform.localScale = Vector3.one;
        }
        // Drops any messages left over from a previous battle so none of them replay.
        m_msgqueue.Clear();
        m_priorityqueue.Clear();
        m_reservedqueue.Clear();
        // Hides the bar and zeroes m_skilltimer, so no chain or counter window stays open.
        ShowSkillTimer(false);
        ShowSkillName(null);
        m_turnui.SetMode(UITurnMode.invisible);
    }

    /// <summary>
    /// Starts a battle: clears queues and selection flags, spawns enemies, sets turn 1 and the
    /// BattleStart phase, then assigns the player's weapons and rolls how many turns each weapon
    /// waits before its first strike.
    /// </summary>
    public void Enter()
    {
        // Re-arms the once-per-battle tutorial script that UpdatePhase may run when the player
        // dies.
        m_tutorialcheck = true;
        m_turnui.SetMode(UITurnMode.invisible);
        ShowSkillName(null);
        m_msgqueue.Clear();
        m_priorityqueue.Clear();
        m_reservedqueue.Clear();
        ShowSkillTimer(false);
        Dungeon.m_waitinginput = false;
        // With this set, UpdateState will not take the first phase step until IsReady is true, so
        // enemy creation effects can settle.
        m_waitingready = true;
        m_playerskillinfo = null;
        m_playerskillpet = null;
        m_selectingskilltarget = false;
        m_selectingcounterskill = false;
        m_dpreserved = false;
        InitInput();

        // Until CheckStartTurn sets this, NextTurn does not advance m_turn.
        m_startturn = false;

        //ステージに入る時にボス生成
        EnemyLayer.Instance.CreateEnemies();

        UIDungeon.ShowEnemyDPButton();

        //開始時にパラメータ再計算
        PlayerData.Instance.UpdateParameters();

        // m_turn is the battle-local turn counter shown by the turn label;
        // DungeonManager.m_totalturn is counted separately in TurnStart.
        m_turn = 1;
        UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_ENEMY_ENCOUNTER");
        SetPhase(BattlePhase.BattleStart);
        m_player = PlayerData.Instance;
        // Equipment slot 0 is taken as the main weapon and slot 1 as the sub weapon; a slot-1 item
        // that is not a weapon is cleared so dual-wield logic ignores it.
        m_player.m_mainweapon = m_player.EquipItem[0];
        m_player.m_subweapon = m_player.EquipItem[1];
        if (m_player.m_subweapon != null && !m_player.m_subweapon.IsWeapon)
        {
            m_player.m_subweapon = null;
        }
        // Defaults used when a weapon slot is empty: main waits 2, sub 0.
        m_player.m_mainremain = 2;
        m_player.m_subremain = 0;
        if (m_player.m_mainweapon != null)
        {
            // Before the PROLOGUE tutorial flag is set, the main weapon is fixed to act after 1
            // turn so the tutorial is deterministic.
            if (!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE))
            {
                m_player.m_mainremain = 1;
            }
            else
            {
                // Random.Range(int,int) excludes its upper bound, so this yields 1..m_ATKTurn; for
                // m_ATKTurn 3 the roll is 0, 1 or 2 and the result 1, 2 or 3.
                m_player.m_mainremain = UnityEngine.Random.Range(0, m_player.m_mainweapon.m_ATKTurn) + 1;
            }
        }
        if (m_player.m_subweapon != null)
        {
            m_player.m_subremain = UnityEngine.Random.Range(0, m_player.m_subweapon.m_ATKTurn) + 1;
        }
        // Each party member gets its own battle-start reset.
        foreach (var p in DungeonManager.Instance.m_partymember)
        {
            p.StartBattle();
        }

        // Draws the UI in the not-ready state first, then forces the initial player icon render.
        UpdateUI(false, false, false);
        SetPlayerIconFirstRender();
    }

    /// <summary>
    /// Per-frame driver. The checks run in this order: an open dialog or connecting screen, the
    /// game-end flag, enemy UI hiding during the intro, the tutorial gate, the raid-boss kill, then
    /// the delay, ready and phase timers, and finally one message or one phase step.
    /// </summary>
    public void UpdateState()
    {
        //ダイアログ表示中か
        if (GALRALIX.UI.IsShowDialog() || GALRALIX.UI.IsShowConnecting())
        {
            return;
        }

        //ゲーム終了フラグ
        if (DungeonManager.Instance.IsGameEnd)
        {
            return;
        }



        // During the intro phases the enemy UI is hidden every frame, even while the tutorial gate
        // below holds the battle.
        if (m_phase == BattlePhase.BattleStart || m_phase == BattlePhase.ShowString || m_phase == BattlePhase.ShowBalloon)
        {
            if (EnemyLayer.Instance != null)
            {
                EnemyLayer.Instance.ShowUI(false);
            }
        }

        // While the tutorial says dungeon processing is off, nothing below runs, so queues, timers
        // and phases all freeze.
        if (!UISystemPage.Instance.m_tutorial.DungeonProcess)
        {
            return;
        }

        // A raid boss with no HP ends the dungeon at once; there is no return, so the rest of this
        // frame still runs.
        if (DungeonManager.Instance.IsRaidBoss && DungeonManager.m_raidinfo.m_curbossdata.BossHp <= 0)
        {
            Dungeon.Instance.EndDungeon();
        }
        // m_delay is set by a Delay message; while it is positive the other timers and the queues
        // are frozen.
        if (m_delay > 0)
        {
            m_delay -= Time.deltaTime;
        }
        else if (!m_waitingready || IsReady)
        {
            // Reached when no WaitReady is pending or both layers report ready; clearing the flag
            // means the next WaitReady message must raise it again.
            m_waitingready = false;
            // m_phasetime is always set to 0 by the one-argument SetPhase, so this countdown only
            // matters for the timed overload.
            if (m_phasetime > 0.0f)
            {
                m_phasetime -= Time.deltaTime;
            }
            else
            {
                // Queued messages always win: the phase machine only steps on a frame where every
                // queue is empty or blocked, so all effects queued by a phase play out before the
                // next phase step.
                if (!UpdateMsg())
                {
                    UpdatePhase();
                }
            }
        }
    }

    /// <summary>
    /// Resets gesture tracking and closes input; callers that want input again set
    /// Dungeon.m_waitinginput to true right after calling this.
    /// </summary>
    private void InitInput()
    {
        m_inputstart = false;
        m_dragstart = false;
        m_inputtime = 0.0f;
        Dungeon.m_waitinginput = false;
    }

    /// <summary>
    /// Tears the battle down: effects, queues, skill timer, turn label, enemies, turn and
    /// skill-name widgets and the notice text. m_turnlabel is used without a null check, so Init
    /// must have run.
    /// </summary>
    public void Leave()
    {
        EffectLayer.Instance.Clear();
        UpdateUI(false, false, false);
        m_priorityqueue.Clear();
        m_msgqueue.Clear();
        m_reservedqueue.Clear();
        ShowSkillTimer(false);
        m_turnlabel.m_visible = false;
        // Enemies are destroyed here and recreated by Enter through CreateEnemies.
        EnemyLayer.Instance.DeleteEnemies();
        Dungeon.m_waitinginput = false;
        m_dpreserved = false;
        if (m_turnui != null)
        {
            m_turnui.SetMode(UITurnMode.invisible);
        }
        if (m_skillname != null)
        {
            m_skillname.gameObject.SetActive(false);
        }
        UIDungeon.UpdateNoticeText(string.Empty);
    }

    /// <summary>
    /// Takes one message and runs it, returning false only when nothing could be taken. The
    /// priority queue is always read first. The normal and reserved queues are held back while a
    /// counter window is open, so only priority-0 messages, such as the counter skill queued by
    /// PrepareToUseSkill, run during that window.
    /// </summary>
    private bool UpdateMsg()
    {
        SimpleMsg msg = null;

        // If several queues hold messages, all priority entries drain before any normal entry, and
        // all normal entries drain before any reserved entry.
        if (m_priorityqueue.IsExist)
        {
            msg = m_priorityqueue.Get();
        }
        else if (m_msgqueue.IsExist && !m_selectingcounterskill)
        {
            msg = m_msgqueue.Get();
        }
        else if (m_reservedqueue.IsExist && !m_selectingcounterskill)
        {
            msg = m_reservedqueue.Get();
        }
        else {
            // Returning false lets UpdateState step the phase machine this frame.
            return false;
        }
        
        Enemy enemy = null;
        // A non-negative param1 is looked up as an enemy index; negative values (-1 for the
        // player, -2 - index for party members) leave enemy null.
        if (msg.param1 >= 0)
        {
            enemy = EnemyLayer.Instance.GetEnemy(msg.param1);
        }
        switch ((BattleMsg)msg.msg)
        {
            // Cut-in for a pet skill whose FIRE_FX ends in "_C" (see ShowCutIn); it uses the skill
            // pet's texture.
            case BattleMsg.PlayerCutIn:
                {
                    // Player-side messages are skipped when the main player is dead or the acting
                    // unit is stunned or asleep; the message is still consumed.
                    if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
                    {
                        break;
                    }
    
                    // A dedicated "<texture>_CUT" image is preferred and shown with 1.0f; without
                    // it the plain pet texture is shown with 2.0f.
                    Texture img = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, m_playerskillpet.Texture + "_CUT") as Texture;
                    if (img == null)
                    {
                        EffectLayer.Instance.AddPlayerCutIn(ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, m_playerskillpet.Texture) as Texture, 2.0f);
                    }
                    else
                    {
                        EffectLayer.Instance.AddPlayerCutIn(img, 1.0f);
                    }
                }
                break;

            // Plays an attack or skill effect; param1, param2 and f1 to f4 carry the values packed
            // by the string overload of AddBattleMsg.
            case BattleMsg.PlayerFire:
                {
                    if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
                    {
                        break;
                    }
    
                    // A null skill info means a plain weapon swing, so no skill name is shown.
                    if (m_playerskillinfo != null)
                    {
                        ShowSkillName(m_playerskillinfo);
                    }
                    EffectLayer.Instance.AddEffect(msg.str, msg.param1, msg.param2, msg.f1, new Vector3(msg.f2, msg.f3, msg.f4));
                }
                break;

            // param1 is the struck enemy's index; param2 1 marks the bonus double-attack hit
            // queued by CheckAttack.
            case BattleMsg.PlayerMelee:
                {
                    if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
                    {
                        break;
                    }
    
                    if (msg.param2 == 1)
                    {
                        enemy.AddBattleText(BattleEvent.DoubleAttack);
                    }
                    // The weapon is picked from the acting unit's current PlayerPhase, and
                    // m_damagemultiplier carries the area-split factor set by CheckAttack.
                    if (m_player.m_phase == PlayerPhase.SubWeapon && m_player.m_subweapon != null)
                    {
                        m_player.MeleeAttack(enemy, m_player.m_equipstat, m_player.m_subweapon, m_damagemultiplier);

                    }
                    else if (m_player.m_phase == PlayerPhase.MainWeapon)
                    {
                        m_player.MeleeAttack(enemy, m_player.m_equipstat, m_player.m_mainweapon, m_damagemultiplier);
                    }
                }
                break;

            // The main player gains class-based DP for using any skill, read from the SKILL column
            // of the DP_Gain table row keyed by class name.
            case BattleMsg.PlayerConsumeDP:
                {
                    if (m_player == PlayerData.Instance)
                    {
                        PlayerData.Instance.AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[PlayerData.Instance.m_class.ToString()].SKILL);
                    }

                    // Skill list slot 3 is the skill StartDPSelect installs as the DP skill; only
                    // using that skill spends DP, so the gain above and this spend apply to the
                    // same use.
                    if (m_playerskillpet.m_skilllist[3] == this.m_playerskillinfo)
                    {
                        m_player.ConsumeDp();
                    }
                }
                break;

            // Resolves a pet skill. It builds an attack stat from the weapons, applies buffs, then
            // hits the enemy, or with no enemy applies a self or party effect. Afterwards it uses
            // the skill and may roll a chain skill that reopens input.
            case BattleMsg.PlayerSkill:
                {
                    if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
                    {
                        break;
                    }

                    UnitBase atk = new UnitBase();
                    UnitBase p_atk = m_player.m_equipstat;
                    UnitBase s_atk = new UnitBase();
                    bool useatk = true;
                    bool dualwield = false;
                    if (m_player.m_subweapon != null && m_player.m_subweapon.IsWeapon) dualwield = true;

                    if (m_player.m_mainweapon != null)
                    {
                        if (useatk)
                        {
                            // Main weapon attack per strike: equip attack plus weapon ATK plus the
                            // floored mean of Min and Max ATK, divided by m_ATKTurn and floored.
                            // Example: equip 50, ATK 10, Min 20, Max 31 gives 50+10+25 = 85; with
                            // m_ATKTurn 2 that is 42.
                            p_atk.m_atk += m_player.m_mainweapon.m_ATK + Mathf.FloorToInt((m_player.m_mainweapon.m_MinATK + m_player.m_mainweapon.m_MaxATK) / 2.0f);
                            p_atk.m_atk = Mathf.FloorToInt(p_atk.m_atk / (float)m_player.m_mainweapon.m_ATKTurn);
                        }
                        // With a second weapon equipped, each weapon adds half its accuracy
                        // instead of the full value.
                        p_atk.m_accuracy += m_player.m_mainweapon.m_ACC / (dualwield ? 2 : 1);
                    }
                    else
                    {
                        if (useatk)
                        {
                            // Without a main weapon the base attack is halved and floored, e.g. 51
                            // becomes 25.
                            p_atk.m_atk = Mathf.FloorToInt(p_atk.m_atk / 2.0f);
                        }
                    }
                    if (dualwield)
                    {
                        if (useatk)
                        {
                            // The sub weapon adds ATK plus the floored Min/Max mean, divided by
                            // m_ATKTurn and scaled by DualWieldRate percent. Example: ATK 5, Min
                            // 10, Max 20 gives 20; with m_ATKTurn 2 and rate 50 that is 20 / 2 *
                            // 50 / 100 = 5.
                            s_atk.m_atk = m_player.m_subweapon.m_ATK + Mathf.FloorToInt((m_player.m_subweapon.m_MinATK + m_player.m_subweapon.m_MaxATK) / 2.0f);
                            s_atk.m_atk = Mathf.FloorToInt(s_atk.m_atk / (float)m_player.m_subweapon.m_ATKTurn * m_player.m_subweapon.DualWieldRate / 100.0f);
                        }
                        s_atk.m_accuracy += m_player.m_subweapon.m_ACC / 2;
                    }

                    if (useatk)
                    {
                        atk.m_atk = p_atk.m_atk + s_atk.m_atk;
                    }
                    atk.m_accuracy = p_atk.m_accuracy + s_atk.m_accuracy;
                    // Active buffs are applied to the summed stat before it reaches SkillAttack or
                    // the counter branch.
                    m_player.ApplyBuff(ref atk);
                    var result = true;

                    // result stays true for self skills, so a chain can still follow them; for
                    // enemy targets SkillAttack's return decides.
                    if (enemy != null)
                    {
                        result = m_player.SkillAttack(enemy, atk, m_playerskillinfo, m_damagemultiplier);
                    }
                    else
                    {
                        // A counter skill with no enemy target turns into a defensive stance.
                        // Buffs, and then the skill's own buff twice (the second pass with the
                        // true flag), are applied to atk, and the resulting defence fields are
                        // added into the player's defence stat.
                        if (m_playerskillinfo.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
                        {
                            m_player.ApplyBuff(ref atk, true);
                            var cbuff = new BuffInfo(m_playerskillinfo, atk, atk, PlayerData.Instance);
                            cbuff.ApplyBuff(ref atk);
                            cbuff.ApplyBuff(ref atk, true);

                            m_player.m_defencestat.m_def += atk.m_def;
                            // Evasion keeps the larger value rather than being summed, unlike def,
                            // block, dr and cdef.
                            m_player.m_defencestat.m_evade = Mathf.Max(m_player.m_defencestat.m_evade, atk.m_evade);
                            m_player.m_defencestat.m_block += atk.m_block;
                            m_player.m_defencestat.m_dr += atk.m_dr;
                            m_player.m_defencestat.m_cdef += atk.m_cdef;
                            m_player.m_defencestat.m_defrate = 100; // 第二ガードが残留するので。

                            // Copies the updated defence stat back onto the main player.
                            PlayerData.Instance.m_defencestat = m_player.m_defencestat;
                        }
                        if (m_playerskillinfo.m_skilldata.TARGET == SkillTaget.SELF_SINGLE)
                        {
                            // 自分にダメージを与えないバフで自分がバフか分身生成かを持っている時は自分でスキルを発生させる。足し算の計算式なので。
                            if (m_playerskillinfo.IsContain(SkillEffectName.ATKBUFF) && PlayerData.Instance.IsContain(SkillEffectName.ATKBUFF))
                            {
                                // When both the skill and the player already carry ATKBUFF, the
                                // acting unit is targeted; otherwise the main player is.
                                m_player.SkillAttack(m_player, atk, m_playerskillinfo, m_damagemultiplier);
                            }
                            else
                            {
                                m_player.SkillAttack(PlayerData.Instance, atk, m_playerskillinfo, m_damagemultiplier);
                            }
                        }
                        else if (m_playerskillinfo.m_skilldata.TARGET == SkillTaget.SELF_AREA)
                        {
                            // Area self skills hit the main player and then every party member.
                            m_player.SkillAttack(PlayerData.Instance, atk, m_playerskillinfo, m_damagemultiplier);
                            foreach (var member in DungeonManager.Instance.m_partymember)
                            {
                                m_player.SkillAttack(member, atk, m_playerskillinfo, m_damagemultiplier);
                            }
                        }
                    }
                    // Use is called after all targets are processed, on every path through this
                    // case that gets this far.
                    m_playerskillinfo.Use();
                    // Using a chain or counter skill that came from the pet's active slot reports
                    // a timed-skill use to the tutorial.
                    if (m_playerskillpet.m_currentactiveskill != null)
                    {
                        if (m_playerskillinfo.m_skilldata.SKILL_TYPE == SkillType.CHAIN || m_playerskillinfo.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
                        {
                            UISystemPage.Instance.m_tutorial.UseTimedSkill();
                        }
                    }

                    // A chain is only offered when the skill succeeded and has a chain skill.
                    if (result && m_playerskillinfo.m_chainskillinfo != null)
                    {
                        // In the always-chain tutorial mode the chain's cooldown is reduced first,
                        // so it can be ready right away.
                        if (UISystemPage.Instance.m_tutorial.GetChain100())
                        {
                            m_playerskillinfo.m_chainskillinfo.ReduceCool();
                        }
                        // A chain skill that is not ready ends the case here, skipping the
                        // WaitSkillUse check below.
                        if (!m_playerskillinfo.m_chainskillinfo.IsReady)
                        {
                            break;
                        }
                        // Chain chance is per mille: r is 0..999, so m_chainrate 250 triggers for
                        // r 0..249, a 25% chance.
                        int r = UnityEngine.Random.Range(0, 1000);
                        if (UISystemPage.Instance.m_tutorial.GetChain100()) {
                            r = 0;
                        }
                        // In a tutorial without the always-chain mode r becomes 1000, which passes
                        // only if m_chainrate is above 1000; a forced chain still bypasses the
                        // roll.
                        if (DungeonManager.Instance.IsTutorial)
                        {
                            if (!UISystemPage.Instance.m_tutorial.GetChain100())
                            {
                                r = 1000;
                            }
                        }
                        if (UISystemPage.Instance.m_tutorial.GetForceChain() || r < m_playerskillinfo.m_chainskillinfo.m_chainrate)
                        {
                            // On a chain, the skill name is hidden, the turn widget shows the
                            // chain state, any DP selection is cancelled, and the pet's active
                            // skill becomes the chain skill.
                            ShowSkillName(null);
                            m_turnui.SetMode(UITurnMode.playerchain);
                            UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitChainSkillReady);
                            OnCancelDpSkill();
                            m_playerskillpet.m_currentactiveskill = m_playerskillinfo.m_chainskillinfo;
                            // Only the main player gets the chain input window and timer; for
                            // other units the chain skill is installed without reopening input.
                            if (m_player == PlayerData.Instance)
                            {
                                UIDungeon.UpdatePetUI(true, false, true);
                                InitInput();
                                Dungeon.m_waitinginput = true;
                                ShowSkillTimer(true);
                            }
                        }
                    }
                    else
                    {
                        // Without a chain, a finished DP skill closes DP selection and restores
                        // the free-auto setting saved by OnDpAction.
                        if (DungeonManager.Instance.m_selectingdpskill)
                        {
                            OnCancelDpSkill();
                            UIDungeon.UpdatePetUI(true, false, false);
                            // m_autoreserved holds whether free-auto was on before the DP
                            // reservation turned it off.
                            DungeonManager.Instance.SetFreeAuto(m_autoreserved);
                            m_autoreserved = false;
                        }
                    }
                    UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSkillUse);
                }
                break;

            // Post-attack bookkeeping runs only for the main player, not for party members.
            case BattleMsg.PlayerAfterAttack:
                if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
                {
                    break;
                }
                if (m_player == PlayerData.Instance) {
                    m_player.OnAttack();
                }
                break;

            // param2 is passed as the first DamageInfo value, tagged with PetClass.WAR.
            case BattleMsg.PlayerDamage:
                if (PlayerData.Instance.IsDead)
                {
                    break;
                }
                if (m_player == PlayerData.Instance) {
                    m_player.AttackedByMelee(new DamageInfo(msg.param2, 0, PetClass.WAR));
                }
                break;

            // Queued against an enemy in param1; if the player's counter check passes, a counter
            // window opens.
            case BattleMsg.CheckPlayerCounter:
                if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
                {
                    break;
                }
                // The window stores the enemy, shows its counter icon, opens input and starts the
                // skill timer. m_selectingcounterskill then blocks the normal and reserved queues
                // and the NextUnit and NPC phases until the window closes.
                if (PlayerData.Instance.CheckCounter())
                {
                    m_turnui.SetMode(UITurnMode.playercounter);
                    // PrepareToUseSkill and ShowCutIn later target this enemy.
                    m_counterenemyindex = msg.param1;
                    enemy.SetCounterIcon(true);
                    InitInput();
                    Dungeon.m_waitinginput = true;
                    m_selectingcounterskill = true;
                    UpdateUI(true, true, false);
                    ShowSkillTimer(true);
                }
                break;

            // Closes the counter window: hides the timer, ends pending chain or counter states and
            // returns the UI to whether the player still has an active turn.
            case BattleMsg.EndPlayerCounterSkill:
                {
                    ShowSkillTimer(false);
                    m_selectingcounterskill = false;
                    ChainCounterSkillEnd();
                    m_turnui.EndCounter();
                    UpdateUI(PlayerData.Instance.IsActiveTurn, false, false);
                }
                break;

            // Enemy messages require a valid enemy in param1; a dead enemy's message is consumed
            // and ignored.
            case BattleMsg.EnemyAction:
                if (enemy.IsDead)
                {
                    break;
                }
                enemy.ProcessAI();
                break;

            // Starts the enemy's melee animation with 0.3f and removes its counter icon because
            // the counter chance has passed.
            case BattleMsg.EnemyJump:
                if (enemy.IsDead)
                {
                    break;
                }
                // The value 0.3f is passed straight to SetAction; Delay messages are what pause
                // the queue.
                enemy.SetAction(Enemy.Action.MeleeAttack, 0.3f);
                enemy.SetCounterIcon(false);
                break;

            case BattleMsg.EnemyCounter:
                if (enemy.IsDead)
                {
                    break;
                }
                m_turnui.SetMode(UITurnMode.enemycounter);
                break;

            case BattleMsg.EnemyCounterEnd:
                m_turnui.EndCounter();
                break;

            case BattleMsg.EnemyAtkFX:
                if (enemy != null)
                {
                    EffectLayer.Instance.AddAtkFx(enemy.transform.localPosition);
                }
                break;

            case BattleMsg.EnemyMelee:
                if (enemy.IsDead)
                {
                    break;
                }
                if (msg.param2 == 1)
                {
                    PlayerData.Instance.AddBattleText(BattleEvent.DoubleAttack);
                }
                enemy.MeleeAttack();
                break;

            case BattleMsg.EnemySkillFire:
                if (enemy.IsDead)
                {
                    break;
                }
                enemy.ShowSkillFX();
                enemy.SetAction(Enemy.Action.SkillStart);
                enemy.SetCounterIcon(false);
                break;

            case BattleMsg.EnemySkillAttack:
                if (enemy.IsDead)
                {
                    break;
                }
                enemy.SetAction(Enemy.Action.SkillAttack);
                break;

            case BattleMsg.EnemyAfterAttack:
                if (enemy.IsDead)
                {
                    break;
                }
                enemy.OnAttack();
                break;

            case BattleMsg.EnemyDamage:
                if (enemy.IsDead)
                {
                    break;
                }
                enemy.AttackedByMelee(new DamageInfo(msg.param2, 0, PetClass.WAR), BattleEvent.NormalAttack);
                break;

            case BattleMsg.EnlargeEnemyTurnUI:
                enemy.UpdateTurnUI(true);
                enemy.EnlargeTurnUI();
                break;

            // Delay payloads are milliseconds: DelayMsg(1, 0.25f) stores 250, which becomes 0.25
            // seconds here.
            case BattleMsg.Delay:
                m_delay = msg.param1 / 1000.0f;
                break;

            // Makes UpdateState wait for IsReady before processing anything further.
            case BattleMsg.WaitReady:
                m_waitingready = true;
                break;

            case BattleMsg.AddEffect:
                EffectLayer.Instance.AddEffect(msg.str, msg.param1, msg.param2, msg.f1, new Vector3(msg.f2, msg.f3, msg.f4));
                break;

            // Class cut-in: an enemy cut-in when param1 resolves to an enemy, otherwise a cut-in
            // for the player or a party member.
            case BattleMsg.AddClassCutIn:
                if (enemy != null)
                {
                    EffectLayer.Instance.AddClassCutIn(false, enemy.m_name, enemy.m_class);
                }
                else
                {
                    Unit pet = PlayerData.Instance;
                    // Party members are encoded as -2 - index, so -2 is member 0 and -3 is member
                    // 1; -1 means the main player.
                    if (msg.param1 < -1)
                    {
                        int index = -2 - msg.param1;
                        pet = DungeonManager.Instance.m_partymember[index];
                        UIDungeon.SetPartyUI(index, false, true, null, null);
                    }
                    else
                    {
                        UIDungeon.SetPlayerUI(false, true, null, null);
                    }
                    EffectLayer.Instance.AddClassCutIn(true, pet.m_name, pet.m_class);
                }
                break;

            // Opens the timed skill window with the UI in the ready state.
            case BattleMsg.ShowSkillTimer:
                UpdateUI(true, false, false);
                ShowSkillTimer(true);
                break;


        }
        // A message that was skipped still counts, so the phase machine waits until the next
        // frame.
        return true;
    }

    /// <summary>
    /// Advances the battle by one step for the current m_phase, then checks for enemy defeat and
    /// player death and ticks the chain/counter skill timer. Most cases change phase through
    /// SetPhase, which queues a WaitReady so the next step waits for animations.
    /// </summary>
    private void UpdatePhase()
    {
        switch (m_phase)
        {
            // Encounter intro: sets the notice, moves on to ShowString and clears any DP or auto
            // reservation from the previous battle.
            case BattlePhase.BattleStart:
                UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_ENEMY_ENCOUNTER");
                SetPhase(BattlePhase.ShowString);
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitEncounter);
                UpdateUI(false, false, false);
                m_dpreserved = false;
                // A pending DP reservation would otherwise trigger in the first PlayerInput of
                // this battle.
                m_autoreserved = false;

                break;

            // Waits, by staying in this phase, while the tutorial or stage chat is in Full or Chat
            // mode; it re-checks on every step.
            case BattlePhase.ShowString:
                if (
                    UISystemPage.Instance.m_tutorial.m_curmode != UITutorial.Mode.Full
                    && UISystemPage.Instance.m_tutorial.m_curmode != UITutorial.Mode.Chat
                    && UISystemPage.Instance.m_stagechat.m_curmode != UITutorial.Mode.Full
                    && UISystemPage.Instance.m_stagechat.m_curmode != UITutorial.Mode.Chat
                    )
                {
                    // Enemy text is shown only when the dungeon provides a non-empty string; the
                    // spawned MonsterString object is parented to the effect layer.
                    if (string.Empty != DungeonManager.Instance.m_enemystring)
                    {
                        var obj = Resources.Load("Monster/MonsterString") as GameObject;
                        obj = UnityEngine.Object.Instantiate(obj) as GameObject;
                        obj.transform.parent = EffectLayer.Instance.transform;
                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                        obj.GetComponent<MonsterString>().SetText(DungeonManager.Instance.m_enemystring);
                    }
                    SetPhase(BattlePhase.ShowBalloon);
                    // Duel, user-battle and arena fights also play a sound at this point.
                    if (DungeonManager.Instance.IsDuel || DungeonManager.Instance.IsUserBattle || DungeonManager.Instance.IsArena)
                    {
                        SoundMgr.Instance.PlaySound("Sound/UIEffect/B12-SE_UI_GachaResult_Normal");
                    }
                }
                break;

            // Every enemy, including any already marked dead, is asked to show its encounter
            // balloon.
            case BattlePhase.ShowBalloon:
                for (int i = 0; i < EnemyLayer.Instance.EnemyCount; i++)
                {
                    Enemy enemy = EnemyLayer.Instance.GetEnemy(i);
                    enemy.ShowBalloon(DialogType.Encounter);
                }
                SetPhase(BattlePhase.TurnStart);
                break;

            // Start of a round: counts the turn, updates the turn label and resets turn state for
            // the player, the party and the enemies.
            case BattlePhase.TurnStart:

                DungeonManager.Instance.m_totalturn++;
                Dungeon.m_waitinginput = false;
                m_turnlabel.SetTurnNumber(m_turn, 1.0f, 0.1f);
                PlayerData.Instance.StartTurn();
                {
                    int i = 0;
                    foreach (var p in DungeonManager.Instance.m_partymember)
                    {
                        // i advances for every member, so GetPartyEnable is always asked about the
                        // member's list position, and disabled members skip StartTurn.
                        if (UISystemPage.Instance.m_tutorial.GetPartyEnable(i++))
                        {
                            p.StartTurn();
                        }
                    }
                }
                EnemyLayer.Instance.StartTurn();
                EnemyLayer.Instance.SetTurnUI(true);

                UpdateUI(false, false, false);
                SetPhase(BattlePhase.UpdateInterval);

                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitTurnStart);

                break;

            // Lets the player and the enemies advance their action intervals. While either reports
            // progress, a WaitReady is queued and CheckBuffDelete runs before the check repeats.
            // When neither reports progress, turn order is decided.
            case BattlePhase.UpdateInterval:
                {
                    bool checkagain = false;

                    if (PlayerData.Instance.UpdateNextInterval())
                    {
                        checkagain = true;
                    }

                    if (EnemyLayer.Instance.UpdateNextInterval())
                    {
                        checkagain = true;
                    }

                    // CheckStartTurn marks the turn as really started as soon as any interval
                    // progressed.
                    if (checkagain)
                    {
                        WaitReady(1);
                        SetPhase(BattlePhase.CheckBuffDelete);
                        CheckStartTurn();
                    }
                    else
                    {
                        SetPhase(BattlePhase.DecideOrder);
                    }
                }
                break;

            // Buff expiry check between interval passes; it always returns to UpdateInterval.
            case BattlePhase.CheckBuffDelete:
                //バフを消すかどうかチェック
                PlayerData.Instance.CheckDeleteBuff();
                EnemyLayer.Instance.CheckDeleteBuff();
                SetPhase(BattlePhase.UpdateInterval);
                break;

            // Builds m_unitorder for this round. Codes are an enemy index for enemies, -1 for the
            // main player and -2 - m_index for party members. Active enemies normally act first,
            // but each one may be pushed behind the player side by an evasion roll.
            case BattlePhase.DecideOrder:
                {
                    m_unitorder.Clear();
                    var uostr = "unit order :";

                    // When any player-side unit has an active turn, enemies that act before them
                    // are highlighted with SetLight.
                    var isplayerturn = false;
                    if (PlayerData.Instance.IsActiveTurn)
                    {
                        isplayerturn = true;
                    }
                    if (!isplayerturn)
                    {
                        foreach (var p in DungeonManager.Instance.m_partymember)
                        {
                            if (p.IsActiveTurn)
                            {
                                isplayerturn = true;
                            }
                        }
                    }

                    var morequeue = new Queue<int>();

                    for (int i = 0; i < EnemyLayer.Instance.EnemyCount; i++)
                    {
                        Enemy enemy = EnemyLayer.Instance.GetEnemy(i);
                        // Dead enemies and enemies without an active turn get no slot this round.
                        if (enemy.IsDead || !enemy.IsActiveTurn)
                        {
                            continue;
                        }
                        CheckStartTurn();
                        // The player's evasion weight is 0 until the PROLOGUE tutorial flag is
                        // set, so early tutorial enemies never get deferred.
                        int pr = (int)PlayerData.Instance.m_adjustedstat.m_evade;
                        if (!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE))
                        {
                            pr = 0;
                        }
                        // Only enemy evasion above 300 counts, floored and never below 0.
                        int er = Mathf.Max(0, Mathf.FloorToInt(enemy.m_adjustedstat.m_evade - 300));

                        // Example: player weight 100 and enemy weight 50 give r in 0..149, and r <
                        // 100 defers the enemy, a 2 in 3 chance. With both weights 0, Range
                        // returns 0 and the enemy acts first.
                        var r = UnityEngine.Random.Range(0, pr + er);

                        if (r < pr)
                        {
                            morequeue.Enqueue(i);
                        }
                        else
                        {
                            m_unitorder.Enqueue(i);
                            if (isplayerturn)
                            {
                                enemy.SetLight(true);
                            }
                            uostr += " monster" + i;
                        }
                    }

                    // The main player always follows the non-deferred enemies, then the active
                    // party members in list order.
                    if (PlayerData.Instance.IsActiveTurn)
                    {
                        m_unitorder.Enqueue(-1);
                        uostr += " player";
                    }
                    foreach (var p in DungeonManager.Instance.m_partymember)
                    {
                        if (p.IsActiveTurn)
                        {
                            m_unitorder.Enqueue(-2 - p.m_index);
                        }
                    }

                    // Deferred enemies go last, in the order they were rolled.
                    while (morequeue.Count > 0)
                    {
                        var idx = morequeue.Dequeue();
                        m_unitorder.Enqueue(idx);
                        uostr += " monster" + idx;
                    }

                    SetPhase(BattlePhase.NextUnit);
                }
                break;

            // Dispatches the next unit in m_unitorder, or ends the round when the order is empty.
            // Nothing happens while a counter window is open, so a counter interrupts the order.
            case BattlePhase.NextUnit:
                if (!m_selectingcounterskill)
                {
                    m_turnui.SetMode(UITurnMode.disappear);

                    //まだ順番が残っている場合
                    if (m_unitorder.Count > 0)
                    {
                        // Any chain or counter state left from the previous unit is closed before
                        // the next unit acts.
                        ChainCounterSkillEnd();
                        //次のユニットインデックスを取り出す
                        m_nextunitindex = m_unitorder.Dequeue();
                        UpdateUI(false, false, false);

                        //プレイヤーか？
                        if (m_nextunitindex == -1)
                        {
                            m_player = PlayerData.Instance;
                            SetPhase(BattlePhase.Player);

                        }
                        else if (m_nextunitindex > -1)
                        {
                            //エネミーである。
                            ShowSkillName(null);
                            UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_NPC_ATTACK");

                            Enemy enemy = EnemyLayer.Instance.GetEnemy(m_nextunitindex);
                            // An enemy whose main countdown is 0 triggers the tutorial's enemy
                            // wait.
                            if (enemy.m_mainremain == 0)
                            {
                                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitEnemy);
                            }
                            SetPhase(BattlePhase.NPC);
                        }
                        else if (m_nextunitindex < -1)
                        {
                            //パーティメンバーである。
                            ShowSkillName(null);
                            // Decodes a party entry: -2 becomes member 0; that member becomes
                            // m_player for the weapon and skill code.
                            int no = -2 - m_nextunitindex;
                            m_player = DungeonManager.Instance.m_partymember[no];
                            if (m_player.m_mainremain == 0)
                            {
                                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitParty);
                            }
                            SetPhase(BattlePhase.NPC);
                        }
                    }
                    else
                    {
                        SetPhase(BattlePhase.NextTurn);
                    }
                }
                break;

            // NPC turn for an enemy or a party member. Attack is called on every step while it
            // returns true, and the unit's turn ends when it returns false.
            case BattlePhase.NPC:
                //npcのフェイズである。

                if (!m_selectingcounterskill)
                {
                    // A party member that the tutorial disables, or whose Attack returns false,
                    // ends its turn and hands over to the next unit.
                    if (m_nextunitindex < -1)
                    {
                        var no = -2 - m_nextunitindex;
                        var member = DungeonManager.Instance.m_partymember[no];
                        if (!UISystemPage.Instance.m_tutorial.GetPartyEnable(no) || !member.Attack())
                        {
                            SetPhase(BattlePhase.NextUnit);
                            member.EndTurn();
                            UpdateUI(false, false, false);
                        }
                        else
                        {
                            // A member that acted marks the turn as started, and the phase stays
                            // NPC so Attack runs again on the next step.
                            CheckStartTurn();
                        }
                    }
                    else if (m_nextunitindex > -1)
                    {
                        var enemy = EnemyLayer.Instance.GetEnemy(m_nextunitindex);
                        // An enemy whose Attack returns false is done; otherwise the phase stays
                        // NPC.
                        if (!enemy.Attack())
                        {
                            SetPhase(BattlePhase.NextUnit);
                        }
                        else
                        {
                            CheckStartTurn();
                            break;
                        }
                    }
                }
                else
                {
                    // During a counter window in auto mode, the AI tries a skill; AutoActiveSkill
                    // skips counter skills.
                    if (DungeonManager.Instance.IsAuto)
                    {
                        AutoSkillAttack();
                    }
                }
                break;

            // Entry to the main player's turn: players without an active turn go straight to
            // PlayerEnd; otherwise the turn starts with the main weapon.
            case BattlePhase.Player:
                {
                    if (!PlayerData.Instance.IsActiveTurn)
                    {
                        SetPhase(BattlePhase.PlayerEnd);
                    }
                    else
                    {
                        m_player.m_phase = PlayerPhase.MainWeapon;
                        // Allows AutoPotion to fire once during this player turn.
                        m_autopotion = true;
                        UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_PC_ATTACK_GUIDE");
                        SetPhase(BattlePhase.CheckPlayerPhase);
                        break;
                    }
                }
                break;

            // Picks which weapon phase the player acts in. The main phase waits for input when the
            // main weapon or a pet is active; otherwise it falls through to the sub phase within
            // the same step.
            case BattlePhase.CheckPlayerPhase:
                Dungeon.m_waitinginput = false;
                if (m_player.m_phase == PlayerPhase.MainWeapon)
                {
                    if (PlayerData.Instance.IsMainActive || PlayerData.Instance.IsPetActive)
                    {
                        CheckStartTurn();
                        SetPhase(BattlePhase.PlayerInput);
                        m_turnui.SetMode(UITurnMode.playerturn);
                    }
                    else
                    {
                        // No main or pet action available, so the sub-weapon check below runs
                        // immediately.
                        m_player.m_phase = PlayerPhase.SubWeapon;
                    }
                }
                if (m_player.m_phase == PlayerPhase.SubWeapon)
                {
                    if (PlayerData.Instance.IsSubActive)
                    {
                        // The sub weapon acts only on a DualWieldRate percent roll: rate 40 passes
                        // for 0..39 of 0..99, a 40% chance; a failed roll ends the turn.
                        if (UnityEngine.Random.Range(0, 100) < m_player.m_subweapon.DualWieldRate)
                        {
                            UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_PC_SUB_ATTACK");
                            CheckStartTurn();
                            SetPhase(BattlePhase.PlayerInput);
                            m_turnui.SetMode(UITurnMode.playerturn);
                        }
                        else
                        {
                            SetPhase(BattlePhase.PlayerEnd);
                        }
                    }
                    else
                    {
                        SetPhase(BattlePhase.PlayerEnd);
                    }
                }
                break;

            // Runs every step while the player may act. It opens input, handles a DP reservation,
            // lets the AI play in auto modes, or turns raw pointer state into a tap or a drag that
            // ends in EndInput.
            case BattlePhase.PlayerInput:
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitPlayer);
                // Outside target selection and with no skill timer running, the turn widget
                // replaces the skill name.
                if (!m_selectingskilltarget && m_skilltimer <= 0)
                {
                    ShowSkillName(null);
                    m_turnui.SetMode(UITurnMode.playerturn);
                }
                // On the first step input is closed, so the else branch opens it; the next steps
                // process it.
                if (Dungeon.m_waitinginput)
                {
                    // When neither the current weapon phase nor any pet can act, the player's turn
                    // ends.
                    if ((PlayerData.Instance.m_phase == PlayerPhase.MainWeapon && PlayerData.Instance.IsMainActive)
                     || (PlayerData.Instance.m_phase == PlayerPhase.SubWeapon && PlayerData.Instance.IsSubActive)
                     || PlayerData.Instance.IsPetActive)
                    {
                        //DPスキル予約が有効かどうか
                        if (m_dpreserved && m_skilltimer <= 0)
                        {
                            // A DP reservation from OnDpAction becomes DP skill selection only
                            // when no chain or counter timer is running.
                            StartDPSelect();
                            m_dpreserved = false;
                            InitInput();
                            Dungeon.m_waitinginput = true;
                        }

                        // The auto modes hand control to the AI unless DP skill selection is open.
                        // A true result means the weapon action is done, while false means a skill
                        // was started and the phase stays.
                        if ((DungeonManager.Instance.IsAuto || DungeonManager.Instance.IsFreeAuto) && !DungeonManager.Instance.m_selectingdpskill)
                        {
                            if (ProcessPlayerAI())
                            {
                                SetPhase(BattlePhase.CheckPlayerWeapon);
                            }
                            break;
                        }

                        if (!m_inputstart)
                        {
                            // A new press records one position as both start and end, so the drag
                            // vector starts at zero.
                            if (Dungeon.m_curclick)
                            {
                                m_inputstart = true;
                                Vector2 pos = Dungeon.m_curpos;
                                Dungeon.m_endpos = pos;
                                Dungeon.m_startpos = pos;

                            }
                        }
                        else
                        {
                            // Hold time is only counted once the pointer has moved far enough to
                            // count as a drag.
                            if (m_dragstart)
                            {
                                m_inputtime += Time.deltaTime;
                            }
                            else
                            {
                                Vector2 v = Dungeon.m_endpos - Dungeon.m_startpos;
                                // A squared length above 100 means the pointer moved more than 10
                                // units from the start.
                                if (v.sqrMagnitude > 100.0f)
                                {
                                    m_dragstart = true;
                                }
                            }
                            // Input ends on release or after a drag held for more than 0.3
                            // seconds; a tap without movement ends only on release.
                            if (m_inputtime > 0.3f || Dungeon.m_released)
                            {
                                EndInput();
                            }
                        }
                    }
                    else
                    {
                        SetPhase(BattlePhase.PlayerEnd);
                    }

                }
                else
                {
                    // Opens input and shows the pet and player UI as ready.
                    InitInput();
                    Dungeon.m_waitinginput = true;
                    UpdateUI(true, false, false);
                }
                break;

            // After the main-weapon action, the sub weapon gets its chance through
            // CheckPlayerPhase; after the sub weapon, the turn ends.
            case BattlePhase.CheckPlayerWeapon:
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitAttack);
                if (m_player.m_phase == PlayerPhase.MainWeapon)
                {
                    m_player.m_phase = PlayerPhase.SubWeapon;
                    SetPhase(BattlePhase.CheckPlayerPhase);
                }
                else
                {
                    SetPhase(BattlePhase.PlayerEnd);
                }
                break;

            // Closes the player's turn and returns to the turn order.
            case BattlePhase.PlayerEnd:
                PlayerData.Instance.EndTurn();
                m_turnui.SetMode(UITurnMode.disappear);
                UpdateUI(false, false, false);
                SetPhase(BattlePhase.NextUnit);
                break;

            // Round end: user battles stop at turn 100; otherwise a new round starts.
            case BattlePhase.NextTurn:
                ShowSkillName(null);

                if (DungeonManager.Instance.IsUserBattle && m_turn >= 100)
                {
                    //PVPでは100ターンを超えたら終わり。
                    SetPhase(BattlePhase.End);
                }
                else
                {
                    // m_startturn is only cleared in Enter, so after the first started turn every
                    // later round increments m_turn.
                    if (m_startturn) m_turn++;

                    SetPhase(BattlePhase.TurnStart);
                    m_turnui.SetMode(UITurnMode.disappear);
                }

                break;

            // Battle resolution. Nothing happens until both layers are ready to end, and the
            // outcome depends on whether enemy HP is gone.
            case BattlePhase.End:
                if (!IsReadyForEndBattle)
                {
                    break;
                }

                // Zero remaining enemy HP means victory.
                if (EnemyLayer.Instance.GetMaxHP == 0)
                {
                    // A user-battle win turns auto off, fills the static fields read by the duel
                    // result screen and reports a CLEAR finish to the server with consume-item and
                    // verify data.
                    if (DungeonManager.Instance.IsUserBattle)
                    {
                        DungeonManager.Instance.SetAuto(0);
                        UIDungeonResultDuel.enemyLevel = DungeonManager.Instance.m_duelopponent.Level;
                        UIDungeonResultDuel.recordStr = DungeonManager.Instance.m_duelopponent.Name;
                        // Formats the local time as year/month/day hours:minutes for the result
                        // screen.
                        UIDungeonResultDuel.dateStr = System.DateTime.Now.ToString("yyyy/M/dd HH:mm");
                        UIDungeonResultDuel.isWin = true;

                        GALRALIX.Server.Send(new DS_ServerClient.CSPacket.FinishPvpPacket()
                        {
                            Reason = DS_ServerClient.StageFinishReason.CLEAR,
                            ConsumeItemList = PlayerData.Instance.GetConsumeItemVerifyData(),
                            VerifyData = PlayerData.Instance.GetVerifyData()
                        });
                    }
                    else
                    {
                        // A normal win returns the dungeon to its Move state and heals the player
                        // by five times the HP regen value, truncated to int.
                        Dungeon.Instance.ChangeState(DungeonState.Move);
                        PlayerData.Instance.Heal(((int)PlayerData.Instance.m_hp_regen) * 5);
                    }
                }
                else
                {
                    // Enemies still alive: a failure is recorded except in tutorials and user
                    // battles, both tutorial scripts are aborted and the dungeon ends.
                    if (!DungeonManager.Instance.IsTutorial && !DungeonManager.Instance.IsUserBattle)
                    {
                        DungeonManager.Instance.m_dungeonfailed = true;
                    }
                    UISystemPage.Instance.m_tutorial.AbortTutorial();
                    UISystemPage.Instance.m_stagechat.AbortTutorial();
                    Dungeon.Instance.EndDungeon();
                }
                break;
        }

        // Runs after every phase step: once all enemies are defeated, the battle moves to End
        // whatever phase was active.
        if (EnemyLayer.Instance.CheckDefeated())
        {
            SetPhase(BattlePhase.End);
        }

        //パーティが死んでいる場合
        if (m_phase != BattlePhase.End && PlayerData.Instance.m_hp <= 0)
        {
            // In tutorial invincibility, HP is set to 1 instead of letting the player die, and
            // Notify pushes the change.
            if (UISystemPage.Instance.m_tutorial.GetInvincible())
            {
                // This write happens every step the HP is at or below 0, so the player can never
                // reach the death branch in this mode.
                PlayerData.Instance.m_hp = 1;
                PlayerData.Instance.Notify();
            }
            else
            {
                //エネミーの死亡ダイアログを表示させて終わり
                for (int i = 0; i < EnemyLayer.Instance.EnemyCount; i++)
                {
                    Enemy enemy = EnemyLayer.Instance.GetEnemy(i);
                    if (!enemy.IsDead)
                    {
                        enemy.ShowBalloon(DialogType.PcDie);
                    }
                }
                SetPhase(BattlePhase.End);
                // On the first player death of a battle, stage-chat script 999 runs if it exists,
                // after all buffs on the player and enemies are cleared.
                if (m_tutorialcheck)
                {
                    m_tutorialcheck = false;
                    var sc = Dungeon.Instance.GetTutorialData(999);
                    if (sc != null) {
                        PlayerData.Instance.ClearBuffs();
                        for (int i = 0; i < EnemyLayer.Instance.EnemyCount; i++)
                        {
                            EnemyLayer.Instance.GetEnemy(i).ClearBuffs();
                        }

                        UISystemPage.Instance.m_stagechat.RunScript(sc.SCRIPT);
                    }
                }
            }
        }

        // The chain/counter timer only ticks here, on frames where a phase step runs, so time
        // spent processing messages does not count toward it.
        if (m_skilltimer > 0.0f)
        {
            if(UISystemPage.Instance.m_tutorial.DungeonProcess){
                m_skilltimer -= Time.deltaTime;
            }
            if (m_skilltimer <= 0.0f)
            {
                // If a tutorial is waiting for the timed-skill use, the timer restarts at the full
                // window and the tutorial is told about the timeout instead of closing the window.
                if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.WaitTimedSkillUse) || UISystemPage.Instance.m_stagechat.StateIs(UITutorial.State.WaitTimedSkillUse))
                {
                    m_skilltimer = m_skillinputtime;
                    UISystemPage.Instance.m_tutorial.SkillTimeOut();
                }
                else
                {
                    // When the timer expires, chain or counter states end and the counter window
                    // closes, unblocking the message queues and the turn order.
                    ChainCounterSkillEnd();

                    m_skilltimer = 0.0f;
                    m_selectingcounterskill = false;
                    ShowSkillTimer(false);
                    UpdateUI(PlayerData.Instance.IsActiveTurn, false, false);
                    m_turnui.EndCounter();
                }
            }
            // The bar shows the remaining fraction, e.g. 1.5 of 3.0 seconds left fills it halfway.
            if (m_skillinputtime > 0)
            {
                m_skilltimerbar.value = m_skilltimer / m_skillinputtime;
            }
        }
    }
    /// <summary>
    /// Ends a duel: tears down the battle and sets IsGameEnd so UpdateState stops at once, then
    /// switches the dungeon to its End state.
    /// </summary>
    public void EndDuel()
    {
        Leave();
        DungeonManager.Instance.IsGameEnd = true;
        
        Dungeon.Instance.ChangeState(DungeonState.End);

    }
    /// <summary>
    /// Same as EndDuel, but first saves this battle's arena results to disk.
    /// </summary>
    public void EndArena()
    {
        AppendArenaResult();
        Leave();
        DungeonManager.Instance.IsGameEnd = true;
        
        Dungeon.Instance.ChangeState(DungeonState.End);
    }
    /// <summary>
    /// Merges arena results into the "_a" save file. New results replace stored ones from a
    /// different event id, and the combined list keeps only the 20 most recent entries. The
    /// in-memory results are then cleared.
    /// </summary>
    public void AppendArenaResult()
    {
        // A null string means no stored file, so a fresh ArenaResultData is used.
        var str = FileUtility.readStringFromFile(PlayerData.Instance.SaveDataFileName + "_a", true);
        var data = new ArenaResultData();
        if (str != null)
        {
            data = Newtonsoft.Json.JsonConvert.DeserializeObject<ArenaResultData>(str);
        }
        // Without new results the stored data is kept as it is, even if its event id is different.
        if (DungeonManager.Instance.m_arenaresult.resultlist.Count > 0)
        {
            if (data.eventid != DungeonManager.Instance.m_arenaresult.eventid)
            {
                data.resultlist.Clear();
                data.eventid = DungeonManager.Instance.m_arenaresult.eventid;
            }
            foreach (var r in DungeonManager.Instance.m_arenaresult.resultlist)
            {
                data.resultlist.Add(r);
            }
        }
        // Oldest entries are dropped first, e.g. 18 stored plus 5 new leaves 23, so the first 3
        // are removed.
        while (data.resultlist.Count > 20)
        {
            data.resultlist.RemoveAt(0);
        }
        DungeonManager.Instance.m_arenaresult.Clear();
        str = Newtonsoft.Json.JsonConvert.SerializeObject(data);
        FileUtility.writeStringToFile(str, PlayerData.Instance.SaveDataFileName + "_a", true);
    }
    /// <summary>
    /// Resolves a normal weapon attack from the player's gesture, or from an automatic target for
    /// auto modes and party members. It queues the counter checks, the swing effect, the hits and
    /// any double attacks. Returns true when something was hit.
    /// </summary>
    public bool CheckAttack()
    {
        // Tutorials can forbid attacking through either the tutorial or the stage chat.
        if (DungeonManager.Instance.IsTutorial && !UISystemPage.Instance.m_tutorial.Attackable)
        {
            return false;
        }
        if (DungeonManager.Instance.IsTutorial && !UISystemPage.Instance.m_stagechat.Attackable)
        {
            return false;
        }
        m_playerskillinfo = null;

        // Only the main player steers attacks by gesture; party members always target
        // automatically.
        bool isplayer = m_player == PlayerData.Instance;
        Vector2 sp = Dungeon.m_startpos;
        Vector2 ep = Dungeon.m_endpos;

        ItemData wep = null;

        bool isarea = false;

        // The weapon follows the acting unit's phase, and an area weapon makes the attack hit
        // everything along the line.
        if (m_player.m_phase == PlayerPhase.MainWeapon && m_player.m_mainweapon != null)
        {
            wep = m_player.m_mainweapon;
        }
        else if (m_player.m_phase == PlayerPhase.SubWeapon && m_player.m_subweapon != null)
        {
            wep = m_player.m_subweapon;
        }
        if (wep != null && wep.AreaATK)
        {
            isarea = true;
        }

        // In auto modes and for party members the gesture is replaced: the weakest enemy is aimed
        // at, and no target at all means no attack.
        if (DungeonManager.Instance.IsAuto || DungeonManager.Instance.IsFreeAuto || !isplayer)
        {
            //オートか、プレイヤーなら自分で選んだ敵を。
            int index = EnemyLayer.Instance.GetWeakestEnemy;

            if (index < 0)
            {
                return false;
            }
            if (isarea)
            {
                // For area weapons a horizontal line at y -90 from v.x to v.y is used, with v
                // taken from GetNonsleepEnemies.
                var v = EnemyLayer.Instance.GetNonsleepEnemies;
                sp = new Vector2(v.x, -90);
                ep = new Vector2(v.y, -90);
            }
            else
            {
                // Single-target auto attacks use a zero-length line at the enemy's center.
                var enemy = EnemyLayer.Instance.GetEnemy(index);
                sp = enemy.m_center;
                ep = enemy.m_center;
            }
        }

        // IntersectEnemy collects the enemies the line crosses; the list is reversed for
        // right-to-left swipes so hit order follows the swipe from its start.
        var list = new List<Enemy>();
        EnemyLayer.Instance.IntersectEnemy(sp, ep, list);
        if (sp.x > ep.x)
        {
            list.Reverse();
        }

        // A tutorial waiting for an area attack accepts it only when every enemy was hit; anything
        // less is rejected with false.
        if (DungeonManager.Instance.IsTutorial && UISystemPage.Instance.m_tutorial.IsWaitingAreaAttack)
        {
            if (list.Count == EnemyLayer.Instance.EnemyCount)
            {
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitAreaAttack);
            }
            else
            {
                return false;
            }
        }
        if (DungeonManager.Instance.IsTutorial && UISystemPage.Instance.m_stagechat.IsWaitingAreaAttack)
        {
            if (list.Count == EnemyLayer.Instance.EnemyCount)
            {
                UISystemPage.Instance.m_stagechat.CheckWait(UITutorial.State.WaitAreaAttack);
            }
            else
            {
                return false;
            }
        }

        if (list.Count > 0)
        {
            m_hitenemycount = list.Count;
            // The swing angle comes from the start-minus-end vector in degrees for swipes longer
            // than 10 units; shorter ones and taps get a random 0..180 angle.
            Vector2 dif = sp - ep;
            float d = dif.magnitude;
            m_finalattackangle = (d > 10) ? (180.0f / Mathf.PI) * Mathf.Atan2(dif.y, dif.x) : UnityEngine.Random.Range(0.0f, 180.0f);

            // The weapon's swing effect is used when there is a weapon; the default name is used
            // without one.
            string fxname = "FX_FIRE_GENERAL_COMMON";
            if (wep != null)
            {
                fxname = wep.SwingFX;
            }
            SkillInfo skillinfo = null;
            // A ProcSkillName of "0" means no proc skill; the proc skill is only used here to
            // decide whether counters can be stunned.
            if (wep != null && wep.ProcSkillName != "0")
            {
                skillinfo = new SkillInfo(wep.ProcSkillName);
            }
            m_player.PlayVoice(VoiceType.NormalAttack);

            // The area damage split is indexed by hit count: 1 hit 1.0, 2 hits 0.9, 3 hits 0.8, 4
            // hits 0.7.
            m_damagemultiplier = isarea ? damagemultiplier[list.Count] : 1.0f;

            // An area swing that hits several enemies plays one effect along the line, then one
            // melee hit per enemy.
            if (isarea && list.Count > 1)
            {
                //複数の場合の通常攻撃
                Vector2 cp = (sp + ep) / 2;

                // The effect is stretched for lines longer than 200 units, e.g. a 300-unit swipe
                // scales it by 1.5.
                float sx = 1.0f;
                if (d > 200.0f)
                {
                    sx = d / 200.0f;
                }
                // EnemyCounterEnd is queued before the counter checks so it plays before anything
                // those checks add.
                AddBattleMsg(1, BattleMsg.EnemyCounterEnd, 0);
                foreach (var enemy in list)
                {
                    CheckStunCounter(skillinfo);

                    enemy.CheckCounter();
                }
                //横一直線攻撃
                AddBattleMsg(1, BattleMsg.PlayerFire, fxname, cp.x, cp.y, m_finalattackangle, sx, 1, 1);
                // The hits wait until the swing effect finishes.
                WaitReady(1);
                foreach (var enemy in list)
                {
                    AddBattleMsg(1, BattleMsg.PlayerMelee, EnemyLayer.Instance.GetIndex(enemy));
                }

                // Double-attack chance is the weapon's rate plus the buff adjustment, rolled once
                // per hit enemy against 0..99; e.g. a rate of 30 doubles about 30% of the hits.
                int dblratio = wep != null ? wep.m_DoubleATKRate : 0;
                dblratio += m_player.GetAtkBuffDblAtkAdj(dblratio);

                var list2 = new List<Enemy>();
                foreach (var enemy in list)
                {
                    if (wep != null && UnityEngine.Random.Range(0, 100) < dblratio)
                    {
                        list2.Add(enemy);
                    }
                }
                if (list2.Count > 0)
                {
                    UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_PC_DOUBLE_ATTACK");
                    // The double hits follow after the configured interval and are marked with
                    // param2 1.
                    DelayMsg(1, BattleConstValue.DoubleAttackInterval);
                    foreach (var enemy in list2)
                    {
                        AddBattleMsg(1, BattleMsg.PlayerMelee, EnemyLayer.Instance.GetIndex(enemy), 1);
                    }
                }
                WaitReady(1);
            }
            else
            {
                //単体攻撃
                Enemy enemy = list.ToArray()[0];
                CheckStunCounter(skillinfo);
                enemy.CheckCounter();
                AddBattleMsg(1, BattleMsg.EnemyCounterEnd, 0);
                AddBattleMsg(1, BattleMsg.PlayerFire, fxname, enemy.m_center.x, enemy.m_center.y, m_finalattackangle, 1, 1, 1);
                WaitReady(1);
                AddBattleMsg(1, BattleMsg.PlayerMelee, EnemyLayer.Instance.GetIndex(enemy));

                // Single-target double attack uses the same rate formula but a single roll.
                int dblratio = wep != null ? wep.m_DoubleATKRate : 0;
                dblratio += m_player.GetAtkBuffDblAtkAdj(dblratio);
                if (wep != null && UnityEngine.Random.Range(0, 100) < dblratio)
                {
                    DelayMsg(1, BattleConstValue.DoubleAttackInterval);
                    AddBattleMsg(1, BattleMsg.PlayerMelee, EnemyLayer.Instance.GetIndex(enemy), 1);
                    UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_PC_DOUBLE_ATTACK");
                }
                WaitReady(1);
            }

            // For the main player the turn advances immediately to CheckPlayerWeapon; the queued
            // messages still play first because UpdateState prefers messages over phase steps.
            if (isplayer)
            {
                //プレイヤーパラメータ更新
                AddBattleMsg(1, BattleMsg.PlayerAfterAttack, 0);
                ShowSkillTimer(false);
                UpdateUI(false, false, false);
                UIDungeon.SetPlayerUI(false, true, null, wep);
                SetPhase(BattlePhase.CheckPlayerWeapon);
                //必要
                InitInput();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resolves a skill's target from a finished gesture. The first enemy under the line receives
    /// the single-target skill; with no enemy hit, target selection is cancelled and any DP
    /// selection is closed.
    /// </summary>
    private void CheckSkillTarget()
    {
        Vector2 sp = Dungeon.m_startpos;
        Vector2 ep = Dungeon.m_endpos;

        var list = new List<Enemy>();
        EnemyLayer.Instance.IntersectEnemy(sp, ep, list);
        if (list.Count > 0)
        {
            OnSingleTargetSkill(EnemyLayer.Instance.GetIndex(list.ToArray()[0]));

            InitInput();
        }
        else
        {
            if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.WaitSkillUse))
            {
                UISystemPage.Instance.m_tutorial.SetCancelSelectSingleTarget();
            }
            else if (UISystemPage.Instance.m_stagechat.StateIs(UITutorial.State.WaitSkillUse))
            {
                UISystemPage.Instance.m_stagechat.SetCancelSelectSingleTarget();
            }
            m_selectingskilltarget = false;
            UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_SKILL_CANCELED");
            if (DungeonManager.Instance.m_selectingdpskill)
            {
                OnCancelDpSkill();
            }
            EnemyLayer.Instance.EnableFinger(false);
            UIDungeon.UpdatePetUI(true, false, false);
        }

    }

    /// <summary>
    /// Shorthand with param2 set to 0.
    /// </summary>
    public void AddBattleMsg(int priority, BattleMsg msg, int param1)
    {
        AddBattleMsg(priority, msg, param1, 0);
    }

    /// <summary>
    /// Routes a message by priority: 0 to the priority queue, 1 to the normal queue and 2 to the
    /// reserved queue; any other value is dropped.
    /// </summary>
    public void AddBattleMsg(int priority, BattleMsg msg, int param1, int param2)
    {
        if (priority == 0)
        {
            m_priorityqueue.Add((int)msg, param1, param2);
        }
        else if (priority == 1)
        {
            m_msgqueue.Add((int)msg, param1, param2);
        }
        else if (priority == 2)
        {
            m_reservedqueue.Add((int)msg, param1, param2);
        }
    }

    /// <summary>
    /// Effect-bearing variant; x and y are truncated to int when packed, so fractional positions
    /// are lost.
    /// </summary>
    public void AddBattleMsg(int priority, BattleMsg msg, string str, float x, float y, float angle, float sx, float sy, float sz)
    {
        if (priority == 0)
        {
            m_priorityqueue.Add(new SimpleMsg((int)msg, str, (int)x, (int)y, angle, sx, sy, sz));
        }
        else if (priority == 1)
        {
            m_msgqueue.Add(new SimpleMsg((int)msg, str, (int)x, (int)y, angle, sx, sy, sz));
        }
        else if (priority == 2)
        {
            m_reservedqueue.Add(new SimpleMsg((int)msg, str, (int)x, (int)y, angle, sx, sy, sz));
        }
    }

    /// <summary>
    /// Like the string overload of AddBattleMsg, but the message type is always AddEffect.
    /// </summary>
    public void AddEffectMsg(int priority, string str, float x, float y, float angle, float sx, float sy, float sz)
    {
        if (priority == 0)
        {
            m_priorityqueue.Add(new SimpleMsg((int)BattleMsg.AddEffect, str, (int)x, (int)y, angle, sx, sy, sz));
        }
        else if (priority == 1)
        {
            m_msgqueue.Add(new SimpleMsg((int)BattleMsg.AddEffect, str, (int)x, (int)y, angle, sx, sy, sz));
        }
        else if (priority == 2)
        {
            m_reservedqueue.Add(new SimpleMsg((int)BattleMsg.AddEffect, str, (int)x, (int)y, angle, sx, sy, sz));
        }
    }

    /// <summary>
    /// Shorthand with angle 0 and scale 1; the coordinates are truncated before the call.
    /// </summary>
    public void AddEffectMsg(int priority, string str, float x, float y)
    {
        AddEffectMsg(priority, str, (int)x, (int)y, 0.0f, 1, 1, 1);
    }

    /// <summary>
    /// Queues a WaitReady at the given priority, so later messages on that queue wait for
    /// animations.
    /// </summary>
    public void WaitReady(int priority)
    {
        AddBattleMsg(priority, BattleMsg.WaitReady, 0);
    }

    /// <summary>
    /// Converts seconds to whole milliseconds for the Delay message, e.g. 0.0015 s is stored as 1
    /// ms.
    /// </summary>
    public void DelayMsg(int priority, float time)
    {
        AddBattleMsg(priority, BattleMsg.Delay, (int)(time * 1000.0f));
    }

    /// <summary>
    /// Changes phase and queues a WaitReady on the reserved queue. Because the reserved queue
    /// drains last, the next phase step waits until all queued effects have finished.
    /// </summary>
    public void SetPhase(BattlePhase phase)
    {
        // Entering a new unit's turn clears the chosen skill pet and any pending target selection.
        if(phase == BattlePhase.Player || phase == BattlePhase.NPC)
        {
            m_playerskillpet = null;
            m_selectingskilltarget = false;
        }

        WaitReady(2);
        SetPhase(phase, 0);
    }

    /// <summary>
    /// Sets the phase directly; the time delays the next message or phase step in UpdateState by
    /// that many seconds.
    /// </summary>
    public void SetPhase(BattlePhase phase, float time)
    {
        m_phase = phase;
        m_phasetime = time;
    }


    /// <summary>
    /// Ready means both the enemy layer and the effect layer have no animation in progress.
    /// </summary>
    public bool IsReady
    {
        get
        {
            if (!EnemyLayer.Instance.IsReady) return false;
            if (!EffectLayer.Instance.IsReady) return false;
            return true;
        }
    }

    /// <summary>
    /// Stricter readiness used before battle resolution in the End phase.
    /// </summary>
    public bool IsReadyForEndBattle
    {
        get
        {
            if (!EnemyLayer.Instance.IsReadyForEndBattle) return false;
            if (!EffectLayer.Instance.IsReadyForEndBattle) return false;
            return true;
        }
    }

    /// <summary>
    /// ready goes to the player, party and pet UI; counter and chain only affect the pet buttons.
    /// The item UI is always refreshed as ready, and the PVP and enemy pet panels are reset.
    /// </summary>
    private void UpdateUI(bool ready, bool counter, bool chain)
    {
        UIDungeon.SetPlayerUI(ready, false, null, null);
        UIDungeon.UpdatePartyUI(ready);
        UIDungeon.UpdatePetUI(ready, counter, chain);
        UIDungeon.UpdateItemUI(true);
        UIDungeon.SetPVPEnemyUI(null);
        UIDungeon.UpdateEnemyPetUI(false, false);
    }

    /// <summary>
    /// Initial player icon render with the extra flag that the normal UI refresh does not pass.
    /// </summary>
    private void SetPlayerIconFirstRender()
    {
        UIDungeon.SetPlayerUI(false, false, null, null, true);
    }

    /// <summary>
    /// Skills whose FIRE_FX name ends in "_C" get a player cut-in with a WaitReady before the skill
    /// effect; other names get none.
    /// </summary>
    private void ShowCutIn(int priority)
    {
        string fx = m_playerskillinfo.m_skilldata.FIRE_FX;
        if (fx.Length > 2 && fx.Substring(fx.Length - 2, 2) == "_C")
        {
            AddBattleMsg(priority, BattleMsg.PlayerCutIn, m_counterenemyindex);
            WaitReady(priority);
        }
    }

    /// <summary>
    /// Queues the chosen pet skill according to its target type, or starts target selection for
    /// single-target skills. LEADER skills, skills that are not ready and a null skill info are
    /// ignored.
    /// </summary>
    public void PrepareToUseSkill(int slot)
    {
        // Single-target skills deal full damage; only the area branch lowers the multiplier.
        m_damagemultiplier = 1.0f;

        if (m_playerskillinfo != null && m_playerskillinfo.m_skilldata.SKILL_TYPE != SkillType.LEADER && m_playerskillinfo.IsReady)
        {
            // Any skill other than a chain ends pending chain and counter states first.
            if (m_playerskillinfo.m_skilldata.SKILL_TYPE != SkillType.CHAIN)
            {
                ChainCounterSkillEnd();
            }
            // A slot of -1 means the skill was not picked from a pet button, so no button is
            // updated.
            if (slot >= 0)
            {
                UIDungeon.SetPetUI(slot, false, false, false, true);
            }
            // Counter skills first queue the window close at priority 0, so the skill runs with
            // the normal queues unblocked.
            if (m_playerskillinfo.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
            {
                AddBattleMsg(0, BattleMsg.EndPlayerCounterSkill, 0);
            }
            if (m_playerskillinfo.m_skilldata.TARGET == SkillTaget.TARGET_SINGLE) //単体攻撃
            {
                // A counter's target is the enemy that triggered the window, so the whole skill is
                // queued at priority 0 without asking for a target.
                if (m_playerskillinfo.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
                {
                    //カウンターなら即対象が決まるので、対象指定は不要
                    Dungeon.m_waitinginput = false;

                    Enemy enemy = EnemyLayer.Instance.GetEnemy(m_counterenemyindex);
                    ShowCutIn(0);
                    AddBattleMsg(0, BattleMsg.PlayerFire, m_playerskillinfo.m_skilldata.FIRE_FX, enemy.m_center.x, enemy.m_center.y, 0, 1, 1, 1);
                    //DP消費
                    WaitReady(0);
                    AddBattleMsg(0, BattleMsg.PlayerConsumeDP, -1);
                    AddBattleMsg(0, BattleMsg.PlayerSkill, m_counterenemyindex);
                    WaitReady(0);
                }
                else
                {
                    //単体がターゲットの場合に入れたスキル
                    m_selectingskilltarget = true;
                    int index;
                    // Auto modes and slot -1 pick the weakest enemy, or a sleeping one when none
                    // is weakest, and fire at once; with no target at all the selection stays
                    // open.
                    if (DungeonManager.Instance.IsAuto || DungeonManager.Instance.IsFreeAuto || slot == -1)
                    {
                        //オート中かflagslotがデフォルト(攻撃をスキルでする時など。)の場合は自動で 弱っているキャラ => 眠っているキャラの優先でターゲットを指定。
                        index = EnemyLayer.Instance.GetWeakestEnemy;
                        if (index == -1)
                        {
                            index = EnemyLayer.Instance.GetSleepTarget;
                        }
                        if (index >= 0)
                        {
                            OnSingleTargetSkill(index);
                        }
                    }
                    else
                    {
                        // Otherwise AliveEnemyIndex decides: when it returns -1 the player must
                        // tap a target; any other index is used directly.
                        index = EnemyLayer.Instance.AliveEnemyIndex;
                        if (index == -1)
                        {
                            UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_SELECT_SKILL_TARGET");
                            EnemyLayer.Instance.EnableFinger(true);
                            UISystemPage.Instance.m_tutorial.SetWaitSingleTarget();
                        }
                        else
                        {
                            OnSingleTargetSkill(index);
                        }
                    }
                }

            }
            else if (m_playerskillinfo.m_skilldata.TARGET == SkillTaget.TARGET_AREA) //範囲攻撃
            {
                // Area skills split damage by the number of living enemies, e.g. 3 alive gives
                // 0.8.
                m_damagemultiplier = damagemultiplier[EnemyLayer.Instance.AliveEnemyCount];
                Dungeon.m_waitinginput = false;
                // Counter skills do not trigger new counter checks.
                if (m_playerskillinfo.m_skilldata.SKILL_TYPE != SkillType.COUNTER)
                {
                    for (int i = 0; i < EnemyLayer.Instance.EnemyCount; i++)
                    {
                        CheckStunCounter(m_playerskillinfo);

                        EnemyLayer.Instance.GetEnemy(i).CheckCounter();
                    }
                }
                ShowCutIn(1);
                AddBattleMsg(1, BattleMsg.PlayerFire, m_playerskillinfo.m_skilldata.FIRE_FX, 0, 0, 0, 1, 1, 1);
                WaitReady(1);                //DP消費
                AddBattleMsg(1, BattleMsg.PlayerConsumeDP, -1);
                // One skill message is queued for every enemy index.
                for (int i = 0; i < EnemyLayer.Instance.EnemyCount; i++)
                {
                    AddBattleMsg(1, BattleMsg.PlayerSkill, i);
                }
                WaitReady(1);
                Dungeon.m_waitinginput = false;
                if (m_player == PlayerData.Instance)
                {
                    AddBattleMsg(1, BattleMsg.PlayerAfterAttack, 0);
                }
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSkillUse);
            }
            else if (m_playerskillinfo.m_skilldata.TARGET == SkillTaget.SELF_SINGLE || m_playerskillinfo.m_skilldata.TARGET == SkillTaget.SELF_AREA)  //自分に使用
            {
                // Self skills are queued at priority 0 with param1 -1, which leaves enemy null and
                // takes the self branch of PlayerSkill.
                Dungeon.m_waitinginput = false;
                ShowCutIn(0);
                AddBattleMsg(0, BattleMsg.PlayerFire, m_playerskillinfo.m_skilldata.FIRE_FX, PlayerData.Instance.m_center.x, PlayerData.Instance.m_center.y, 0, 1, 1, 1);

                //DP消費
                WaitReady(0);
                AddBattleMsg(0, BattleMsg.PlayerConsumeDP, -1);
                AddBattleMsg(0, BattleMsg.PlayerSkill, -1);
                WaitReady(0);
                Dungeon.m_waitinginput = false;
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSkillUse);
            }
            // Any committed skill closes the skill timer window.
            ShowSkillTimer(false);
        }
    }

    /// <summary>
    /// Cancels single-target selection and tells either tutorial; msg chooses whether the cancel
    /// notice is shown.
    /// </summary>
    public void OnCancelSelectSingleTarget(bool msg)
    {
        if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.WaitSkillUse))
        {
            UISystemPage.Instance.m_tutorial.SetCancelSelectSingleTarget();
        }
        if (UISystemPage.Instance.m_stagechat.StateIs(UITutorial.State.WaitSkillUse))
        {
            UISystemPage.Instance.m_stagechat.SetCancelSelectSingleTarget();
        }
        m_selectingskilltarget = false;
        if (msg)
        {
            UIDungeon.UpdateNoticeText("STR_BATTLE_MSG_SKILL_CANCELED");
        }
        EnemyLayer.Instance.EnableFinger(false);
    }

    /// <summary>
    /// Pet button handler for slots 0..5. It picks the pet's active skill and hands it to
    /// PrepareToUseSkill, or cancels an open target selection. Pressing is ignored once every enemy
    /// is defeated.
    /// </summary>
    public void OnPetAction(int slot)
    {
        if (EnemyLayer.Instance.CheckDefeated())
        {
            return;
        }

        // A pet press abandons any gesture in progress.
        m_inputstart = false;
        m_dragstart = false;
        m_inputtime = 0;

        //ターゲット入力中だった場合
        if (m_selectingskilltarget)
        {
            // Pressing the same pet again while choosing its target is ignored; pressing another
            // pet cancels the selection and needs a second press.
            if (m_playerskillpet == PlayerData.Instance.EquipPet[slot]) return;

            OnCancelSelectSingleTarget(true);
            UIDungeon.UpdatePetUI(true, false, false);
            return;
        }

        // A pet skill needs settled animations and open input.
        if (IsReady && Dungeon.m_waitinginput && slot < 6)
        {
            int preslot = -1;
            // Pet skills always act for the main player, even if a party member was the last unit.
            m_player = PlayerData.Instance;
            var pet = PlayerData.Instance.EquipPet[slot];
            if (pet != null && pet.m_currentactiveskill != null && pet.m_currentactiveskill.IsReady)
            {
                UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitPushPet);
                UISystemPage.Instance.m_tutorialinputcollider.SetNone();
                UISystemPage.Instance.m_stagechatinputcollider.SetNone();

                m_selectingskilltarget = false;

                // The angle for a pet skill is random from 0 to 360.
                m_finalattackangle = UnityEngine.Random.Range(0.0f, 360.0f);
                EnemyLayer.Instance.EnableFinger(false);
                // The previously chosen pet's slot is remembered so its button can be refreshed.
                if (m_playerskillpet != null)
                {
                    preslot = PlayerData.Instance.GetEquipPetindex(m_playerskillpet);
                }
                m_playerskillpet = pet;
                m_playerskillinfo = null;
                // During a counter window only a pet whose active skill is a COUNTER may be used;
                // others leave m_playerskillinfo null and nothing happens.
                if (!m_selectingcounterskill || m_playerskillpet.m_currentactiveskill.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
                {
                    m_playerskillinfo = m_playerskillpet.m_currentactiveskill;
                }
                if (preslot >= 0 && m_playerskillinfo != null && m_playerskillinfo.IsReady)
                {
                    if (!m_selectingcounterskill || m_playerskillinfo.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
                    {
                        // Refreshes the previous pet's button; its second argument is true only
                        // outside a counter window and when the new pet's active skill has
                        // m_remainturn 0.
                        UIDungeon.SetPetUI(preslot, !m_selectingcounterskill && m_playerskillpet.m_currentactiveskill.m_remainturn == 0, false, false, false);
                    }
                }

                if (m_playerskillinfo != null)
                {
                    // Pending chains on every other pet are cancelled before this skill is
                    // prepared.
                    PlayerData.Instance.CancelChainExcept(slot);
                    //チェイン
                    PrepareToUseSkill(slot);

                    //スキルが使用された場合
                    if (m_playerskillinfo.m_skilldata.TARGET == SkillTaget.SELF_AREA || m_playerskillinfo.m_skilldata.TARGET == SkillTaget.SELF_SINGLE)
                    {
                        // The voice matches the target type: buff voice for self skills, attack
                        // voice for enemy-targeted ones.
                        m_playerskillpet.PlayVoice(VoiceType.BuffSkill);
                    }
                    else if (m_playerskillinfo.m_skilldata.TARGET == SkillTaget.TARGET_AREA || m_playerskillinfo.m_skilldata.TARGET == SkillTaget.TARGET_SINGLE)
                    {
                        m_playerskillpet.PlayVoice(VoiceType.AttackSkill);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Skip button: inside a counter window it closes the window through a priority message;
    /// otherwise it cancels all selection and ends the player's turn.
    /// </summary>
    public void OnPlayerAction()
    {
        if (IsReady && Dungeon.m_waitinginput && UISystemPage.Instance.m_tutorial.GetSkipEnabled())
        {
            if (m_selectingcounterskill)
            {
                AddBattleMsg(0, BattleMsg.EndPlayerCounterSkill, 0);
            }
            else
            {
                EnemyLayer.Instance.EnableFinger(false);
                OnCancelDpSkill();
                m_selectingskilltarget = false;
                ShowSkillTimer(false);
                UpdateUI(false, false, false);
                EnemyLayer.Instance.EnableFinger(false);
                PlayerData.Instance.PlayVoice(VoiceType.Skip);
                SetPhase(BattlePhase.PlayerEnd);
            }
        }
    }

    /// <summary>
    /// Enters DP skill selection when the player has at least 1000 DP, making each equipped pet's
    /// active skill its slot-3 DP skill and marking those pets with an effect.
    /// </summary>
    private void StartDPSelect()
    {
        if (IsReady && Dungeon.m_waitinginput)
        {
            if (PlayerData.Instance.m_dp >= 1000)
            {
                DungeonManager.Instance.SetFreeAuto(false);
                EnemyLayer.Instance.EnableFinger(false);
                m_selectingskilltarget = false;
                DungeonManager.Instance.m_selectingdpskill = true;
                // Six pet slots are scanned; empty slots are skipped.
                for (int i = 0; i < 6; i++)
                {
                    PetData pet = PlayerData.Instance.EquipPet[i];
                    if (pet != null)
                    {
                        pet.m_currentactiveskill = pet.m_skilllist[3];
                        if (pet.m_currentactiveskill != null)
                        {
                            // The marker effect is placed at the pet icon's x with a fixed y of
                            // 295.
                            EffectLayer.Instance.AddEffect("FX_DP_ICON_02", UIDungeon.peticon[i].transform.localPosition.x, 295, 0);
                        }

                    }

                }
                UIDungeon.UpdatePetUI(true, false, false);
            }
        }
    }

    /// <summary>
    /// DP button. It cancels an open DP selection, or with 1000 or more DP reserves one for the
    /// next PlayerInput step. It is ignored during target or counter selection and while a
    /// reservation is already pending.
    /// </summary>
    public void OnDpAction()
    {
        if (m_selectingskilltarget || m_selectingcounterskill)
        {
            return;
        }
        //予約
        if (!m_dpreserved)
        {
            if (DungeonManager.Instance.m_selectingdpskill)
            {
                m_autoreserved = false;
                OnCancelDpSkill();
                UIDungeon.UpdatePetUI(true, false, false);
            }
            else if (PlayerData.Instance.m_dp >= 1000)
            {
                // The reservation turns free-auto off so the AI does not use the turn before the
                // player picks a DP skill.
                m_dpreserved = true;
                // Saved so PlayerSkill can restore free-auto after the DP skill finishes.
                m_autoreserved = DungeonManager.Instance.IsFreeAuto;
                DungeonManager.Instance.SetFreeAuto(false);
                EffectLayer.Instance.AddEffect("FX_DP_ICON_01", 250, -245, 0);
            }
        }

    }

    /// <summary>
    /// Restores pets' default active skills. During DP selection every pet is reset; otherwise pets
    /// holding a chain or counter skill keep it. The DP selection flag always ends false.
    /// </summary>
    public void OnCancelDpSkill()
    {
        foreach (PetData pet in PlayerData.Instance.EquipPet)
        {
            if (pet == null)
            {
                continue;
            }
            if (DungeonManager.Instance.m_selectingdpskill)
            {
                pet.m_currentactiveskill = pet.m_defaultactiveskill;
            }
            else
            {
                if (pet.m_currentactiveskill != null && !pet.m_currentactiveskill.CheckSkillType(SkillType.CHAIN) && !pet.m_currentactiveskill.CheckSkillType(SkillType.COUNTER))
                {
                    pet.m_currentactiveskill = pet.m_defaultactiveskill;
                }
            }
        }
        DungeonManager.Instance.m_selectingdpskill = false;
    }

    /// <summary>
    /// Fires the chosen single-target skill at the given enemy on the normal queue: counter checks,
    /// optional cut-in, effect, DP, the skill itself and after-attack bookkeeping. It does nothing
    /// unless a target selection is open.
    /// </summary>
    private void OnSingleTargetSkill(int enemyindex)
    {
        if (m_selectingskilltarget)
        {
            EnemyLayer.Instance.EnableFinger(false);
            m_selectingskilltarget = false;
            var enemy = EnemyLayer.Instance.GetEnemy(enemyindex);

            // Recomputed before this enemy's counter check so stun, sleep and slow skills are
            // taken into account.
            CheckStunCounter(m_playerskillinfo);

            enemy.CheckCounter();

            AddBattleMsg(1, BattleMsg.EnemyCounterEnd, enemyindex);
            ShowCutIn(1);
            AddBattleMsg(1, BattleMsg.PlayerFire, m_playerskillinfo.m_skilldata.FIRE_FX, enemy.m_center.x, enemy.m_center.y, 0, 1, 1, 1);
            WaitReady(1);
            //DP消費
            AddBattleMsg(1, BattleMsg.PlayerConsumeDP, -1);
            AddBattleMsg(1, BattleMsg.PlayerSkill, enemyindex);
            WaitReady(1);

            if (m_player == PlayerData.Instance)
            {
                AddBattleMsg(1, BattleMsg.PlayerAfterAttack, 0);
            }
            Dungeon.m_waitinginput = false;
            UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitSkillUse);
        }
    }

    /// <summary>
    /// Shows or hides the chain/counter timer bar; showing it restarts m_skilltimer at the full
    /// window (3.0 s by default).
    /// </summary>
    private void ShowSkillTimer(bool flag)
    {
        m_skilltimerbar.gameObject.SetActive(flag);
        m_skilltimer = flag ? m_skillinputtime : 0.0f;
        if (m_skillinputtime > 0)
            m_skilltimerbar.value = m_skilltimer / m_skillinputtime;
    }

    /// <summary>
    /// Auto-play step for the player. It returns true when the weapon action is finished and the
    /// phase may advance, or false when a pet skill was started and PlayerInput should run again.
    /// </summary>
    public bool ProcessPlayerAI()
    {
        // A dead or disabled player counts as finished so the turn can move on.
        if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
        {
            return true;
        }

        //スキル発動可能かチェック
        if (PlayerData.Instance.IsPetActive)
        {
            // Skills are preferred over weapon swings whenever a pet can act.
            if (AutoSkillAttack())
            {
                return false;
            }
        }

        //殴りに対応
        if (EnemyLayer.Instance.AliveEnemyCount > 0)
        {
            // A swing is tried only when the weapon for the current phase is active; a swing that
            // hits nothing still counts as finished.
            if ((PlayerData.Instance.m_phase == PlayerPhase.MainWeapon && PlayerData.Instance.IsMainActive) ||
                 (PlayerData.Instance.m_phase == PlayerPhase.SubWeapon && PlayerData.Instance.IsSubActive))
            {
                CheckAttack();
            }
        }

        return true;
    }

    /// <summary>
    /// Uses the first equipped consumable that heals and is off cooldown, at most once per player
    /// turn, when HP is at or below 60% and enemies remain.
    /// </summary>
    private bool AutoPotion()
    {
        // Example: max HP 1000 and HP 600 is not above 600, so a potion may be used; HP 601 is
        // not.
        if (PlayerData.Instance.m_hp > (PlayerData.Instance.m_adjustedstat.m_maxhp * 0.6f))
        {
            return false;//6割以下にならないと使わない
        }
        if (EnemyLayer.Instance.AliveEnemyCount == 0)
        {
            return false;//敵がいないと使わない
        }
        if (m_autopotion == true)
        {
            // Five consumable slots are checked in order.
            for (int i = 0; i < 5; i++)
            {
                ItemData item = PlayerData.Instance.EquipConsumeItem[i];
                if (item != null && item.Amount > 0 && PlayerData.Instance.GetItemCoolTurn(item.UseCoolID) == 0)
                {
                    // Only items whose use skill contains a heal qualify.
                    SkillInfo info = new SkillInfo(item.UseSkillName);
                    if (info == null)
                    {
                        continue;
                    }
                    if (!info.IsContainHeal)
                    {
                        continue;
                    }
                    // The item is used through DungeonManager's normal item action, and
                    // m_autopotion blocks a second use until the next Player phase.
                    DungeonManager.Instance.OnItemAction(i);
                    m_autopotion = false;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Picks the first pet in slot order whose ready active skill suits the situation and presses
    /// it through OnPetAction. Counter and class skills are skipped, and so are heals that would be
    /// wasted or self buffs that cannot overwrite the current one.
    /// </summary>
    private bool AutoActiveSkill()
    {
        for (int i = 0; i < 6; i++)
        {
            PetData pet = PlayerData.Instance.EquipPet[i];
            if (pet != null && pet.m_currentactiveskill != null && pet.m_currentactiveskill.IsReady)
            {
                // Counter skills are left for the counter window and never used by this routine.
                if (pet.m_currentactiveskill.CheckSkillType(SkillType.COUNTER))
                {
                    continue;
                }
                if (pet.m_currentactiveskill.IsClass)
                {
                    continue;
                }
                if (pet.m_currentactiveskill.IsContainHeal)
                {
                    int maxhp = (int)PlayerData.Instance.m_adjustedstat.m_maxhp;
                    int curhp = (int)PlayerData.Instance.m_hp;
                    // A heal is skipped while HP is above half and the heal exceeds the missing
                    // HP. Example: max 1000, current 700, heal 400 is more than 300 missing, so it
                    // is skipped; at 400 HP it is used.
                    if (curhp * 2 > maxhp && pet.m_currentactiveskill.CalculateHeal(maxhp) > maxhp - curhp)
                    {
                        continue;
                    }
                }
                //自傷バフが現在自分にかかっているか、バフの時、強化の方が低いとき

                if (pet.m_currentactiveskill.IsSelfTarget)
                {
                    // Self-target skills are only used when the player's current buff may be
                    // overwritten by this one.
                    if (!PlayerData.Instance.CheckAIBuffOverwritable(pet.m_currentactiveskill.m_skilldata))
                    {
                        continue;
                    }
                }

                OnPetAction(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Auto skill step, where true means the AI acted or is deliberately waiting. With a chain or
    /// counter window open, auto waits through the first 0.3 seconds, and free-auto waits for the
    /// whole window.
    /// </summary>
    private bool AutoSkillAttack()
    {
        if (PlayerData.Instance.IsDead || m_player.IsStunOrSleep)
        {
            return false;
        }
        if (EnemyLayer.Instance.AliveEnemyCount == 0)
        {
            return false;
        }
        // With the 3.0-second window, a timer above 2.7 counts as waiting.
        if (m_skilltimer > (m_skillinputtime - 0.3f))
        {
            return true;
        }
        if (m_skilltimer > 0 && DungeonManager.Instance.IsFreeAuto)
        {
            return true;
        }
        // No attackable enemy means no skill is tried.
        if (EnemyLayer.Instance.GetWeakestEnemy == -1)
        {
            return false;
        }
        if (AutoActiveSkill())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The turn widget and the skill name share one spot: null shows the turn widget, otherwise the
    /// skill name replaces it.
    /// </summary>
    private void ShowSkillName(SkillInfo info)
    {
        if (info == null)
        {
            m_turnui.gameObject.SetActive(true);
            m_skillname.gameObject.SetActive(false);
        }
        else
        {
            m_turnui.gameObject.SetActive(false);
            m_skillname.gameObject.SetActive(true);
            m_skillname.SetText(info);
        }
    }

    /// <summary>
    /// Handles the end of a gesture. It resolves a skill target, cancels DP selection, or attacks
    /// with the current weapon; a failed attack reopens input. Nothing happens if input is already
    /// closed.
    /// </summary>
    private void EndInput()
    {
        // Guards against a second release after input has already been consumed.
        if (!Dungeon.m_waitinginput) return;

        // Target selection takes priority over DP cancelling and weapon attacks.
        if (m_selectingskilltarget)
        {
            //必要
            CheckSkillTarget();
            Dungeon.m_waitinginput = false;
            InitInput();
        }
        else if (DungeonManager.Instance.m_selectingdpskill)
        {
            OnCancelDpSkill();
            UIDungeon.UpdatePetUI(true, false, false);
        }
        //連打対策
        else if ((PlayerData.Instance.m_phase == PlayerPhase.MainWeapon && PlayerData.Instance.IsMainActive)
             || (PlayerData.Instance.m_phase == PlayerPhase.SubWeapon && PlayerData.Instance.IsSubActive))
        {
            if (CheckAttack())
            {
                //必要
                InitInput();
            }
            else
            {
                //失敗したら未使用にしておく
                InitInput();
                Dungeon.m_waitinginput = true;
            }
        }

        // Collapses the drag vector so the next gesture starts at zero length.
        Dungeon.m_endpos = Dungeon.m_startpos;
    }

    /// <summary>
    /// Ends chain and counter states on the main player and on every party member.
    /// </summary>
    private void ChainCounterSkillEnd()
    {
        PlayerData.Instance.ChainCounterSkillEnd();
        foreach (var co in DungeonManager.Instance.m_partymember)
        {
            co.ChainCounterSkillEnd();
        }
    }

    /// <summary>
    /// Marks the battle's turn as started once: shows the turn label and the enemy turn UI and lets
    /// NextTurn count turns from then on.
    /// </summary>
    private void CheckStartTurn()
    {
        if (m_startturn) return;
        m_startturn = true;
        m_turnlabel.m_visible = true;
        EnemyLayer.Instance.SetTurnUI(true);
    }

    /// <summary>
    /// Public static flag computed by CheckStunCounter, set true only when the given skill contains
    /// STUN, SLEEP or SLOW; it is recomputed before each CheckCounter call in this class.
    /// </summary>
    public static bool m_stuncountercheck = false;
    /// <summary>
    /// A null skill info, as in a plain swing without a proc skill, always leaves the flag false.
    /// </summary>
    public static void CheckStunCounter(SkillInfo skillinfo)
    {
        m_stuncountercheck = false;
        if (skillinfo != null)
        {
            if (skillinfo.IsContain(SkillEffectName.STUN) || skillinfo.IsContain(SkillEffectName.SLEEP) || skillinfo.IsContain(SkillEffectName.SLOW))
            {
                m_stuncountercheck = true;
            }

        }

    }

    /// <summary>
    /// Current step of the UpdatePhase state machine.
    /// </summary>
    private BattlePhase m_phase;
    /// <summary>
    /// Seconds left before the next message or phase step; the one-argument SetPhase sets it to 0.
    /// </summary>
    private float m_phasetime;
    /// <summary>
    /// Queue for priority 0; it is the only queue drained while a counter window is open.
    /// </summary>
    private MsgQueue m_priorityqueue = new MsgQueue();
    /// <summary>
    /// Queue for priority 1, used for most attack and skill sequences.
    /// </summary>
    private MsgQueue m_msgqueue = new MsgQueue();
    /// <summary>
    /// Queue for priority 2, drained last; SetPhase puts its WaitReady here.
    /// </summary>
    private MsgQueue m_reservedqueue = new MsgQueue();
    public int m_turn;
    public SkillInfo m_playerskillinfo;
    public PetData m_playerskillpet;
    private Unit m_player;
    private UISlider m_skilltimerbar;
    /// <summary>
    /// Length in seconds of the chain and counter skill window.
    /// </summary>
    private float m_skillinputtime = 3.0f;
    /// <summary>
    /// Remaining window time; 0 or less means no window is open.
    /// </summary>
    private float m_skilltimer;
    private TurnLabel m_turnlabel;
    private bool m_inputstart;
    private bool m_dragstart;
    /// <summary>
    /// Seconds a drag has been held, compared with 0.3 in PlayerInput.
    /// </summary>
    private float m_inputtime;
    /// <summary>
    /// Seconds left from the last Delay message.
    /// </summary>
    private float m_delay;
    private bool m_selectingskilltarget;
    /// <summary>
    /// True while a counter window is open; it blocks the normal and reserved queues and unit
    /// dispatch.
    /// </summary>
    bool m_selectingcounterskill;
    /// <summary>
    /// Enemy that opened the counter window, the target for counter skills and cut-ins.
    /// </summary>
    private int m_counterenemyindex;
    /// <summary>
    /// Angle of the last attack in degrees, set from the swipe or at random.
    /// </summary>
    public float m_finalattackangle;
    /// <summary>
    /// Number of enemies hit by the last weapon swing.
    /// </summary>
    public int m_hitenemycount;

    private bool m_autopotion;


    /// <summary>
    /// Damage factor applied to melee and skill hits, set to the area split or 1.
    /// </summary>
    public float m_damagemultiplier = 1;
    /// <summary>
    /// Indexed by the number of enemies hit: entry 0 is 0, then 1.0, 0.9, 0.8 and 0.7 for one to
    /// four enemies.
    /// </summary>
    private float[] damagemultiplier = { 0, 1.0f, 0.9f, 0.8f, 0.7f };

    /// <summary>
    /// Code of the unit currently acting, using the same encoding as m_unitorder.
    /// </summary>
    private int m_nextunitindex;
    /// <summary>
    /// Set once per battle by CheckStartTurn, after which NextTurn counts turns.
    /// </summary>
    public bool m_startturn;

    private UITurn m_turnui;

    /// <summary>
    /// Starts true so nothing runs before IsReady after construction; WaitReady messages set it
    /// again.
    /// </summary>
    private bool m_waitingready = true;

    private UISkillName m_skillname;

    /// <summary>
    /// Allows the player-death tutorial script to run once per battle.
    /// </summary>
    private bool m_tutorialcheck = true;
    /// <summary>
    /// DP skill reserved by OnDpAction, waiting for PlayerInput to open selection.
    /// </summary>
    public bool m_dpreserved;
    public bool m_autoreserved;

    /// <summary>
    /// Turn order for the round: enemy index, -1 for the player or -2 - index for party members.
    /// </summary>
    private Queue<int> m_unitorder = new Queue<int>();

}
