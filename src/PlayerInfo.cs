/*
 * Builds and shows the player's status panel: level, currency, HP, experience, stamina, combat
 * stats and, in dungeons, the kick-gold and battle counters. UIPlayerStat is a value bundle of
 * stats that can be added or subtracted field by field. PlayerInfo looks up its NGUI child widgets
 * once in Awake and fills them in OnUserDataChanged from a UserData object, a fresh
 * UIStatCalculator and DungeonManager. That refresh runs on enable and whenever other code sets
 * the static dirty flag. The static statAdd offset tints the displayed stats to preview a change.
 */
using System.Collections.Generic;

using UnityEngine;

using Object = UnityEngine.Object;

/// <summary>
/// Value type, so assignment and passing copy every field; Clone and the operators always return
/// new instances.
/// </summary>
public struct UIPlayerStat
{
	public int attack;
	public int defence;
	public int accuracy;
	public int evade;
	public int boostLight;
	public int boostNeutral;
	public int boostDark;
	public int hp;
	public int level;
	public float expRatio;

	/// <summary>
	/// The e-prefixed fields hold the stats after equipment; PlayerInfo compares them against the
	/// base fields.
	/// </summary>
	public int ehp;
	public int eattack;
	public int edefence;
	public int eaccuracy;
	public int eevade;

	/// <summary>
	/// The p-prefixed fields hold the stats with the temporary pet party, compared the same way as
	/// the e-prefixed set.
	/// </summary>
	public int php;
	public int pattack;
	public int pdefence;
	public int paccuracy;
	public int pevade;

	public int rubit;
	public int stamina;

	public UIPlayerStat(int _attack, int _defence, int _accuracy, int _evade, int _boostLight, int _boostNeutral, int _boostDark,
	                    int _hp, int _level, float _expRatio, int _rubit, int _stamina)
	{
		attack = _attack;
		defence = _defence;
		accuracy = _accuracy;
		evade = _evade;

		boostLight = _boostLight;
		boostNeutral = _boostNeutral;
		boostDark = _boostDark;

		hp = _hp;
		level = _level;
		expRatio = _expRatio;

		// Both comparison sets start equal to the base values, so a fresh stat shows no difference
		// until something overwrites them.
		php = ehp = hp;
		pattack = eattack = attack;
		pdefence = edefence = defence;
		paccuracy = eaccuracy = accuracy;
		pevade = eevade = evade;

		rubit = _rubit;
		stamina = _stamina;
	}
	
	/// <summary>
	/// Runs a full stat calculation and returns an independent copy of its result.
	/// </summary>
	public static UIPlayerStat Capture()
	{
		UIStatCalculator stat = new UIStatCalculator();
		return stat.stat.Clone();
	}
	
	public void Clear()
	{
		this.attack = 0;
		this.defence = 0;
		this.accuracy = 0;
		this.evade = 0;

		this.boostLight = 0;
		this.boostNeutral = 0;
		this.boostDark = 0;

		this.hp = 0;
		this.level = 0;
		this.expRatio = 0;

		this.rubit = 0;
		this.stamina = 0;
	}
	
	/// <summary>
	/// Rebuilds through the constructor, so the copy's e- and p-prefixed fields are reset to its
	/// base values.
	/// </summary>
	public UIPlayerStat Clone()
	{
		return new UIPlayerStat( attack, defence, accuracy, evade, boostLight, boostNeutral, boostDark, hp, level, expRatio, rubit, stamina);
	}
	
	/// <summary>
	/// Stats add field by field, but rubit and stamina are taken from s1 alone. For example, rubit
	/// 10 plus rubit 5 gives rubit 10.
	/// </summary>
	public static UIPlayerStat operator +(UIPlayerStat s1, UIPlayerStat s2)
	{
		return new UIPlayerStat(s1.attack        + s2.attack,
		                        s1.defence       + s2.defence,
		                        s1.accuracy      + s2.accuracy,
		                        s1.evade         + s2.evade,
		                        s1.boostLight    + s2.boostLight,
		                        s1.boostNeutral  + s2.boostNeutral,
		                        s1.boostDark     + s2.boostDark,
		                        s1.hp            + s2.hp,
		                        s1.level         + s2.level,
		                        s1.expRatio      + s2.expRatio, 
		                        s1.rubit, 
		                        s1.stamina);
	}

