/*
 * Static battle math: GetMoveDistance converts a tick count on a dungeon floor into meters.
 * ResultAttackType rolls an attack outcome against the defender's stats and, unless the attack was
 * evaded, a shield block that sets a damage reduction rate.
 */
using UnityEngine;

public class ProbabilityCalculation
{
	const int TickMeter = 20;

	const float DefenceRate = 0.7f;
	/// <summary>
	/// Tickが何メートル移動したかを計算する
	/// </summary>
	public static int GetMoveDistance(int Tick, int DungeonFloor)
	{
		// Each floor offsets the count by 50 ticks, and each tick is 20 meters. Example: Tick 120
		// on floor 2 gives (120 - 50) * 20 = 1400.
		int accum = (Tick - (DungeonFloor - 1) * 50) * TickMeter;
		
		return accum;
	}
	/// <summary>
	/// 攻撃タイプの決定
	/// </summary>
	public static BattleEvent ResultAttackType(UnitBase attacker, int level, Unit defencer, out float rate, out int index, bool hit)
	{
		// Rolls on 0 to 999. A crit happens when die >= 1000 - clamp(50 + accuracy - evade, 0,
		// 400). Example: accuracy 30 and evade 10 give 70, so crits occur on 930 and above, a 7%
		// chance. The def window splits into a defence part, die < all, and an evade part up to
		// def. Passing hit zeroes both windows.
		int die = Random.Range(0, 1000);
		int fail = 50 + attacker.m_accuracy - defencer.m_defencestat.m_evade;
		int def = 100 + defencer.m_defencestat.m_evade - attacker.m_accuracy;
		def = Mathf.Clamp(def, 0, 400);
		int all = (int)(def * (1 - defencer.m_evaderate));
		fail = 1000 - Mathf.Clamp(fail, 0, 400);
		if (hit)
		{
			all = 0;
			def = 0;
		}
		BattleEvent event_result = BattleEvent.NormalAttack;
		if (defencer.IsContain(SkillEffectName.SLEEP) || die >= fail)
		{
			event_result = BattleEvent.CriticalAttack;
		}
		else if (!defencer.IsStunOrSleep && !defencer.IsDead)
		{
			if (die < all)
			{
				event_result = BattleEvent.DefenceAttack;
			}
			else if (die < def)
			{
				event_result = BattleEvent.EvadeAttack;
			}
		}
		
		rate = 0.0f;
		index = -1;
		// A block roll under blk turns a DefenceAttack into a NormalAttack. The rate is (dr -
		// (level - 1) * 20) / 1000, clamped from 0.15 up to a cap based on the monster's level or
		// on the shield's required and refine levels. Monsters roll for a block even without a
		// shield.
		if (event_result != BattleEvent.EvadeAttack)
		{
			int blk;
			int dr;
			ItemData shield = defencer.GetShield(level, out blk, out dr, out index);
			if (shield != null || defencer.GetUnitType == UnitType.MonsterEnemy)
			{
				int block = Random.Range(0, 1000);

				if (block < blk)
				{
					rate = (dr - (level - 1) * 20f) / 1000f;
					if (defencer.GetUnitType == UnitType.MonsterEnemy)
					{
						rate = Mathf.Clamp(rate, 0.15f, (dr - ((int)defencer.m_level - 1) * 20f) / 1000f);
					}
					else
					{
						rate = Mathf.Clamp(rate, 0.15f, (dr - ((int)shield.m_RequestLevel - 1 + (int)shield.RefineLevel - 1) * 20f) / 1000f);
					}

					if (event_result == BattleEvent.DefenceAttack)
					{
						event_result = BattleEvent.NormalAttack;
					}
				}
			}
		}
		return event_result;
	}

	public static bool CheckShieldBlockEvent()
	{
		return false;
	}
}
