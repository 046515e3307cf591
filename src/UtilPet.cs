/*
 * Builds the display text for a pet skill description. It splits the localized skill string on
 * '#', keeps the even-numbered segments as literal text, and replaces each odd-numbered segment,
 * which holds a token name, with a value read from the pet's skill, effect and stat data. When
 * previous pet data is supplied, each number is colored green or red depending on whether it
 * improved against the previous value. Self-relative tokens are turned into absolute numbers from
 * pet or player stats. Damage and heal values are scaled by the dungeon's pet power bonus when
 * that bonus is above 100.
 */
using UnityEngine;
using System.Collections.Generic;
using TblData;
using DunGen;

internal static class UtilPet
{
	static Dictionary<string, int> rd;
	/// <summary>
	/// Wraps cur in the green color tag when forced or higher than prev, in the red tag when lower,
	/// and leaves it plain when equal; for example, cur 12 with prev 10 comes out green.
	/// </summary>
	static string GetUpgradedParamStr (int cur, int prev, bool forceupgrade)
	{
		if(forceupgrade || cur > prev)
		{
			return "[00ff00]" + cur.ToString() + "[-]";
		}
		else if (cur < prev)
		{
			return "[ff0000]" + cur.ToString() + "[-]";
		}
		else{
			return cur.ToString();
		}
	}
	/// <summary>
	/// Mirrors GetUpgradedParamStr for cool turns, where lower is better: cur 2 with prev 3 is
	/// green and cur 4 with prev 3 is red. Passing forceupgrade still gives green.
	/// </summary>
	static string GetUpgradedCoolturnStr (int cur, int prev, bool forceupgrade)
	{
		if(forceupgrade || cur < prev)
		{
			return "[00ff00]" + cur.ToString() + "[-]";
		}
		else if (cur > prev)
		{
			return "[ff0000]" + cur.ToString() + "[-]";
		}
		else{
			return cur.ToString();
		}
	}
	