	/// <summary>
	/// Subtraction mirrors addition: rubit and stamina again come from s1 unchanged.
	/// </summary>
	public static UIPlayerStat operator -(UIPlayerStat s1, UIPlayerStat s2)
	{	
		return new UIPlayerStat(s1.attack        - s2.attack,
		                        s1.defence       - s2.defence,
		                        s1.accuracy      - s2.accuracy,
		                        s1.evade         - s2.evade,
		                        s1.boostLight    - s2.boostLight,
		                        s1.boostNeutral  - s2.boostNeutral,
		                        s1.boostDark     - s2.boostDark,
		                        s1.hp            - s2.hp,
		                        s1.level         - s2.level,
		                        s1.expRatio      - s2.expRatio, 
		                        s1.rubit, 
		                        s1.stamina);
	}
}

public class PlayerInfo : MonoBehaviour
{
	/// <summary>
	/// A display offset added to the shown HP, attack, defence, accuracy and evade. A positive part
	/// is shown green and a negative part red.
	/// </summary>
	public static UIPlayerStat	statAdd;
	/// <summary>
	/// Shared by every PlayerInfo instance. Whichever instance's Update sees it first refreshes and
	/// clears it.
	/// </summary>
	public static bool dirty = false;

	UILabel level;
	UILabel magicStone;
	UILabel rubit;
	UILabel gainedRubit;
	UISlider hpBar;
	UILabel hp;
	UILabel hpMax;
	UILabel hpMaxAdj;
	UILabel HPMaxHP;
	UILabel nameLabel;
	UILabel xp;
	UISlider xpBar;
	UILabel xpRemain;
	UILabel ap;
	UISlider apBar;
	UILabel recharge;
	UILabel attack;
	UILabel defence;
	UILabel accuracy;
	UILabel evade;
	UITexture image;

	UILabel kick;
	UILabel BattleCount;
	UILabel BattlePoint;

	UISprite m_hpshadow;
	UILabel equip_hpMax;
	UILabel equip_attack;
	UILabel equip_defence;
	UILabel equip_accuracy;
	UILabel equip_evade;
	UILabel m_powerRank;
	UILabel m_PetEquippowerRank;
	UIPCIcon PCIcon;

	UILabel petequip_hpMax;
	UILabel petequip_attack;
	UILabel petequip_defence;
	UILabel petequip_accuracy;
	UILabel petequip_evade;

	/// <summary>
	/// A child that is absent leaves its field null. Every later use checks for null, so one prefab
	/// can show any subset of these widgets.
	/// </summary>
	void Awake()
	{
		this.level        = DSUtil.FindChild<UILabel>    (gameObject, "Level");
		this.magicStone   = DSUtil.FindChild<UILabel>    (gameObject, "MagicStone");
		this.rubit        = DSUtil.FindChild<UILabel>    (gameObject, "Rubit");
		this.gainedRubit  = DSUtil.FindChild<UILabel>    (gameObject, "GainedRubit");
		this.hpBar        = DSUtil.FindChild<UISlider>   (gameObject, "HPBar");
		this.hp	          = DSUtil.FindChild<UILabel>    (gameObject, "HP");
		
		this.hpMax        = DSUtil.FindChild<UILabel>    (gameObject, "HPMax");
		this.hpMaxAdj     = DSUtil.FindChild<UILabel>    (gameObject, "HPMaxAdj");
		this.HPMaxHP      = DSUtil.FindChild<UILabel>    (gameObject, "HPMaxHP");
		this.nameLabel    = DSUtil.FindChild<UILabel>    (gameObject, "Name");
		
		this.xp           = DSUtil.FindChild<UILabel>    (gameObject, "XP");
		this.xpRemain     = DSUtil.FindChild<UILabel>    (gameObject, "XPRemain");
		this.xpBar        = DSUtil.FindChild<UISlider>   (gameObject, "XPBar");
		
		this.ap           = DSUtil.FindChild<UILabel>    (gameObject, "AP");
		this.apBar        = DSUtil.FindChild<UISlider>   (gameObject, "APBar");
		this.recharge     = DSUtil.FindChild<UILabel>    (gameObject, "Recharge");
		
		this.attack       = DSUtil.FindChild<UILabel>    (gameObject, "Attack");
		this.defence      = DSUtil.FindChild<UILabel>    (gameObject, "Defence");
		this.accuracy     = DSUtil.FindChild<UILabel>    (gameObject, "Accuracy");
		this.evade        = DSUtil.FindChild<UILabel>    (gameObject, "Evade");
		this.image        = DSUtil.FindChild<UITexture>  (gameObject, "Image");
		this.kick         = DSUtil.FindChild<UILabel>  (gameObject, "Kick");
		this.BattleCount  = DSUtil.FindChild<UILabel>  (gameObject, "BattleCount");
		this.BattlePoint  = DSUtil.FindChild<UILabel>  (gameObject, "BattlePoint");

		this.m_hpshadow = DSUtil.FindChild<UISprite>  (gameObject, "hpshadow");
		this.equip_hpMax  = DSUtil.FindChild<UILabel>  (gameObject, "EquipHPMax");
		this.equip_attack = DSUtil.FindChild<UILabel>  (gameObject, "EquipAttack");
		this.equip_defence   = DSUtil.FindChild<UILabel>  (gameObject, "EquipDefence");
		this.equip_accuracy  = DSUtil.FindChild<UILabel>  (gameObject, "EquipAccuracy");
		this.equip_evade  = DSUtil.FindChild<UILabel>  (gameObject, "EquipEvade");
		this.m_powerRank = DSUtil.FindChild<UILabel>(gameObject, "powerRank");
		this.m_PetEquippowerRank = DSUtil.FindChild<UILabel>(gameObject, "PetEquippowerRank");

		this.petequip_hpMax  = DSUtil.FindChild<UILabel>  (gameObject, "PetEquipHPMax");
		this.petequip_attack = DSUtil.FindChild<UILabel>  (gameObject, "PetEquipAttack");
		this.petequip_defence   = DSUtil.FindChild<UILabel>  (gameObject, "PetEquipDefence");
		this.petequip_accuracy  = DSUtil.FindChild<UILabel>  (gameObject, "PetEquipAccuracy");
		this.petequip_evade  = DSUtil.FindChild<UILabel>  (gameObject, "PetEquipEvade");

		GameObject PCIconRoot = DSUtil.FindChild(gameObject, "PCIconRoot");
		// The icon prefab is created only when the panel has a PCIconRoot child, and at most once
		// per instance. It is parented with identity transform so it sits exactly at the root.
		if(PCIconRoot != null && PCIcon == null)
		{
			GameObject pref = Resources.Load("UI/Prefab/PCIcon") as GameObject;
			GameObject go = Instantiate(pref) as GameObject;
			go.transform.parent = PCIconRoot.transform;
			go.transform.localPosition = new Vector3(0,0,0);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;

			PCIcon = go.GetComponent<UIPCIcon>();
		}

		if (xpBar != null)
			xpBar.value = 0;
	}
	
