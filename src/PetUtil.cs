/*
 * Maps pet values to display data: a skill slot index becomes a localized slot name, and a pet
 * class becomes the name of a background sprite.
 */
using UnityEngine;
using DS_ServerClient;

public class PetUtil
{
	/// <summary>
	/// Covers slots 0 to 8 only; any other index, such as 9 or -1, returns an empty string instead
	/// of throwing.
	/// </summary>
	public static string GetSkillSlotName(int i)
	{
		switch (i)
		{
		//chain 1~3
		case 0: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_CHAIN1);
		case 1: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_CHAIN2);
		case 2: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_CHAIN3);
		//class 1~3
		case 3: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_CLASS1);
		case 4: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_CLASS2);
		case 5: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_CLASS3);
		//counter
		case 6: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_COUNTER);
		//passive 1~2
		case 7: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_PASSIVE1);
		case 8: return DSStr.Get(DSStrID.STR_SKILLSLOTNAME_PASSIVE2);

		default: return string.Empty;
		}
	}

	/// <summary>
	/// ROG and MAG each have their own sprite; every other class value falls through to the war
	/// sprite.
	/// </summary>
	public static string GetPetClassBGSpriteName(PetClass petclass)
	{
		if (petclass == PetClass.ROG)
		{
			return "img_class_rog_001";
		}
		else if (petclass == PetClass.MAG)
		{
			return "img_class_mag_001";
		}
		else
		{
			return "img_class_war_001";
		}
	}
}
