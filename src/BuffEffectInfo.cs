/*
 * Builds one effect of a buff and runs its lifetime: SetInfo works out the effect's total amount
 * or its immunity, StartTurn, OnAttack and OnAttacked count its turns down, and ApplyBuff adds its
 * stat changes to a UnitBase. Damage and heal effects are not counted down at turn start; instead
 * BuffInfo.UpdateInterval ticks them once per turn through UpdateInterval, guarded by m_updated.
 * When the turns reach zero, Delete reverts the changes this effect made to the target unit.
 */
using UnityEngine;


public class BuffEffectInfo
{
    /// <summary>
    /// Turns left; zero makes the effect invalid unless it belongs to a leader skill.
    /// </summary>
    public DSInt			m_remainturn;
    public DSFloat			m_totalamount;
    /// <summary>
    /// Blocks a second interval tick in the same turn; StartTurn clears it again while turns
    /// remain.
    /// </summary>
    public bool				m_updated;
        
    public BuffInfo			m_buffinfo;
    public SkillEffectInfo	m_effect;
    public Unit				m_target;
    

    public BuffEffectInfo()
    {
        
    }

    /// <summary>
    /// Returns true when the target resists or cannot be hit by the effect, and then leaves it with
    /// zero turns.
    /// </summary>
    public bool SetInfo(BuffInfo buffinfo, SkillEffectInfo info, UnitBase skilluser, UnitBase weaponstat, Unit target, bool longest, bool hitthemark, float multiplier)
    {
        m_buffinfo = buffinfo;
        m_effect = info;
        m_remainturn = info.m_effectdata.Duration;
		m_target = target;
        bool immune = false;
        float weaponstatvalue = 0f;
		switch (m_effect.m_effectdata.EffectName)
		{
			case SkillEffectName.DAMAGE :
            case SkillEffectName.DAMAGE_WEAPON :
                {
                    int atkbase = 0;
                    // Without the longest flag the attack base stays 0, so FLAT gives only param 0
                    // and SELF_RELATIVE gives 0.
                    if (longest)
                    {
                        if (m_effect.m_effectdata.EffectName == SkillEffectName.DAMAGE_WEAPON)
                        {
                            atkbase = (int)weaponstat.m_atk;
                        }
                        else
                        {
                            atkbase = (int)skilluser.m_atk;
                        }
                    }

			        if (m_effect.m_effectdata.EffectType == SkillEffectType.FLAT)
			        {
				        m_totalamount = (float)(atkbase + (int)m_effect.m_param[0]);
			        }
			        else if (m_effect.m_effectdata.EffectType == SkillEffectType.SELF_RELATIVE)
			        {
				        // For example, attack 200 and param 50 give 200 * 50 / 100 = 100.
				        m_totalamount = (float)(atkbase * (int)m_effect.m_param[0] / 100f);
			        }
			        else if (m_effect.m_effectdata.EffectType == SkillEffectType.TARGET_RELATIVE)
			        {
                        m_totalamount = (float)((int)target.m_hp * (int)m_effect.m_param[0] / 100f);
			        }

                    m_totalamount *= m_buffinfo.m_skillinfo.GetClassSkillAtk(target);
                    m_totalamount *= multiplier;

                    if (m_buffinfo.m_skillinfo.m_owner != null && m_buffinfo.m_skillinfo.m_owner.m_owner != null)
					{
                        // Each bonus is computed from the truncated running total, so the second
                        // sees the first bonus already added.
                        m_totalamount += m_buffinfo.m_skillinfo.m_owner.m_owner.GetDfDmgBuff(m_buffinfo.m_skillinfo, (int)m_totalamount);
                        m_totalamount += m_buffinfo.m_skillinfo.m_owner.m_owner.GetDmgBuff(m_buffinfo.m_skillinfo, (int)m_totalamount);
                    }
					else if (m_buffinfo.m_skillinfo.m_monsterowner != null)
					{
						m_totalamount += m_buffinfo.m_skillinfo.m_monsterowner.GetDmgBuff(m_buffinfo.m_skillinfo, (int)m_totalamount);
					}

                    // Target cdef is a percentage cut: cdef 20 turns 100 into 100 * 0.8 = 80.
                    m_totalamount *= (1f - ((int)target.m_defencestat.m_cdef / 100f));
                    
					if (buffinfo.m_skillinfo.m_owner != null)
						m_totalamount *= DungeonManager.Instance.GetPetPowerUp(buffinfo.m_skillinfo.m_owner.m_tableid) / 100f;
				}
				break;

			case SkillEffectName.HEAL:
				// The heal amount is taken from param 0 relative to the target's max HP, then
				// boosted by skill or potion bonuses depending on who owns the skill.
				weaponstatvalue = m_effect.GetParam(0, (int)target.m_adjustedstat.m_maxhp);
                if (m_buffinfo.m_skillinfo.IsUnitOwner)
                    weaponstatvalue += target.GetBoostSkillHeal((int)weaponstatvalue);
                else
                    weaponstatvalue += target.GetBoostPotionHeal((int)weaponstatvalue);

                m_totalamount += weaponstatvalue;

			    if (DungeonManager.Instance.IsUserBattle) {
			        // User battles halve every heal.
			        m_totalamount *= 0.5f;
			    }

				if (buffinfo.m_skillinfo.m_owner != null)
					m_totalamount *= DungeonManager.Instance.GetPetPowerUp(buffinfo.m_skillinfo.m_owner.m_tableid) / 100f;
				break;

			case SkillEffectName.STUN :
			case SkillEffectName.SLEEP :
			case SkillEffectName.SLOW :
				if (m_target.CheckResistAbnormal(m_effect.m_param[0], buffinfo.m_skillinfo.m_tier, hitthemark) == true)
					immune = true;
				break;

			case SkillEffectName.DEFDEBUFF :
            case SkillEffectName.DMG_REDUCE:
				// The effect only lands when the target's class matches param 0.
				if (DSUtil.CheckPetClass(m_target.m_class, m_effect.m_param[0]) == false)
					immune = true;
				break;
		}

		m_updated = false;
		if (immune == true)
			m_remainturn = 0;
		return immune;
    }
    