	void OnEnable()
	{
		OnUserDataChanged(PlayerData.Instance);
	}
	
	/// <summary>
	/// Defers refresh requests to the next frame. It also keeps the HP shadow sprite the same width
	/// as the HP text label each frame.
	/// </summary>
	void Update () 
	{
		if (dirty)
		{
			OnUserDataChanged(PlayerData.Instance);
			dirty = false;
		}

		if(m_hpshadow != null && HPMaxHP != null)
		{
			m_hpshadow.width = HPMaxHP.width;
		}
	}

	/// <summary>
	/// Updates only the stamina widgets. The text reads PlayerData.Instance, while the bar and
	/// timer read the passed data.
	/// </summary>
	public void OnAPTimeChanged(UserData data)
	{
		if (ap != null)
		{
			UILabelFormat.Format(ap, PlayerData.Instance.m_Stamina, PlayerData.Instance.MaxStamina);
		}
		
		if (apBar != null)
		{
			// Division is skipped when the maximum is 0, so the bar then shows empty instead of
			// NaN.
			float val = data.MaxStamina > 0 ? (data.m_Stamina) * 1.0f / data.MaxStamina : 0;
			apBar.value = val;
		}
		
		if (recharge != null)
		{
			if (data.RemainTimeOfStaminaRegen == 0)
			{
				recharge.text = "0:00";
			}								             
			else
			{
				// Seconds are split into minutes and zero-padded seconds. For example, 125 gives
				// "2:05".
				recharge.text = string.Format("{0}:{1:00}", (data.RemainTimeOfStaminaRegen / 60), (data.RemainTimeOfStaminaRegen % 60));
			}
		}
	}
	