	/// <summary>
	/// p_SkillIndex must be valid in both pets' skill lists. When prevpetdata is null, each
	/// previous value falls back to the current one, so only forceupgrade adds color.
	/// </summary>
	public static string GetSkillDescString (PetData p_PetData, int p_SkillIndex, string str, PetData prevpetdata, bool forceupgrade) 
	{
		string tempstring = DSUtil.OutputString (str, StringTableType.SKILL);
		string [] splitarray = tempstring.Split ('#');
		
		int len = splitarray.Length;
		// "Deals #EFFECT1_1# damage" splits into 3 parts. An unpaired '#' gives an even count, and
		// the string is then returned without substitution.
		if(len % 2 == 0)
			return tempstring;
		
		
		// Treated as a percentage, where 100 or less leaves values unscaled.
		int petpower = DungeonManager.Instance.GetPetPowerUp((int)p_PetData.m_tableid);
		
		SkillInfo skilldata = p_PetData.m_skilllist[p_SkillIndex];
		SkillInfo prevskilldata = null;
		
		if(prevpetdata != null)
		{
			prevskilldata = prevpetdata.m_skilllist[p_SkillIndex];
		}
		
		string resultstring = string.Empty;
		int param = 0;
		int prevparam = 0;
		for (int n = 0; n < len; n++)
		{
			if (n % 2 == 0)
			{
				resultstring += splitarray [n];
				continue;
			}
			switch (splitarray [n])
			{
				
			case "CHAINSKILL1":
				resultstring += skilldata.m_skilldata.STRING_NAME;
				break;
				
			case "CHAINSKILL1_RATE":
				// Integer division by 10 truncates, so a stored rate of 255 displays as 25.
				param = (int)skilldata.m_chainrate / 10;
				prevparam = prevskilldata != null ? (int)prevskilldata.m_chainrate / 10 : param;
				resultstring += GetUpgradedParamStr(param, prevparam, forceupgrade);
				break;
				
			case "COOLTURN":
				param = (int)skilldata.m_skilldata.COOLTURN;
				prevparam = prevskilldata != null ? (int)prevskilldata.m_skilldata.COOLTURN : param;
				resultstring += GetUpgradedCoolturnStr (param, prevparam, forceupgrade);
				break;
				
			case "COUNTER_RATE":
				param = (int)skilldata.m_counterrate / 10;
				prevparam = prevskilldata != null ? (int)prevskilldata.m_counterrate / 10 : param;
				resultstring += GetUpgradedParamStr(param, prevparam, forceupgrade);
				break;
				
			case "EFFECT1_DURATION":
				param = (int)skilldata.m_skilldata.EFFECT[0].Duration;
				prevparam = prevskilldata != null ? (int)prevskilldata.m_skilldata.EFFECT[0].Duration : param;
				resultstring += GetUpgradedParamStr(param, prevparam, forceupgrade);
				break;
				
			case "EFFECT2_DURATION":
				param = (int)skilldata.m_skilldata.EFFECT[1].Duration;
				prevparam = prevskilldata != null ? (int)prevskilldata.m_skilldata.EFFECT[1].Duration : param;
				resultstring += GetUpgradedParamStr(param, prevparam, forceupgrade);
				break;
				
			case "HIT_FX":
				resultstring += skilldata.m_skilldata.HIT_FX.ToString();
				break;
				
			default:
				// This check must come before the plain _SELF_RELATIVE check because that text is
				// a substring of this one. Both must come before the EFFECT branch because every
				// one of these tokens contains "EFFECT".
				if (splitarray [n].Contains("_SELF_RELATIVE_PET"))
				{
					// Stripping the suffix and prefix of "EFFECT2_1_SELF_RELATIVE_PET" leaves
					// "2_1", which becomes effect index 1 and param index 0 after converting from
					// one-based numbers. int.Parse throws if either part is not numeric.
					string [] EFFECTNUMSTRING = splitarray [n].Replace ("_SELF_RELATIVE_PET", string.Empty).Replace ("EFFECT", string.Empty).Split('_') ;
					
					int EFFECTINDEX = int.Parse (EFFECTNUMSTRING [0]) - 1;
					int PARAMINDEX = int.Parse (EFFECTNUMSTRING [1]) - 1;
					
					param = GetFinalEffectValue_Self_Relative (p_PetData, p_SkillIndex, EFFECTINDEX, PARAMINDEX, true);
					prevparam = prevskilldata != null ? GetFinalEffectValue_Self_Relative (prevpetdata, p_SkillIndex, EFFECTINDEX, PARAMINDEX, true) : param;
					
					resultstring += GetUpgradedParamStr(param, prevparam, forceupgrade);
				}
				else
				if (splitarray [n].Contains ("_SELF_RELATIVE"))
				{
					string [] EFFECTNUMSTRING = splitarray [n].Replace ("_SELF_RELATIVE", string.Empty).Replace ("EFFECT", string.Empty).Split('_') ;
					
					int EFFECTINDEX = int.Parse (EFFECTNUMSTRING [0]) - 1;
					int PARAMINDEX = int.Parse (EFFECTNUMSTRING [1]) - 1;
					
					param = GetFinalEffectValue_Self_Relative (p_PetData, p_SkillIndex, EFFECTINDEX, PARAMINDEX, false);
					prevparam = prevskilldata != null ? GetFinalEffectValue_Self_Relative (prevpetdata, p_SkillIndex, EFFECTINDEX, PARAMINDEX, false) : param;
					
					resultstring += GetUpgradedParamStr(param, prevparam, forceupgrade);
				}
				else
				if (splitarray [n].Contains("EFFECT"))
				{
					// "EFFECT1_2" becomes "1_2", which maps to effect index 0 and param index 1.
					string [] EFFECTNUMSTRING = splitarray [n].Replace ("EFFECT", string.Empty).Split('_') ;
					
					int EFFECTINDEX = int.Parse (EFFECTNUMSTRING [0]) - 1;
					int PARAMINDEX = int.Parse (EFFECTNUMSTRING [1]) - 1;
					
					param = (int)skilldata.m_effectlist[EFFECTINDEX].m_param[PARAMINDEX];
					
					if(prevskilldata == null)
					{
						prevparam = param;
					}
					else
					{
						bool prevvaild = false;
						
						if (prevskilldata != null) 
						{
							// The previous skill may have fewer effects or params. A missing value
							// counts as 0, so any positive new value then shows green.
							if(prevskilldata.m_effectlist.Count > EFFECTINDEX)
							if (prevskilldata.m_effectlist [EFFECTINDEX].m_param.Length > PARAMINDEX) 
							{
								prevvaild = true;
							}
						}
					
						if (prevvaild)
						{
							prevparam = (int)prevskilldata.m_effectlist [EFFECTINDEX].m_param [PARAMINDEX];
						}
						else
						{
							prevparam = 0;
						}
					}
					
					
										
					// A damage or heal param of 50 with petpower 120 displays 60 and is forced
					// green. The previous value stays unscaled.
					if(petpower > 100 && CheckBonusEffect (skilldata.m_effectlist[EFFECTINDEX]))
					{
						resultstring += GetUpgradedParamStr (param * petpower / 100, prevparam, true);
					}
					else
					{
						resultstring += GetUpgradedParamStr (param, prevparam, forceupgrade);
					}
				}
				break;
			}
		}
		return resultstring;
	}
	/// <summary>
	/// Returns true only for DAMAGE, FIXEDDAMAGE, HEAL and INSTANT_HEAL, the effect kinds that the
	/// pet power bonus scales.
	/// </summary>
	static bool CheckBonusEffect(SkillEffectInfo effectinfo)
	{
		if (effectinfo.m_effectdata.EffectName == SkillEffectName.DAMAGE) 
		{
			return true;
		}
		
		if (effectinfo.m_effectdata.EffectName == SkillEffectName.FIXEDDAMAGE) 
		{
			return true;
		}
		if (effectinfo.m_effectdata.EffectName == SkillEffectName.HEAL) 
		{
			return true;
		}
		if (effectinfo.m_effectdata.EffectName == SkillEffectName.INSTANT_HEAL) 
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// Builds a new UIStatCalculator on every call and returns its attack value.
	/// </summary>
	static int GetPetPlayerDPT ()
	{
		UIStatCalculator stat = new UIStatCalculator ();
		
		return stat.stat.attack;
	}
	/// <summary>
	/// Returns player attack plus the pet's base attack for damage effects, and 0 for any other
	/// effect kind.
	/// </summary>
	static int GetPetPlayerStat (PetData p_PetData, int p_SkillIndex, int p_EffectIndex, int p_ParamIndex)
	{
		int value = 0;
		
		if (p_PetData.m_skilllist [p_SkillIndex].m_effectlist [p_EffectIndex].m_effectdata.EffectName == SkillEffectName.FIXEDDAMAGE || 
			p_PetData.m_skilllist [p_SkillIndex].m_effectlist [p_EffectIndex].m_effectdata.EffectName == SkillEffectName.DAMAGE)
		{
			value = GetPetPlayerDPT () + (int)p_PetData.m_basestat.m_atk;
		}
		
		return value;
	}
	/// <summary>
	/// Converts the percentage stored in the effect param into an absolute number. With p_IsPet
	/// true it uses the pet's base stats; otherwise it uses player stats, adding player attack to
	/// pet attack for damage. Effect kinds and param indexes not listed here return 0.
	/// </summary>
	static int GetFinalEffectValue_Self_Relative (PetData p_PetData, int p_SkillIndex, int p_EffectIndex, int p_ParamIndex, bool p_IsPet)
	{
		int rate = (int)p_PetData.m_skilllist [p_SkillIndex].m_effectlist [p_EffectIndex].m_param [p_ParamIndex];
		
		int result = 0;
		
		SkillEffectName effectname = p_PetData.m_skilllist[p_SkillIndex].m_effectlist[p_EffectIndex].m_effectdata.EffectName;
		if (effectname == SkillEffectName.DAMAGE || effectname == SkillEffectName.FIXEDDAMAGE) 
		{
			if (p_IsPet) 
			{
				// With attack 80 and rate 150, this gives floor(80 * 1.5) = 120.
				result = Mathf.FloorToInt ((int)p_PetData.m_basestat.m_atk * ((float)rate / 100.0f));
			}
			else
			{
				result = Mathf.FloorToInt ((GetPetPlayerDPT () + (int)p_PetData.m_basestat.m_atk) * ((float)rate / 100.0f));
			}
		}
		else
		if (effectname == SkillEffectName.HEAL || effectname == SkillEffectName.INSTANT_HEAL)
		{
			if (p_IsPet) 
			{
				result = Mathf.FloorToInt ((int)p_PetData.m_basestat.m_maxhp * ((float)rate / 100.0f));
			}
			else
			{
				// The non-pet heal value is based on the player's adjusted max HP rather than the
				// pet's.
				result = Mathf.FloorToInt ((int)PlayerData.Instance.m_adjustedstat.m_maxhp * ((float)rate / 100.0f));
			}
		}
		else
		if (effectname == SkillEffectName.ATKBUFF)
		{
			UnitBase stat;
			
			if (p_IsPet)
				stat = p_PetData.m_basestat;
			else
				stat = PlayerData.Instance.m_adjustedstat;
			
			if (p_ParamIndex == 0)
			{
				// Buffs show the stat after the increase, where param 0 is attack and param 1 is
				// accuracy. Attack 200 with rate 50 gives floor(200 * 1.5) = 300.
				result = Mathf.FloorToInt ((int)stat.m_atk * (1.0f + ((float)rate / 100.0f)));
			}
			else
			if (p_ParamIndex == 1)
			{
				result = Mathf.FloorToInt ((int)stat.m_accuracy * (1.0f + ((float)rate / 100.0f)));
			}
		}
		else
		if (effectname == SkillEffectName.DEFBUFF)
		{
			UnitBase stat;
			
			if (p_IsPet)
				stat = p_PetData.m_basestat;
			else
				stat = PlayerData.Instance.m_adjustedstat;
			
			// Param 0 is max HP, param 1 is defense and param 2 is evade.
			if (p_ParamIndex == 0)
			{
				result = Mathf.FloorToInt ((int)stat.m_maxhp * (1.0f + ((float)rate / 100.0f)));
			}
			else
			if (p_ParamIndex == 1)
			{
				result = Mathf.FloorToInt ((int)stat.m_def * (1.0f + ((float)rate / 100.0f)));
			}
			else
			if (p_ParamIndex == 2)
			{
				result = Mathf.FloorToInt ((int)stat.m_evade * (1.0f + ((float)rate / 100.0f)));
			}
		}
		else
		if (effectname == SkillEffectName.DEFDEBUFF)
		{
			UnitBase stat;
			
			if (p_IsPet)
				stat = p_PetData.m_basestat;
			else
				stat = PlayerData.Instance.m_adjustedstat;
			
			if (p_ParamIndex == 0)
			{
				// Debuffs show the reduced stat: max HP 500 with rate 50 gives floor(500 * 0.5) =
				// 250.
				result = Mathf.FloorToInt ((int)stat.m_maxhp * (1.0f - ((float)rate / 100.0f)));
			}
			else
			if (p_ParamIndex == 1)
			{
				result = Mathf.FloorToInt ((int)stat.m_def * (1.0f - ((float)rate / 100.0f)));
			}
			else
			if (p_ParamIndex == 2)
			{
				result = Mathf.FloorToInt ((int)stat.m_evade * (1.0f - ((float)rate / 100.0f)));
			}
		}
		
		return result;
	}
}
