/*
 * Wraps skill table rows for use in battle. SkillInfo builds one SkillEffectInfo for each effect
 * slot that is not NONE and tracks a cooldown: Use sets the remaining turns from COOLTURN,
 * StartTurn counts down, and IsReady checks for zero. SkillEffectInfo copies an effect's base
 * parameters and, for ABSOLUTE effects, scales some of them by a stat-rate percentage. GetParam
 * returns the raw value for absolute effects or a percentage of a caller's base for relative ones.
 * The query properties classify a skill by its target or by the effects it contains.
 */
using UnityEngine;
using System.Collections.Generic;
using DS_ServerClient;

public class SkillEffectInfo
{
	public SkillEffectData m_effectdata;

	/// <summary>
	/// Data.Base must have no more than seven entries, because SetInfo copies it index by index.
	/// </summary>
	public DSInt[] m_param = new DSInt[7];

	public SkillEffectInfo( SkillEffectData data, int statrate )
	{
		SetInfo( data, statrate );
	}

	public void SetInfo( SkillEffectData data, int statrate )
	{
		// Parameters are copied from Base before scaling, so calling SetInfo again does not
		// compound. Example: INSTANT_DAMAGE base 40 at statrate 150 gives 40*150/100 = 60, with
		// integer truncation. Non-absolute effects stay unscaled.
		m_effectdata = data;
		for ( int i = 0; i < data.Base.Length; i++ )
		{
			m_param[i] = data.Base[i];
		}

		if ( data.EffectType != SkillEffectType.ABSOLUTE )
			return;

		switch ( data.EffectName )
		{
		case SkillEffectName.INSTANT_DAMAGE:			// 즉시 대미지
		case SkillEffectName.INSTANT_HEAL:				// 즉시 회복
		case SkillEffectName.ATKBUFF:
		case SkillEffectName.HEAL:						// 체력 회복
		case SkillEffectName.DAMAGE:					// 체력 소모
			m_param[0] = m_param[0] * statrate / 100;
			break;
		case SkillEffectName.DEFBUFF:
			m_param[0] = m_param[0] * statrate / 100;
			m_param[1] = m_param[1] * statrate / 100;
			break;
		case SkillEffectName.DEFDEBUFF:
		case SkillEffectName.DMG_BUFF:					// 물리 공격력 강화
		case SkillEffectName.DMG_REDUCE:				// 물리 피해 감소
			m_param[1] = m_param[1] * statrate / 100;
			break;
		}
	}

	public bool IsPartyDisable
	{
		get
		{
			return	( m_effectdata.EffectName == SkillEffectName.ATTACK )					||
					( m_effectdata.EffectName == SkillEffectName.DAMAGE )					||
					( m_effectdata.EffectName == SkillEffectName.INSTANT_DAMAGE_WEAPON )	||
					( m_effectdata.EffectName == SkillEffectName.DAMAGE_WEAPON )			||
					( m_effectdata.EffectName == SkillEffectName.INSTANT_HEAL )				||
					( m_effectdata.EffectName == SkillEffectName.HEAL );
		}
	}

	public float GetParam( int index, int relativebase )
	{
		// Absolute effects return the stored value. Relative kinds return a percentage of
		// relativebase, so base 2000 with a parameter of 15 gives 300. Any other effect type gives
		// 0.
		if ( IsAbsolute == true )
		{
			return m_param[index];
		}
		else if ( IsRelative == true )
		{
			return relativebase * m_param[index] / 100.0f;
		}

		return 0;
	}

	public float GetParam( int index, int relativebase, bool absolute )
	{
		// Returns a value only when the effect's kind matches the requested flag; otherwise it
		// returns 0.
		if ( IsAbsolute == true && absolute == true )
		{
			return m_param[index];
		}
		else if ( IsRelative == true && absolute == false )
		{
			return relativebase * m_param[index] / 100.0f;
		}

		return 0;
	}
	
	public bool IsAbsolute
	{
		get
		{
			return m_effectdata.EffectType == SkillEffectType.ABSOLUTE;
		}
	}
	
	public bool IsRelative
	{
		get
		{
			return m_effectdata.EffectType == SkillEffectType.RELATIVE || 
				m_effectdata.EffectType == SkillEffectType.SELF_RELATIVE ||
					m_effectdata.EffectType == SkillEffectType.TARGET_RELATIVE;
		}
	}
}

public class SkillInfo
{
	// Fields
	public DSSkillTableData m_skilldata;

	public List<SkillEffectInfo> m_effectlist = new List<SkillEffectInfo>();

	public SkillInfo m_chainskillinfo;
	public DSInt m_remainturn;