	public void OnUserDataChanged(UserData data)
	{
		// With no user data or no DungeonManager, nothing is updated, because later steps read
		// both.
		if (data == null || DungeonManager.Instance == null) return;
		
		// A new calculator is created on each refresh, so the stats shown always reflect the
		// current equipment.
		UIStatCalculator stat = new UIStatCalculator();

		if (level != null)
		{
			level.text = data.m_level.ToString();
		}

		if (magicStone != null)
		{
			UILabelFormat.Format(magicStone, (int)data.MagicStoneTotal);
		}

		if (rubit != null)
		{
			UILabelFormat.Format(rubit, (int)data.Rubit);	
		}

		if (gainedRubit != null)
		{
			UILabelFormat.Format(gainedRubit, (int)DungeonManager.Instance.m_gainedrubit);
		}

		// The HP bar animates over 0.2 seconds to current/max. For example, 30 of 120 HP tweens to
		// 0.25; a max of 0 skips the bar.
		if (hpBar != null && data.m_adjustedstat.m_maxhp > 0)
		{
			float val = (data.m_hp * 1.0f) / (data.m_adjustedstat.m_maxhp);
			TweenHealthBar.Begin(hpBar, 0.2f, val);
		}
		
		if (hp != null)
		{
			TweenCounter.Begin(hp, 0.2f, data.m_hp);
		}
		
		if (hpMax != null)
		{
			SetStatText(hpMax, stat.stat.hp, statAdd.hp);
		}

		if (hpMaxAdj != null)
		{
			TweenCounter.Begin(hpMaxAdj, 0.2f, data.m_adjustedstat.m_maxhp);
		}

		if(HPMaxHP != null)
		{
			TweenCounter.Begin(HPMaxHP, 0.2f, data.m_hp, data.m_adjustedstat.m_maxhp);
		}

		if (nameLabel != null)
		{
			nameLabel.text = data.m_name;
		}

		if (xp != null)
		{
			UILabelFormat.Format(xp, data.EXP);	
		}

		if (xpRemain != null)
		{
			// Shows the experience still needed. For example, MaxEXP 500 with EXP 320 gives 180.
			UILabelFormat.Format(xpRemain, (int)data.MaxEXP - (int)data.EXP);
		}

		if (xpBar != null)
		{
			float val = data.MaxEXP > 0 ? (data.EXP) * 1.0f / data.MaxEXP : 0;
			xpBar.value = val;		
		}

		if (ap != null)
		{
			UILabelFormat.Format(ap, PlayerData.Instance.m_Stamina, PlayerData.Instance.MaxStamina);
		}
		
		if (apBar != null)
		{
			float val = data.MaxStamina > 0 ? (data.m_Stamina) * 1.0f / data.MaxStamina : 0;
			apBar.value = val;
		}
		
		if (recharge != null)
		{
			if (data.RemainTimeOfStaminaRegen == 0)
			{
				recharge.text = "0:00";
			} 
			else
			{
				recharge.text = string.Format("{0}:{1:00}", (data.RemainTimeOfStaminaRegen / 60), (data.RemainTimeOfStaminaRegen % 60));
			}
		}

		SetStatText(attack,   stat.stat.attack,   statAdd.attack);
		// Defence and evade come from the player's adjusted stats, while attack and accuracy come
		// from the calculator.
		SetStatText(defence,  (int)data.m_adjustedstat.m_def,  statAdd.defence);
		SetStatText(accuracy, stat.stat.accuracy, statAdd.accuracy);
		SetStatText(evade,    (int)data.m_adjustedstat.m_evade,   statAdd.evade);
		
		// The other equipment labels are refreshed only when the HP one exists. Each one shows the
		// equipped value beside the base value.
		if (equip_hpMax != null) 
		{
			SetEquipStatText(equip_hpMax, stat.stat.ehp, stat.stat.hp);
			
			if (equip_attack != null) {
				SetEquipStatText(equip_attack, stat.stat.eattack, stat.stat.attack);
			}
			
			if (equip_defence != null) {
				SetEquipStatText(equip_defence, stat.stat.edefence, stat.stat.defence);
			}
			
			if (equip_accuracy != null) {
				SetEquipStatText(equip_accuracy, stat.stat.eaccuracy, stat.stat.accuracy);
			}
			
			if (equip_evade != null) {
				SetEquipStatText(equip_evade, stat.stat.eevade, stat.stat.evade);
			}
		}

		// Same layout as the equipment block, comparing the pet-party values against the base
		// values.
		if (petequip_hpMax != null) 
		{
			SetEquipStatText(petequip_hpMax, stat.stat.php, stat.stat.hp);
			
			if (petequip_attack != null) {
				SetEquipStatText(petequip_attack, stat.stat.pattack, stat.stat.attack);
			}
			
			if (petequip_defence != null) {
				SetEquipStatText(petequip_defence, stat.stat.pdefence, stat.stat.defence);
			}
			
			if (petequip_accuracy != null) {
				SetEquipStatText(petequip_accuracy, stat.stat.paccuracy, stat.stat.accuracy);
			}
			
			if (petequip_evade != null) {
				SetEquipStatText(petequip_evade, stat.stat.pevade, stat.stat.evade);
			}
		}

		if (m_powerRank != null) 
		{
			// The localized format string receives the rank through its first placeholder.
			m_powerRank.text = string.Format (DSUtil.OutputString("STR_UI_DUNGEON_STAGE_POPUP_STAGE_INFO_TARGET_RANK", StringTableType.UI), PlayerData.Instance.GetPowerRank());
		}
		if (m_PetEquippowerRank != null) 
		{
			m_PetEquippowerRank.text = string.Format (DSUtil.OutputString("STR_UI_DUNGEON_STAGE_POPUP_STAGE_INFO_TARGET_RANK", StringTableType.UI), GetTempPartyPowerRank());
		}
		
		if (image != null)
		{
			Texture icon = null;
			// An empty texture name skips loading. If loading fails, the previous texture stays on
			// screen.
			if (!string.IsNullOrEmpty (data.m_texture)) {
				icon = ResourceMgr.Instance.LoadData(data.m_texture, ResourceType.MONSTER_ICON) as Texture;
			}
			if (icon)
			{
				image.mainTexture = icon;
				image.MakePixelPerfect();
				image.MarkAsChanged();
			}
		}

		if(PCIcon)
		{
			PCIcon.SetImage(data.m_texture);
			// The class badge of the PC icon is always hidden here.
			PCIcon.ClassIcon.gameObject.SetActive(false);
		}

		if (kick) { 
			// Clamps the total to at least 1 so the ratio below never divides by zero.
			if( DungeonManager.Instance.m_totalkickcount < 1)	{
				DungeonManager.Instance.m_totalkickcount = 1;
			}

			int gold = 0;
			if(DungeonManager.Instance.IsNormal || DungeonManager.Instance.IsRaid) {
				// Gold is kicks/total × stage gold × level kick bonus / 100, truncated. For
				// example, 3 of 4 kicks, gold 200 and bonus 50 give 0.75 × 200 × 50 / 100 = 75.
				// Outside normal or raid dungeons it stays 0.
				gold = (int)((double)DungeonManager.Instance.m_kickcount / (double)DungeonManager.Instance.m_totalkickcount * (int)DungeonManager.Instance.m_stagetabledata.GOLD * (int)DSTableDB.PC_Level_Up.rowsByLEVEL[(int)DungeonManager.Instance.m_stagetabledata.LEVEL].KICK_BONUS / 100.0);
			}

			UILabelFormat.Format(kick,  gold);
		}
		if (BattlePoint) {
			UILabelFormat.Format(BattlePoint,  DungeonManager.Instance.BattlePoint);
		}
		if (BattleCount) {
			UILabelFormat.Format(BattleCount,  DungeonManager.Instance.BattleCount);
		}
		
	}

