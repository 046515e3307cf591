/*
 * Pops a battle-event label up and down, then removes it. SetText picks the label's sprite from
 * the event and a blue or red background from whether the side is friendly. Update bounces the
 * label during the first half of its 0.5-second life, holds it at rest for the second half, and
 * destroys the object when time runs out.
 */
using System;
using UnityEngine;

public class BattleText : MonoBehaviour
{
	private float m_duration = 0.5f;

	private float m_timetodelete;

	public UISprite m_body;

	public UISprite m_bg;

	private void Start()
	{
		// Counts down from the full duration; Update compares it against half to split the bounce
		// phase from the rest phase.
		m_timetodelete = m_duration;
	}

	private void Update()
	{
		m_timetodelete -= Time.deltaTime;
		float half = m_duration / 2f;
		if (m_timetodelete > half)
		{
			// ratio runs from 1 down to 0 over the first half; with the 0.5 s duration, at 0.375 s
			// left ratio is (0.375 - 0.25) / 0.25 = 0.5, so sin(π·0.5) lifts the label the full 50
			// units.
			float ratio = (m_timetodelete - half) / half;
			m_body.transform.localPosition = new Vector3(0f, Mathf.Sin(ratio * (float)Math.PI) * 50f, 0f);
		}
		else
		{
			m_body.transform.localPosition = Vector3.zero;
		}
		if (m_timetodelete <= 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Maps each event to one sprite name; an event not listed keeps the body's current sprite,
	/// while the background is still set.
	/// </summary>
	public void SetText(BattleEvent battleevent, bool friendly)
	{
		if (battleevent == BattleEvent.CriticalAttack)
		{
			m_body.spriteName = "img_text_Critical_001";
		}
		else if (battleevent == BattleEvent.DefenceAttack)
		{
			m_body.spriteName = "img_text_Guard_001";
		}
		else if (battleevent == BattleEvent.ShieldDefence)
		{
			m_body.spriteName = "img_text_Shieldguard_001";
		}
		else if (battleevent == BattleEvent.EvadeAttack)
		{
			m_body.spriteName = "img_text_miss_002";
		}
		else if (battleevent == BattleEvent.AbnormalResist)
		{
			m_body.spriteName = "img_text_resist_001";
		}
		else if (battleevent == BattleEvent.ATKBUFF)
		{
			m_body.spriteName = "img_text_ATKBuff_001";
		}
		else if (battleevent == BattleEvent.DEFBUFF)
		{
			m_body.spriteName = "img_text_DEFBuff_001";
		}
		else if (battleevent == BattleEvent.DEFDEBUFF)
		{
			m_body.spriteName = "img_text_DEFDebuff_001";
		}
		else if (battleevent == BattleEvent.HEAL)
		{
			m_body.spriteName = "img_text_Heal_001";
		}
		else if (battleevent == BattleEvent.HASTE)
		{
			m_body.spriteName = "img_text_Haste_001";
		}
		else if (battleevent == BattleEvent.SLOW)
		{
			m_body.spriteName = "img_text_Slow_001";
		}
		else if (battleevent == BattleEvent.SLEEP)
		{
			m_body.spriteName = "img_text_Sleep_001";
		}
		else if (battleevent == BattleEvent.STUN)
		{
			m_body.spriteName = "img_text_Stun_001";
		}
		else if (battleevent == BattleEvent.DoubleAttack)
		{
			m_body.spriteName = "img_text_Doubleattack_01";
		}
		else if (battleevent == BattleEvent.GuardBreak)
		{
			m_body.spriteName = "img_text_Shieldguard_002";
		}
		else if (battleevent == BattleEvent.DoubleAttackUp)
		{
			m_body.spriteName = "img_text_atkbuff_double_atk_001";
		}
		else if (battleevent == BattleEvent.DmgUp)
		{
			m_body.spriteName = "img_text_dmg_buff_001";
		}
		else if (battleevent == BattleEvent.HpUp)
		{
			m_body.spriteName = "img_text_hp_buff_001";
		}
		else if (battleevent == BattleEvent.CtReset)
		{
			m_body.spriteName = "img_text_initialize_coolturn_001";
		}
		else if (battleevent == BattleEvent.CtFull)
		{
			m_body.spriteName = "img_text_reduce_coolturn_001";
		}
		else if (battleevent == BattleEvent.ResistUp)
		{
			m_body.spriteName = "img_text_resist_buff_001";
		}
		else if (battleevent == BattleEvent.Purify)
		{
			m_body.spriteName = "img_text_Purify";
		}
		else if (battleevent == BattleEvent.DOT_POISON)
		{
			m_body.spriteName = "img_text_DoT_Poison";
		}
		else if (battleevent == BattleEvent.DOT_BURN)
		{
			m_body.spriteName = "img_text_DoT_Burn";
		}
		else if (battleevent == BattleEvent.DOT_FREEZE)
		{
			m_body.spriteName = "img_text_DoT_Freeze";
		}
		// Blue background for the friendly side, red otherwise.
		if (friendly)
		{
			m_bg.spriteName = "img_text_bg_blue_001";
		}
		else
		{
			m_bg.spriteName = "img_text_bg_red_001";
		}
		// Resizes the body widget to the native pixel size of whichever sprite was just chosen.
		m_body.MakePixelPerfect();
	}
}
