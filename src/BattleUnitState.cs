/*
 * Plain per-unit display data for battle: texture, level, current and max cooldown and count
 * pairs, animation and input flags, plus pet battle fields.
 */
using System;
using UnityEngine;

public class BattleUnitState
{
	public Texture texture;
	public Int32 level;
	public String limit;
	public Int32 maxCoolTime;
	public Int32 curCoolTime;
	public Int32 maxCount;
	public Int32 curCount;
	public Boolean isAnimating;
	public Boolean isWaitingInput;
	
	/* PET BATTLE */
	public Texture skillicon;
	public Int32 petbonus;
	public DS_ServerClient.ItemGrade itemgrade;
	public bool showpetclassicon;
	public DS_ServerClient.PetClass petclass;
}