	public DSInt m_level = 1;
	public DSInt m_tier = 1;
	public DSInt m_statrate = 100;
	public DSInt m_chainrate;
	public DSInt m_counterrate;

	public UnitType m_skillusertype = UnitType.Player;

	public PetData m_owner;
	public MonsterEnemy m_monsterowner;

	public DSFloat m_classadj = 0.0f;

	public SkillInfo( DSSkillTableData skilldata, Pet_Skill_Group_Data skillgroup, DSInt statrate, DSInt level )
	{
		// A null row returns early, leaving m_skilldata null and the effect list empty.
		if ( skilldata == null )
		{
			return;
		}

		if ( skillgroup != null )
		{
			m_chainrate = skillgroup.CHAIN_RATE;
			m_counterrate = skillgroup.COUNTER_RATE;
		}
		else
		{
			m_chainrate = 0;
			m_counterrate = 0;
		}
		// Level and stat rate are set before SetSkill, because SetSkill passes m_statrate to each
		// effect it builds.
		m_level = level;
		m_statrate = statrate;

		SetSkill( skilldata );
	}

	public SkillInfo( string skillname )
	{
		DSSkillTableData skilldata;
		// An unknown skill name leaves the skill unset, in the same way as a null row.
		if ( TableDataMgr.Instance.SkillTable.TryGetValue(skillname, out skilldata) == false )
		{
			return;
		}

		m_level = 1;
		m_statrate = 100;

		SetSkill( skilldata );
	}

	public bool IsUnitOwner
	{
		get
		{
			if ( m_owner != null && m_owner.m_owner != null )
			{
				return true;
			}

			if ( m_monsterowner != null )
			{
				return true;
			}

			return false;
		}
	}

	public PetClass GetOwnerClass()
	{
		// Without an owner, the class defaults to WAR.
		if ( m_owner == null )
		{
			return PetClass.WAR;
		}
		return m_owner.m_class;
	}

	public float GetClassSkillAtk( Unit defencer )
	{
		// The multiplier is 1.0 when there is no owner or the owner's unit is a mercenary PCEnemy.
		// Otherwise DungeonManager supplies the class matchup multiplier against the defender.
		if ( m_owner == null )
		{
			return 1.0f;
		}

		if ( m_owner.m_owner != null && m_owner.m_owner.GetUnitType == UnitType.PCEnemy )
		{
			PCEnemy _PCEnemy = (PCEnemy)m_owner.m_owner;
			if ( _PCEnemy.IsMercenery == true )
			{
				return 1.0f;
			}
		}

		return DungeonManager.Instance.GetClassAtk( 
			m_owner.m_class, defencer.m_class, (bool)defencer.m_classdominant, (bool)defencer.m_classrecessive );
	}

	public SkillEffectInfo GetEffectInfo( SkillEffectName effectname )
	{
		foreach ( SkillEffectInfo effectinfo in m_effectlist )
		{
			if ( effectinfo.m_effectdata.EffectName == effectname )
			{
				return effectinfo;
			}
		}

		return null;
	}

	public bool IsSingleTarget
	{
		get
		{
			if ( m_skilldata == null )
			{
				return false;
			}

			return m_skilldata.TARGET == SkillTaget.SELF_SINGLE ||
					m_skilldata.TARGET == SkillTaget.TARGET_SINGLE;
		}
	}

	public bool IsAreaTarget
	{
		get
		{
			if ( m_skilldata == null )
			{
				return false;
			}
			
			return m_skilldata.TARGET == SkillTaget.SELF_AREA ||
					m_skilldata.TARGET == SkillTaget.TARGET_AREA;
		}
	}

	public bool IsSelfTarget
	{
		get
		{
			if ( m_skilldata == null )
			{
				return false;
			}
			return m_skilldata.TARGET == SkillTaget.SELF_SINGLE ||
					m_skilldata.TARGET == SkillTaget.SELF_AREA;
		}
	}
	
	public bool IsEnemyTarget
	{
		get
		{
			if ( m_skilldata == null )
			{
				return false;
			}

			return m_skilldata.TARGET == SkillTaget.TARGET_SINGLE ||
					m_skilldata.TARGET == SkillTaget.TARGET_AREA;
		}
	}

	public void SetSkill( DSSkillTableData skilldata )
	{
		// Effects are appended without clearing the list. The cooldown is reset to 0, so the skill
		// starts ready.
		m_skilldata = skilldata;
		for ( int i = 0; i < SkillEffectData.MAX_EFFECT_COUNT; i++ )
		{
			if ( m_skilldata.EFFECT[i].EffectName == SkillEffectName.NONE )
			{
				continue;
			}

			m_effectlist.Add( new SkillEffectInfo( m_skilldata.EFFECT[i], m_statrate ) );
		}
		m_remainturn = 0;
	}