    /// <summary>
    /// Undoes this effect on the target once its turns run out or the whole buff is removed.
    /// </summary>
    public void Delete()
	{
		switch(m_effect.m_effectdata.EffectName)
		{
			case SkillEffectName.SLOW :
				if (m_target.m_adjustedstat.m_mainturn > 0)
					m_target.m_mainremain -= (int)m_effect.m_param[1];
				if (m_target.m_adjustedstat.m_subturn > 0)
					m_target.m_subremain -= (int)m_effect.m_param[1];
				break;

			case SkillEffectName.HASTE :
				if (m_target.m_adjustedstat.m_mainturn > 0)
				{
					// HASTE took param 0 off the turn counters, so it is added back, with the
					// countdown kept from going below 0.
					m_target.m_mainremain += (int)m_effect.m_param[0];
					if (m_target.m_mainremain < 0)
						m_target.m_mainremain = 0;
				}
				if (m_target.m_adjustedstat.m_subturn > 0)
				{
					m_target.m_subremain += (int)m_effect.m_param[0];
					if (m_target.m_subremain < 0)
						m_target.m_subremain = 0;
				}
				break;

			case SkillEffectName.DEFBUFF :
			case SkillEffectName.DEFDEBUFF :
				// Defence buffs are cleared by restoring the adjusted and defence stats from the
				// equipment stats, then the HP bar is redrawn since max HP may change.
				m_target.m_adjustedstat = m_target.m_equipstat;
				m_target.m_defencestat = m_target.m_adjustedstat;
				m_target.UpdateHpSlider();
				break;
		}
	}

	/// <summary>
	/// Counts one turn and calls Delete only on the step that brings it to zero, so an already
	/// expired effect is not reverted twice.
	/// </summary>
	public void ReduceRemainTurn()
	{
		m_updated = true;

		if (m_remainturn > 0)
		{
			--m_remainturn;
			if (m_remainturn <= 0)
			{
				Delete();
			}
		}
	}

    public void StartTurn()
    {
        // Interval effects are counted in UpdateInterval instead; here they are only re-armed for
        // this turn's tick.
        if (IsInterval)
        {
            if (m_remainturn <= 0)
            {
                m_updated = true;
            }
            else
            {
                m_updated = false;
            }
        }
        else if (IsClass)
        {
        }
        else
        {
            ReduceRemainTurn();
        }
    }

    public void OnAttack()
    {
        if (m_effect.m_effectdata.EffectName == SkillEffectName.HITTHEMARK)
        {
            ReduceRemainTurn();
        }
    }

    public void OnAttacked()
    {
        if (m_effect.m_effectdata.EffectName == SkillEffectName.IRONWALL || m_effect.m_effectdata.EffectName == SkillEffectName.FLASH)
        {
            ReduceRemainTurn();
        }
    }

