/*
 * Plain data for one battle slot, which may hold a unit's state.
 */
using System;
using UnityEngine;

public class BattleSlotState
{
	public BattleSlotType type;
	public Int32 index;
	public Boolean isLocked;
	public String text;
	public BattleUnitState unit;
}