	/// <summary>
	/// Ranks the player's level and equipment together with the pets of the temporary party group.
	/// </summary>
	public string GetTempPartyPowerRank(){
		
		List<PetData> pdlist = new List<PetData> ();
		for (int i = 0; i < 6; i++) {
			// Each group occupies six consecutive slots, so group 2 reads indices 12 to 17. Slots
			// with no pet data are skipped.
			PetData pd = PlayerData.Instance.GetPetData (UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup*6+i]);
			if (pd == null) continue;
			pdlist.Add (pd);
		}

		return DSUtil.GetPowerRank ((int)PlayerData.Instance.m_level, PlayerData.Instance.equipitemlist, pdlist);
	}

	/// <summary>
	/// A non-zero offset shows the sum, wrapped in an NGUI colour tag that "[-]" closes. For
	/// example, 100 with +15 gives green 115.
	/// </summary>
	void SetStatText(UILabel label, int val, int offset)
	{
		if (label == null) return;

		if (offset > 0)			UILabelFormat.Format(label, "[00ff00]" + (val + offset) + "[-]");
		else if (offset < 0)	UILabelFormat.Format(label, "[ff0000]" + (val + offset) + "[-]");
		else					UILabelFormat.Format(label, val);
	}

	/// <summary>
	/// The previous value is always shown plainly; the new value is green when higher and red when
	/// lower. For example, 100 then 90 shows a red 90.
	/// </summary>
	void SetEquipStatText(UILabel label, int prev, int after)
	{
		if (label == null) return;
		
		if (after > prev)		UILabelFormat.Format(label, prev.ToString(), "[00ff00]" + after + "[-]");
		else if (after < prev)	UILabelFormat.Format(label, prev.ToString(), "[ff0000]" + after + "[-]");
		else					UILabelFormat.Format(label, prev.ToString(), after.ToString());
	}
}
