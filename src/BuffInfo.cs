/*
 * Groups all the effects that one skill places on one target and passes turn, attack and stat
 * events to each of them. SetBuff creates one BuffEffectInfo per skill effect, and UpdateInterval
 * sums their per-turn ticks into a single damage or heal on the target. Delete ends every effect
 * that still has turns left.
 */
using UnityEngine;
using System.Collections.Generic;


public class BuffInfo
{
    public SkillInfo        m_skillinfo;
	private Unit			m_target;
    public List<BuffEffectInfo> m_effectlist = new List<BuffEffectInfo>();
    

    public BuffInfo()
    {

    }

    public BuffInfo(SkillInfo info, UnitBase skilluser, UnitBase weaponstat, Unit target)
    {
        SetBuff(info, skilluser, weaponstat, target, false, 1f);
    }

    /// <summary>
    /// Returns true if any effect was resisted; resisted effects are still kept in the list, with
    /// zero turns.
    /// </summary>
    public bool SetBuff(SkillInfo info, UnitBase skilluser, UnitBase weaponstat, Unit target, bool hitthemark, float multiplier)
    {
        m_skillinfo = info;
		m_target = target;
        bool immune = false;
        foreach (SkillEffectInfo skilleffect in info.m_effectlist)
        {
			// Effects marked party-disabled are left out when the target is a party member.
			if (target.GetUnitType == UnitType.PartyMember && skilleffect.IsPartyDisable)
				continue;

            BuffEffectInfo effectdata = new BuffEffectInfo();
            if (effectdata.SetInfo(this, skilleffect, skilluser, weaponstat, target, info.IsLongestEffect(skilleffect), hitthemark, multiplier) == true)
                immune = true;

            m_effectlist.Add(effectdata);
        }

		return immune;
    }

    public void StartTurn()
    {
		foreach (BuffEffectInfo buffeffect in m_effectlist)
		{
			buffeffect.StartTurn();
		}
    }

    public void OnAttack()
    {
        foreach (BuffEffectInfo buffeffect in m_effectlist)
        {
            buffeffect.OnAttack();
        }
    }

    public void OnAttacked()
    {
        foreach (BuffEffectInfo buffeffect in m_effectlist)
        {
            buffeffect.OnAttacked();
        }
    }

	public bool IsValid
	{
		get
		{
			// Counter skills never count as an active buff, although ApplyBuff still applies their
			// effects.
			if (m_skillinfo.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
				return false;

			foreach (BuffEffectInfo buffeffect in m_effectlist)
			{
				if (buffeffect.IsValid == true)
					return true;
			}

			return false;
		}
	}

    public bool IsContain(SkillEffectName name)
    {
        foreach (BuffEffectInfo buffeffect in m_effectlist)
        {
            if (buffeffect.IsValid == true && buffeffect.m_effect.m_effectdata.EffectName == name)
                return true;
        }

        return false;
    }

    public void ApplyBuff(ref UnitBase stat, bool absolute = false)
    {
        foreach (BuffEffectInfo buffeffect in m_effectlist)
        {            
            buffeffect.ApplyBuff(ref stat, absolute);
        }
    }

	public bool UpdateInterval(SkillEffectName effectname)
	{
        bool ret = false;
        int damage = 0;
        float val = 0f;

		foreach (BuffEffectInfo buffeffect in m_effectlist)
		{
            // Each tick deals total / duration, rounded up and at least 1: a total of 250 over 3
            // turns gives 84 a turn, a total of 2 over 5 turns gives 1.
            int num = (int)buffeffect.m_effect.m_effectdata.Duration;
			if (buffeffect.UpdateInterval(effectname) == true)
			{
                val = (float)buffeffect.m_totalamount / num;

                if (val < 1f)
                    val = 1f;

                damage += Mathf.CeilToInt(val);

				ret = true;
			}
		}

		if (ret == true)
		{
			if (effectname == SkillEffectName.DAMAGE || effectname == SkillEffectName.DAMAGE_WEAPON)
			{
                m_target.AttackedByInterval(damage);
				m_target.PlayVoice(VoiceType.DotHit);

                // Only damage on enemy units is added to the dungeon's running total and its
                // display.
                if (m_target.GetUnitType == UnitType.MonsterEnemy || m_target.GetUnitType == UnitType.PCEnemy) {
                    DungeonManager.Instance.m_totalattack += damage;
                    UIDungeon.UpdateTotalDamage();
                }
			}
			else if (effectname == SkillEffectName.HEAL)
			{
                m_target.Heal(damage);
			}

			EffectLayer.Instance.AddEffect(m_skillinfo.m_skilldata.INTERVAL_FX, m_target.m_center.x, m_target.m_center.y, 0f);
			// A kill by the tick also plays the hit-blow effect.
			if (m_target.IsDead == true)
				EffectLayer.Instance.AddEffect("FX_HIT_BLOW_01", m_target.m_center.x, m_target.m_center.y, 0f);
		}

		return ret;
	}

	public void Delete()
	{
        for (int i = 0; i < m_effectlist.Count; ++i)
        {
			BuffEffectInfo buffeffect = m_effectlist[i];
			// Only effects still running are reverted, so already expired ones are not undone a
			// second time.
			if (buffeffect.m_remainturn > 0)
			{
				buffeffect.m_remainturn = 0;
				buffeffect.Delete();
			}
        }
	}
}
