/*
 * Runs one table-configured monster in dungeon battles. SetMonster loads its image, bar layout,
 * skill slots and stats from the monster tables; SetParameters and UpdateParameters then build its
 * base and buffed stats. On its turn ProcessAI makes one 0–999 roll, checks it against the
 * per-slot skill rates and conditions, and queues skill or melee messages on DungeonBattle.
 * CheckCounter can interrupt with a counter, and that path queues through the same
 * PrepareToUseSkill. Messages go to queue 0 while m_counterattack is set and to queue 1 otherwise,
 * and each is followed by WaitReady on the same queue.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DS_ServerClient;

public class MonsterEnemy : Enemy
{
	public int m_monsterid;
	
	/// <summary>
	/// Counter chance per mille, compared in CheckCounter against a roll of 0..999; SetParameters
	/// loads it for the current level.
	/// </summary>
	int m_counterrate;
	
	/// <summary>
	/// Current per-mille chance of the cast-slot skill. It starts at that slot's rate, grows by
	/// m_castrateincrease after each failed roll up to 1000, and returns to the slot rate after the
	/// skill fires.
	/// </summary>
	int m_castskillrate;
	
	/// <summary>
	/// Added to m_castskillrate after each failed cast roll; it is only loaded when the monster has
	/// a cast slot.
	/// </summary>
	int m_castrateincrease;
	
	/// <summary>
	/// Double-attack chance per mille before buff adjustment, used by PreMeleeAttack.
	/// </summary>
	int m_doubleatkrate;

	/// <summary>
	/// Distinct skills of this monster; a skill name given by several slots is stored once.
	/// </summary>
	List<SkillInfo> m_skilllist = new List<SkillInfo>();
	/// <summary>
	/// Maps each of the five table skill slots to an index into m_skilllist, or -1 when the slot is
	/// "0" or above the monster's level.
	/// </summary>
	int[] m_skillindex = new int[5];
	/// <summary>
	/// Per-slot per-mille use chance, already scaled by level in AddSkill.
	/// </summary>
	int[] m_skillrate = new int[5];
	/// <summary>
	/// List index of the last COUNTER-type skill added, or -1 when there is none.
	/// </summary>
	int m_counterskillindex = -1;
	/// <summary>
	/// A 0-based table slot, not a list index, whose skill ProcessAI tries before all others; -1
	/// means no such slot.
	/// </summary>
	int m_castskillindex = -1;

	DSInt m_guardbreak = 0;
	
	/// <summary>
	/// Marks the slot that fired most recently and is read by the SKILLn_USED conditions; every
	/// action clears all entries first, so at most one is true.
	/// </summary>
	bool[] m_skillused = new bool[5];

	public MonsterEnemy()
	{

	}

	/// <summary>
	/// Returns the list index for one table slot, or -1 for skill "0" or when the monster's level
	/// is below the required level. A name already in the list returns its existing index, and
	/// outrate stays 0. Otherwise the rate grows per level above the requirement and is capped:
	/// rate 200, increase 50, max 400 at level 5 with requirement 2 gives min(200+3*50, 400) = 350.
	/// </summary>
	int AddSkill(string skill, int level, int rate, int increase, int max, out int outrate)
	{
		outrate = 0;
		if (skill == "0" || m_level < level)
		{
			return -1;
		}
		for (int i = 0; i < m_skilllist.Count; ++i)
		{
			DSSkillTableData skilldata = m_skilllist[i].m_skilldata;
			if (skill == skilldata.NAME)
			{
				return i;
			}
		}
		SkillInfo newskill = new SkillInfo(skill);
		newskill.m_tier = m_grade;
		newskill.m_skillusertype = GetUnitType;
		newskill.m_monsterowner = this;
		m_skilllist.Add(newskill);
		outrate = Mathf.Min(rate + (m_level - level) * increase, max);
		// When several slots hold COUNTER skills, the last one added becomes the counter skill.
		if (newskill.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
		{
			m_counterskillindex = m_skilllist.Count - 1;
		}
		return m_skilllist.Count - 1;
	}

	/// <summary>
	/// Queues the attack effect, waits, then queues the melee hit. A roll below the double-attack
	/// rate plus its buff adjustment adds a delay and a second melee message with argument 1.
	/// m_counterattack is cleared at the end, so the next action defaults to queue 1.
	/// </summary>
	protected override void PreMeleeAttack()
	{
		int enemyindex = EnemyLayer.Instance.GetIndex(this);
		DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyAtkFX, enemyindex);
		DungeonBattle.Instance.WaitReady(m_counterattack ? 0 : 1);
		
		DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyMelee, enemyindex);
		int rand = UnityEngine.Random.Range(0, 1000);
		
		int checkdbl = m_doubleatkrate;
		checkdbl += GetAtkBuffDblAtkAdj(m_doubleatkrate);
		
		if (rand < checkdbl)
		{
			DungeonBattle.Instance.DelayMsg(m_counterattack ? 0 : 1, BattleConstValue.DoubleAttackInterval);
			DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyMelee, enemyindex, 1);
		}
		if (m_counterattack)
		{
			// The counter path adds one more wait on queue 0 after the hits.
			DungeonBattle.Instance.WaitReady(0);
		}
		m_counterattack = false;
	}

	public override int GetItemGuardBreak()
	{
		return m_guardbreak;
	}

	public override void MeleeAttack()
	{
		MeleeAttack(PlayerData.Instance, m_equipstat);
		UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitEnemyAttack);
	}

	/// <summary>
	/// Uses the skill that PrepareToUseSkill chose, with a buffed copy of the base stats. The
	/// skill's target kind decides who receives it: the monster or ally at m_targetindex, every
	/// living enemy, the player, or every living party member followed by the player.
	/// </summary>
	protected override void SkillAttack()
	{
		SkillInfo info = m_skilllist[m_skilltouseindex];
		UnitBase basestat = m_basestat;
		ApplyBuff(ref basestat);
		if (info.m_skilldata.TARGET == SkillTaget.SELF_SINGLE)
		{
			if (info.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
			{
				// For a COUNTER self skill, the buffs and the skill's own buff are applied to
				// basestat, and the resulting defence values are added to m_defencestat, with
				// evade taking the larger value. The extra defence lasts until UpdateParameters
				// rebuilds m_defencestat.
				ApplyBuff(ref basestat, true);
				BuffInfo buff = new BuffInfo(info, basestat, basestat, this);
				buff.ApplyBuff(ref basestat);
				buff.ApplyBuff(ref basestat, true);
				m_defencestat.m_def += basestat.m_def;
				m_defencestat.m_evade = Mathf.Max(m_defencestat.m_evade, basestat.m_evade);
				m_defencestat.m_block += basestat.m_block;
				m_defencestat.m_dr += basestat.m_dr;
				m_defencestat.m_cdef += basestat.m_cdef;
			}
			// 敵のターゲット取得
			Unit target = this;
			// m_targetindex is set by PrepareToUseSkill for a countering SELF_SINGLE skill and
			// reset to -1 by CheckCondition; otherwise the skill lands on this monster.
			if(m_targetindex > -1){
				target = EnemyLayer.Instance.GetEnemy(m_targetindex);
			}
			
			if (target != null && (!target.IsDead))
			{
				SkillAttack(target, basestat, info);
			}
		}
		else if (info.m_skilldata.TARGET == SkillTaget.SELF_AREA)
		{
			for (int i = 0; i < EnemyLayer.Instance.EnemyCount; ++i)
			{
				Enemy target = EnemyLayer.Instance.GetEnemy(i);
				if (target != null && (!target.IsDead))
				{
					SkillAttack(target, basestat, info);
				}
			}
		}
		else if (info.m_skilldata.TARGET == SkillTaget.TARGET_SINGLE)
		{
			SkillAttack(PlayerData.Instance, basestat, info);
		}
		else if (info.m_skilldata.TARGET == SkillTaget.TARGET_AREA)
		{
			foreach (PartyMember member in DungeonManager.Instance.m_partymember)
			{
				if (member.IsDead == false)
				{
					SkillAttack(member, basestat, info);
				}
			}
			SkillAttack(PlayerData.Instance, basestat, info);
		}
		// AIの挙動が変わるので重要
		m_skilllist[m_skilltouseindex].Use();
		UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitEnemyAttack);
	}

	/// <summary>
	/// m_level is set before AddSkill and SetParameters, which read it. An unknown dialog id leaves
	/// m_dialogdata null, and a missing texture falls back to a fixed image tinted black.
	/// </summary>
	public void SetMonster(int monsterid, int level, int dialogid)
	{
		m_monsterid = monsterid;
		m_skilltext = string.Empty;
		m_level = level;
		if (DSTableDB.Monster_Dialogue_Group.rowsByID.TryGetValue(dialogid, out m_dialogdata) == false)
		{
			m_dialogdata = null;
		}
		Monster_Data monsterdata = DSTableDB.Monster.rowsByID[m_monsterid];
		m_name = monsterdata.NAME;
		Texture2D tex = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, monsterdata.TEXTURE) as Texture2D;
		if (tex == null)
		{
			tex = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, "0001IMAGE_G1_KOBOLD_01") as Texture2D;
			m_body.color = Color.black;
		}
		m_body.mainTexture = tex;
		m_grade = monsterdata.GRADE;
		m_defencerate = 0.6f;
		m_subgrade = DSUtil.ParseEnum<MonsterSubgrade>(monsterdata.SUB_GRADE);
		m_class = DSUtil.Str2Class(monsterdata.CLASS);
		m_width = tex.width;
		m_height = tex.height;
		m_body.MakePixelPerfect();
		bool show_shadow = DungeonManager.Instance.m_stagetabledata.SHADOW == "TRUE";
		m_shadow.gameObject.SetActive(show_shadow);
		if (show_shadow)
		{
			m_shadow.transform.localPosition = new Vector3(0f, -145f + tex.height / 20f, 5f);
			m_shadow.width = tex.width;
			m_shadow.height = (int)(tex.width / 4f);
		}
		// HP bars grow by 125 pixels for each started 160 pixels of texture width. A width of 300
		// gives ceil(1.875) = 2 steps, so the foreground is 250 wide and the background 273.
		m_hpbackground.width = (int)(Mathf.CeilToInt(tex.width / 160f) * 125f + 148f - 125f);
		m_hpbackground.height = 16;
		m_hpforeground.width = (int)(Mathf.CeilToInt(tex.width / 160f) * 125f);
		m_hpforeground.height = 5;
		m_hpmidground.width = (int)(Mathf.CeilToInt(tex.width / 160f) * 125f);
		m_hpmidground.height = 5;
		if (m_deadlymid != null)
		{
			m_deadlymid.width = m_hpmidground.width;
			m_deadlymid.height = 5;
			m_deadlymid.gameObject.SetActive(false);
		}
		m_boss = (monsterdata.BOSS > 0);
		if (m_boss)
		{
			m_turnui.transform.localPosition = new Vector3(Mathf.CeilToInt(tex.width / 160f) * 125f, -150f, (float)DungeonUIZOrder.UI_BossTurn);
		}
		m_leveltext.text = "Lv." + level;
		m_leveltext.color = GetSubgradeColor(m_subgrade);
		m_leveltext.transform.localPosition = new Vector3(Mathf.CeilToInt(tex.width / 160f) * -60f + 25f, -140f, (float)DungeonUIZOrder.UI_Level);
		m_classicon.spriteName = DSUtil.ClassSprName(m_class);
		m_classicon.transform.localPosition = new Vector3(Mathf.CeilToInt(tex.width / 160f) * -60f - 10f, -140f, (float)DungeonUIZOrder.UI_Level);

		// The list is cleared first so that calling SetMonster again does not keep the previous
		// monster's skills.
		m_skilllist.Clear();
		for (int i = 0; i < m_skillindex.Length; ++i)
		{
			m_skillindex[i] = AddSkill(
				monsterdata.SKILL[i],
				monsterdata.SKILL_REQ_LEVEL[i],
				monsterdata.SKILL_RATE[i],
				monsterdata.SKILL_RATE_INCREASE[i],
				monsterdata.SKILL_RATE_MAX[i],
				out m_skillrate[i]);
			m_skillused[i] = false;
		}
		foreach (SkillInfo skill in m_skilllist)
		{
			if (skill != null)
			{
				skill.ReduceCool();
			}
		}
		// The table slot is 1-based, so 0 becomes -1, meaning no cast slot.
		m_castskillindex = monsterdata.SKILL_USE_BUFF_SLOT - 1;
		if (m_castskillindex >= 0)
		{
			m_castrateincrease = monsterdata.SKILL_USE_BUFF_RATE;
		}
		ResetCastSkill();

		m_turnui.gameObject.SetActive(false);
		m_ready.gameObject.SetActive(false);
		m_hpslider.gameObject.SetActive(false);
		m_leveltext.gameObject.SetActive(false);
		m_classicon.gameObject.SetActive(false);
		m_finger.gameObject.SetActive(false);
		SetLight(false);
		SetCounterIcon(false);

		// SetParameters reads m_monsterid and m_level, which must already be set above.
		SetParameters();
		
		SetAction(Action.Create, 0.6f);
		
		// A VOICE_SET of "0" means no voice set is loaded.
		if (monsterdata.VOICE_SET != "0")
		{
			m_voiceset = DSTableDB.Voice_Set.rowsByNAME[monsterdata.VOICE_SET];
		}
	}

	/// <summary>
	/// Restores the cast-slot chance to its level-scaled slot rate and refreshes the label.
	/// </summary>
	void ResetCastSkill()
	{
		if (m_castskillindex >= 0)
		{
			m_castskillrate = m_skillrate[m_castskillindex];
		}
		UpdateCastText();
	}

	void UpdateCastText()
	{
		if (m_castskillindex >= 0)
		{
			// Converts per mille to percent with integer division, so 355 shows "35%".
			m_cast.text = (m_castskillrate / 10) + "%";
		}
		else
		{
			m_cast.text = string.Empty;
		}
	}

	/// <summary>
	/// A dead monster skips the turn. Clearing m_turnend lets Attack act again this turn.
	/// </summary>
	public override void StartTurn()
	{
		if (IsDead)
		{
			return;
		}
		m_turnend = false;
		base.StartTurn();
		// AIに必要なので重要!
		foreach (SkillInfo skill in m_skilllist)
		{
			skill.StartTurn();
		}
	}

	/// <summary>
	/// Every stat is read from a Monster_Stat_Group row named by the monster table, at LV[m_level -
	/// 1], so the level must be at least 1. HP is set to the new maximum.
	/// </summary>
	public override void SetParameters()
	{
		Monster_Data monsterdata = DSTableDB.Monster.rowsByID[m_monsterid];

		m_basestat.m_maxhp = m_hp = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.HP].LV[m_level - 1];
		m_basestat.m_atk = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.ATK].LV[m_level - 1];
		m_basestat.m_def = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.DEF].LV[m_level - 1];
		m_basestat.m_defrate = 100;
		m_basestat.m_accuracy = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.ACCURACY].LV[m_level - 1];
		m_basestat.m_evade = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.EVADE].LV[m_level - 1];
		m_basestat.m_block = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.BLK].LV[m_level - 1];
		m_basestat.m_dr = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.DR].LV[m_level - 1];
		m_basestat.m_cdef = 0;
		m_basestat.m_mainturn = monsterdata.ATK_TURN;
		// Range(int, int) excludes its upper bound, so the first countdown is 1..ATK_TURN;
		// ATK_TURN 3 gives 1, 2 or 3.
		m_mainremain = UnityEngine.Random.Range(0, m_basestat.m_mainturn) + 1;	// 配列の範囲外アクセスになるのでExclusiveとして扱うため+1する
		m_counterrate = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.COUNTER_RATE].LV[m_level - 1];
		m_abnormalresist = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.ABNORMAL_RESIST].LV[m_level - 1];
		// Converts a percent to a fraction: 25 becomes 0.25.
		m_evaderate = (int)monsterdata.EVADE_RATE / 100f;
		m_classdominant = ((int)monsterdata.CLASS_DOMINANT == 1);
		m_classrecessive = ((int)monsterdata.CLASS_RECESSIVE == 1);
		// A DOUBLE_ATK_RATE of "0" means no double attacks.
		if (monsterdata.DOUBLE_ATK_RATE != "0")
		{
			m_doubleatkrate = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.DOUBLE_ATK_RATE].LV[m_level - 1];
		}
		else
		{
			m_doubleatkrate = 0;
		}
		if (monsterdata.GUARD_BREAK_RATE != "0")
		{
			m_guardbreak = DSTableDB.Monster_Stat_Group.rowsByNAME[monsterdata.GUARD_BREAK_RATE].LV[m_level - 1];
		}
		// Monsters have no equipment, so the equipped stats are the base stats.
		m_equipstat = m_basestat;
		UpdateParameters();
	}

	/// <summary>
	/// Applies buffs twice to a copy of m_equipstat, the second time with the flag set. The result
	/// also replaces m_defencestat, which drops any defence a counter skill added. A raid boss
	/// takes its maximum HP from the raid data, and HP is clamped to the maximum.
	/// </summary>
	public override void UpdateParameters()
	{
		m_adjustedstat = m_equipstat;
		ApplyBuff(ref m_adjustedstat);
		ApplyBuff(ref m_adjustedstat, true);
		m_defencestat = m_adjustedstat;
		if (DungeonManager.Instance.IsRaidBoss)
		{
			m_adjustedstat.m_maxhp = DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp;
		}
		if (m_hp > m_adjustedstat.m_maxhp)
		{
			m_hp = m_adjustedstat.m_maxhp;
		}
	}

	/// <summary>
	/// Reads a condition written as key plus integer percent: "HP30" with key "HP" gives 0.3. Any
	/// other form gives 0, which CheckCondition treats as not set.
	/// </summary>
	float GetConditionRate(string condition, string key)
	{
		if (condition.Length < key.Length)
		{
			return 0f;
		}
		if (condition.Substring(0, key.Length) == key)
		{
			string param = condition.Substring(key.Length);
			int value;
			if (int.TryParse(param, out value))
			{
				return value / 100f;
			}
		}
		return 0f;
	}

	/// <summary>
	/// Reads a condition written as key plus integer: "TURN5" with key "TURN" gives 5. Any other
	/// form gives 0.
	/// </summary>
	int GetConditionInt(string condition, string key)
	{
		if (condition.Length < key.Length)
		{
			return 0;
		}
		if (condition.Substring(0, key.Length) == key)
		{
			string param = condition.Substring(key.Length);
			int value;
			if (int.TryParse(param, out value))
			{
				return value;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns true when any recognised condition holds; an empty or unrecognised string returns
	/// false.
	/// </summary>
	bool CheckCondition(string condition)
	{
		m_targetindex = -1; //条件を見て対象を決めます

		float rate = GetConditionRate(condition, "PARTY_HP");
		if (rate > 0f && CheckPartyHP(rate))
		{
			return true;
		}

		rate = GetConditionRate(condition, "FRIEND_HP");
		if (rate > 0f && CheckFriendHP(rate))
		{
			return true;
		}

		rate = GetConditionRate(condition, "HP");
		if (rate > 0f && CheckHP(rate))
		{
			return true;
		}

		int times = GetConditionInt(condition, "TURN");
		// The comparison is strict, so "TURN5" first holds on turn 6.
		if (times > 0 && (DungeonBattle.Instance.m_turn > times))
		{
			return true;
		}
		
		if (condition == "SKILL1_USED" && m_skillused[0])
		{
			return true;
		}
		if (condition == "SKILL2_USED" && m_skillused[1])
		{
			return true;
		}
		if (condition == "SKILL3_USED" && m_skillused[2])
		{
			return true;
		}
		if (condition == "SKILL4_USED" && m_skillused[3])
		{
			return true;
		}
		if (condition == "SKILL5_USED" && m_skillused[4])
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows a cut-in only for fire effects ending in "_C". It uses the monster texture with "_CUT"
	/// appended at 1.0, or, if that texture is missing, the normal texture at 2.0.
	/// </summary>
	public override void ShowSkillCutIn()
	{
		if (IsDead)
		{
			return;
		}
		Monster_Data monsterdata = DSTableDB.Monster.rowsByID[m_monsterid];
		string fire_fx = m_skilllist[m_skilltouseindex].m_skilldata.FIRE_FX;
		if (fire_fx.Length > 2 && fire_fx.Substring(fire_fx.Length - 2, 2) == "_C")
		{
			Texture tex = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, monsterdata.TEXTURE + "_CUT") as Texture;
			if (tex == null)
			{
				EffectLayer.Instance.AddEnemyCutIn(ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, monsterdata.TEXTURE) as Texture, 2.0f);
			}
			else
			{
				EffectLayer.Instance.AddEnemyCutIn(tex, 1.0f);
			}
		}
	}

	/// <summary>
	/// Places the fire effect the same way SkillAttack picks targets. Every non-self skill, area
	/// skills included, gets one effect at the player's centre.
	/// </summary>
	public override void ShowSkillFire()
	{
		if (IsDead)
		{
			return;
		}
		if (m_skilllist[m_skilltouseindex].m_skilldata.TARGET == SkillTaget.SELF_SINGLE)
		{
			Vector2 center = m_center;
			if(m_targetindex > -1){
				center = EnemyLayer.Instance.GetEnemy(m_targetindex).m_center;
			}
			EffectLayer.Instance.AddEffect(m_skilllist[m_skilltouseindex].m_skilldata.FIRE_FX, center.x, center.y);
			PlayVoice(VoiceType.BuffSkill);
		}
		else if (m_skilllist[m_skilltouseindex].m_skilldata.TARGET == SkillTaget.SELF_AREA)
		{
			for (int i = 0; i < EnemyLayer.Instance.EnemyCount; ++i)
			{
				Enemy target = EnemyLayer.Instance.GetEnemy(i);
				if (target != null && (target.IsDead == false))
				{
					EffectLayer.Instance.AddEffect(m_skilllist[m_skilltouseindex].m_skilldata.FIRE_FX, target.m_center.x, target.m_center.y);
				}
			}
			PlayVoice(VoiceType.BuffSkill);
		}
		else
		{
			Vector2 center = PlayerData.Instance.m_center;
			EffectLayer.Instance.AddEffect(m_skilllist[m_skilltouseindex].m_skilldata.FIRE_FX, center.x, center.y);
			PlayVoice(VoiceType.AttackSkill);
		}
	}

	/// <summary>
	/// skillindex is a list index. For player-targeting skills on a normal turn, this queues the
	/// player-counter check. When countering, a SELF_SINGLE skill aims at this monster's own index
	/// and the counter animation plays. Fire and attack messages follow, each with a wait.
	/// </summary>
	void PrepareToUseSkill(int enemyindex, int skillindex)
	{
		m_skilltouseindex = skillindex;
		
		DSSkillTableData info = m_skilllist[skillindex].m_skilldata;
		if (info.TARGET == SkillTaget.TARGET_SINGLE || info.TARGET == SkillTaget.TARGET_AREA)
		{
			if (!m_counterattack)
			{
				DungeonBattle.CheckStunCounter(m_skilllist[skillindex]);
				DungeonBattle.Instance.AddBattleMsg(1, BattleMsg.CheckPlayerCounter, enemyindex);
			}
		}
		if (m_counterattack)
		{
			if (info.TARGET == SkillTaget.SELF_SINGLE)
			{
				m_targetindex = enemyindex;
			}
			SetAction(Action.Counter, 0.3f);
			DungeonBattle.Instance.WaitReady(0);
		}
		DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemySkillFire, enemyindex);
		DungeonBattle.Instance.WaitReady(m_counterattack ? 0 : 1);
		DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemySkillAttack, enemyindex);
		DungeonBattle.Instance.WaitReady(m_counterattack ? 0 : 1);
	}

	/// <summary>
	/// One roll serves every check this call. If the cast slot is ready and its condition holds,
	/// the roll either fires it or raises its chance, and no other slot is tried. Otherwise slots
	/// 0..4 are tried in order, and the first ready ACTIVE or CHAIN skill with roll &lt; rate whose
	/// condition holds fires. If none does, the monster melees by queuing a jump.
	/// </summary>
	public override void ProcessAI()
	{
		if (IsDead || PlayerData.Instance.IsDead)
		{
			return;
		}
		int enemyindex = EnemyLayer.Instance.GetIndex(this);
		Monster_Data data = DSTableDB.Monster.rowsByID[m_monsterid];
		int rand = UnityEngine.Random.Range(0, 1000);

		// 設置を優先
		if (m_castskillindex >= 0 && m_skillindex[m_castskillindex] >= 0 && m_skilllist[m_skillindex[m_castskillindex]].IsReady && CheckCondition(data.SKILL_CONDITION[m_castskillindex]))
		{
			if (rand < m_castskillrate)
			{
				PrepareToUseSkill(enemyindex, m_skillindex[m_castskillindex]);
				for (int i = 0; i < m_skillused.Length; ++i)
				{
					m_skillused[i] = false;
				}
				m_skillused[m_castskillindex] = true;
				ResetCastSkill();
			}
			else
			{
				m_castskillrate += m_castrateincrease;
			}
			// The cap of 1000 means the cast skill surely fires on its next ready turn once
			// reached. With rate 300 and increase 400, the chance goes 700 after one failure, then
			// 1100 capped to 1000.
			if (m_castskillrate > 1000)
			{
				m_castskillrate = 1000;
			}
			UpdateCastText();
		}
		else
		{
			for (int i = 0; i < m_skillindex.Length; ++i)
			{
				if (m_skillindex[i] >= 0 && i != m_castskillindex)
				{
					if (m_skilllist[m_skillindex[i]].CheckSkillType(SkillType.ACTIVE) || m_skilllist[m_skillindex[i]].CheckSkillType(SkillType.CHAIN))
					{
						if (m_skilllist[m_skillindex[i]].IsReady && rand < m_skillrate[i] &&
						    CheckCondition(data.SKILL_CONDITION[i]))
						{
							// 設置してないスキルを優先で見る
							PrepareToUseSkill(enemyindex, m_skillindex[i]);
							for (int j = 0; j < m_skillused.Length; ++j)
							{
								m_skillused[j] = false;
							}
							m_skillused[i] = true;
							return;
						}
					}
				}
			}

			// 通常攻撃を行なう
			for (int i = 0; i < m_skillused.Length; ++i)
			{
				m_skillused[i] = false;
			}
			// A melee turn clears the stun-counter flag before the player-counter check is queued.
			DungeonBattle.m_stuncountercheck = false;
			
			DungeonBattle.Instance.AddBattleMsg(1, BattleMsg.CheckPlayerCounter, enemyindex);
			DungeonBattle.Instance.AddBattleMsg(1, BattleMsg.EnemyJump, enemyindex);
			DungeonBattle.Instance.WaitReady(1);
		}
	}

	/// <summary>
	/// A monster never counters before the prologue tutorial flag is set, or while stunned or
	/// asleep. With an INSTANT_PURIFY counter skill, no counter happens while that skill's
	/// m_remainturn is above 0. Otherwise the roll is forced to 0 or 1000, so the monster counters
	/// exactly when DungeonBattle.m_stuncountercheck is set and its counter rate is above 0.
	/// </summary>
	public override bool CheckCounter()
	{
		if (PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE) == false)
		{
			return false;
		}
		if (IsStunOrSleep)
		{
			return false;
		}
		bool purify = false;
		if (m_counterskillindex > -1)
		{
			purify = m_skilllist[m_counterskillindex].IsContain(SkillEffectName.INSTANT_PURIFY);
			if (purify && (m_skilllist[m_counterskillindex].m_remainturn > 0))
			{
				return false;
			}
		}
		int rand = UnityEngine.Random.Range(0, 1000);
		if (purify)
		{
			rand = DungeonBattle.m_stuncountercheck ? 0 : 1000;
		}
		if (!IsDead && (rand < m_counterrate))
		{
			// Setting this flag sends PrepareToUseSkill and later melee messages to queue 0.
			m_counterattack = true;
			int enemyindex = EnemyLayer.Instance.GetIndex(this);
			DungeonBattle.Instance.AddBattleMsg(0, BattleMsg.EnemyCounter, enemyindex);
			if (m_counterskillindex > -1)
			{
				m_skilllist[m_counterskillindex].ReduceCool();
				PrepareToUseSkill(enemyindex, m_counterskillindex);
			}
			DungeonBattle.Instance.WaitReady(0);
			SetLight(true);
			return true;
		}

		m_counterattack = false;
		return false;
	}

	/// <summary>
	/// Acts only when the monster is alive, its main-turn countdown is 0, its turn has not ended
	/// and it is not stunned or asleep. It then queues EnemyAction on queue 2 and ends the turn.
	/// </summary>
	public override bool Attack()
	{
		m_counterattack = false;
		if (!IsDead && m_mainremain == 0 && (!m_turnend) && (!IsStunOrSleep))
		{
			int enemyindex = EnemyLayer.Instance.GetIndex(this);
			DungeonBattle.Instance.AddBattleMsg(2, BattleMsg.EnemyAction, enemyindex);
			DungeonBattle.Instance.WaitReady(2);
			EndTurn();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Monsters return no shield item and index -1. They report their defence block and damage
	/// reduction, or zeros while stunned or asleep.
	/// </summary>
	public override ItemData GetShield(int level, out int blk, out int dr, out int index)
	{
		index = -1;
		if (IsStunOrSleep)
		{
			blk = 0;
			dr = 0;
			return null;
		}
		blk = m_defencestat.m_block;
		dr = m_defencestat.m_dr;
		return null;
	}

	public override UnitType GetUnitType
	{
		get { return UnitType.MonsterEnemy; }
	}
}