	public bool StartTurn()
	{
		// Returns true only on the turn the countdown reaches zero. From 2 it goes to 1 and
		// returns false, then to 0 and returns true; after that it stays false.
		if ( (int)m_remainturn <= 0 )
			return false;

		--m_remainturn;
		if ( (int)m_remainturn <= 0 )
			return true;

		return false;
	}

	public void Use()
	{
		m_remainturn = m_skilldata.COOLTURN;
	}

	public void ReduceCool()
	{
		m_remainturn = 0;
	}

	public bool IsReady
	{
		get
		{
			// LEADER skills are never ready, whatever their cooldown.
			return m_skilldata.SKILL_TYPE != SkillType.LEADER && (int)m_remainturn <= 0;
		}
	}

	public bool IsContainBuff
	{
		get
		{
			foreach ( SkillEffectInfo effect in m_effectlist )
			{
				// Any effect with a positive duration counts as a buff.
				if ( effect.m_effectdata.Duration > 0 )
					return true;
			}
			return false;
		}
	}

	public bool IsContainHeal
	{
		get
		{
			foreach ( SkillEffectInfo effect in m_effectlist )
			{
				if ( effect.m_effectdata.EffectName == SkillEffectName.INSTANT_HEAL ||
				     effect.m_effectdata.EffectName == SkillEffectName.HEAL )
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool IsContain( SkillEffectName effectname )
	{
		foreach ( SkillEffectInfo effectinfo in m_effectlist )
		{
			if ( effectinfo.m_effectdata.EffectName == effectname )
			{
				return true;
			}
		}
		return false;
	}

	public bool IsContainAttack
	{
		get
		{
			foreach ( SkillEffectInfo effect in m_effectlist )
			{
				if ( effect.m_effectdata.EffectName == SkillEffectName.ATTACK ||
				     effect.m_effectdata.EffectName == SkillEffectName.INSTANT_DAMAGE_WEAPON ||
				     effect.m_effectdata.EffectName == SkillEffectName.DAMAGE_WEAPON ||
				     effect.m_effectdata.EffectName == SkillEffectName.DAMAGE )
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool IsEtc
	{
		get 
		{
			// True for skills that have neither a heal effect nor an attack effect.
			return !IsContainHeal && !IsContainAttack;
		}
	}

	public bool IsClass {
		get {
			foreach (SkillEffectInfo effect in m_effectlist)
			{
				if (effect.m_effectdata.EffectName == SkillEffectName.IRONWALL
				    || effect.m_effectdata.EffectName == SkillEffectName.HITTHEMARK
				    || effect.m_effectdata.EffectName == SkillEffectName.FLASH
				    )
					return true;
			}
			return false;
		}
	}

	public int CalculateHeal(int maxhp)
	{
		int healpoint = 0;
		float subheal = 0.5f;
		// INSTANT_HEAL adds its full rounded-up value and HEAL adds half. At max HP 1000 with
		// relative 10%, that is 100 and 50.
		foreach ( SkillEffectInfo effect in m_effectlist )
		{
			if ( effect.m_effectdata.EffectName == SkillEffectName.INSTANT_HEAL )
			{
				healpoint += Mathf.CeilToInt(effect.GetParam( 0, maxhp ));
			}
			else if ( effect.m_effectdata.EffectName == SkillEffectName.HEAL )
			{
				healpoint += Mathf.CeilToInt(effect.GetParam( 0, maxhp ) * subheal);
			}
		}
		return healpoint;
	}

	/// <summary>
	/// True when the given effect lasts longest of the skill's effects with its name; of equal
	/// durations the first counts as the longest.
	/// </summary>
	public bool IsLongestEffect( SkillEffectInfo effect )
	{
		// The check compares references, so an effect that was not taken from m_effectlist always
		// gives false.
		SkillEffectInfo longest = null;
		foreach ( SkillEffectInfo effectinfo in m_effectlist )
		{
			if ( effectinfo.m_effectdata.EffectName == effect.m_effectdata.EffectName )
			{
				if ( longest == null || (int)effectinfo.m_effectdata.Duration > (int)longest.m_effectdata.Duration )
				{
					longest = effectinfo;
				}
			}
		}

		if ( longest == effect )
		{
			return true;
		}

		return false;
	}

	public bool CheckSkillType( SkillType type )
	{
		return m_skilldata.SKILL_TYPE == type;
	}
}