    /// <summary>
    /// The absolute flag picks which GetParam mode is used, so callers can run one pass for
    /// absolute and one for relative values.
    /// </summary>
    public void ApplyBuff(ref UnitBase stat, bool absolute)
	{
        bool isCounter = m_buffinfo.m_skillinfo.m_skilldata.SKILL_TYPE == SkillType.COUNTER;
        float value = 0;
        float value1 = 0;
        float value2 = 0;

        // Counter skills apply even with no turns left.
        if (IsValid == true || isCounter == true)
        {
            SkillEffectData effectdata = m_effect.m_effectdata;
		    switch(effectdata.EffectName)
		    {
			    case SkillEffectName.ATKBUFF :
                    value = m_effect.GetParam(0, (int)stat.m_atk, absolute);
                    value1 = m_effect.GetParam(1, (int)stat.m_accuracy, absolute);
                    stat.m_atk += Mathf.CeilToInt(value);
				    stat.m_accuracy += Mathf.CeilToInt(value1);
				    break;

			    case SkillEffectName.DEFBUFF :
                    value = m_effect.GetParam(0, (int)stat.m_maxhp, absolute);
                    value1 = m_effect.GetParam(1, (int)stat.m_def, absolute);
                    value2 = m_effect.GetParam(2, (int)stat.m_evade, absolute);
				    // When the effect's own mode matches this pass, evade and cdef take param 3 as
				    // it is.
				    if (m_effect.IsAbsolute && absolute || m_effect.IsRelative && !absolute)
				    {
					    value2 = m_effect.m_param[3];
				    }
                    
				    stat.m_maxhp += Mathf.CeilToInt(value);
				    stat.m_def += Mathf.CeilToInt(value1);
				    stat.m_evade += Mathf.CeilToInt(value2);
                    stat.m_cdef += Mathf.CeilToInt(value2);
                    break;

			    case SkillEffectName.DEFDEBUFF :
                    value1 = m_effect.GetParam(1, (int)stat.m_def, absolute);
				    stat.m_def -= Mathf.CeilToInt(value1);
				    break;

			    case SkillEffectName.SLOW :
				    // Turn speed changes are applied only in the absolute pass.
				    if (absolute)
				    {
					    if (stat.m_mainturn > 0)
						    stat.m_mainturn += (int)m_effect.m_param[1];
					    if (stat.m_subturn > 0)
						    stat.m_subturn += (int)m_effect.m_param[1];
				    }
				    break;

                case SkillEffectName.HASTE:
                    if (absolute)
				    {
					    if (stat.m_mainturn > 0)
					    {
						    stat.m_mainturn -= (int)m_effect.m_param[0];
						    // Turns never drop below 1: a main turn of 3 with haste 5 gives -2,
						    // raised to 1.
						    if (stat.m_mainturn < 1)
							    stat.m_mainturn = 1;
					    }
					    if (stat.m_subturn > 0)
					    {
						    stat.m_subturn -= (int)m_effect.m_param[0];
						    if (stat.m_subturn < 1)
							    stat.m_subturn = 1;
					    }
				    }
				    break;
			}
        }
	}

	/// <summary>
	/// Returns true only for the first tick this turn of an effect with the given name.
	/// </summary>
	public bool UpdateInterval(SkillEffectName effectname)
	{
		if (m_updated == true)
			return false;

		if (m_effect.m_effectdata.EffectName != effectname)
			return false;

		m_updated = true;
		if (m_remainturn > 0)
			--m_remainturn;

		return true;
	}

    public bool IsValid
    {
        get
        {
			// Leader skill effects stay valid regardless of turns left.
			return (m_remainturn > 0 || m_buffinfo.m_skillinfo.m_skilldata.SKILL_TYPE == SkillType.LEADER);
        }
    }

	private bool IsInterval
	{
		get
		{
			return (m_effect.m_effectdata.EffectName == SkillEffectName.DAMAGE || m_effect.m_effectdata.EffectName == SkillEffectName.DAMAGE_WEAPON || m_effect.m_effectdata.EffectName == SkillEffectName.HEAL);
		}
	}

	private bool IsClass
	{
		get
		{
			return (m_effect.m_effectdata.EffectName == SkillEffectName.IRONWALL || m_effect.m_effectdata.EffectName == SkillEffectName.FLASH || m_effect.m_effectdata.EffectName == SkillEffectName.HITTHEMARK);
		}
	}
}
