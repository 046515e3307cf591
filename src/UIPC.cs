/*
 * Holds the displayable stats of a character: either the local player, kept in a shared instance
 * that UpdatePlayer refreshes, or another user loaded from friend packets. Each loader fills items
 * and pets and then calls UpdateStats, which reads base values for the level and adds equipment,
 * pet and passive bonuses. The formulas read items by position (0 main, 1 sub weapon or shield, 2
 * head, 3 body, 4 hand, 5 foot), so at least six entries must exist. Every stat passes through
 * ApplyPassive last.
 */
using System;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.SCPacket;

public class UIPC
{
    /// <summary>
    /// UpdatePlayer refills and returns this same object each time, so use Clone when a snapshot
    /// must outlive the next refresh.
    /// </summary>
    public static UIPC player = new UIPC();

	public string						name;
	public long							userID;
	public int							level;
	public int							hp;
	public int							attack;
	public int							defence;
	public int							accuracy;
	public int							evade;
	public int							exp;
	public int							expMax;
	public string						rank;
	public string						memo;	// for friend
	public DateTime						lastLoginTime;
	public DS_ServerClient.UserRelation	relation;

	public List<ItemData>				items = new List<ItemData>();
	public List<PetData>				pets = new List<PetData>();

	public string						textureName = string.Empty;
    /// <summary>
    /// Passed to each BuffInfo in ApplyPassive. Only UpdatePlayer fills it, and Clone leaves it,
    /// like rank, at its default.
    /// </summary>
    public PlayerData m_unit = new PlayerData();

    // copy LocalUser stat to UIPC
    public static UIPC UpdatePlayer()
    {
        var user = PlayerData.Instance;
        var player = UIPC.player;

		player.textureName = user.m_texture;

		player.items.Clear();
		player.items.Add(user.EquipItem[0]);
		player.items.Add(user.EquipItem[1]);
		player.items.Add(user.EquipItem[2]);
		player.items.Add(user.EquipItem[3]);
		player.items.Add(user.EquipItem[4]);
		player.items.Add(user.EquipItem[5]);

		player.items.Add(user.EquipConsumeItem[0]);
		player.items.Add(user.EquipConsumeItem[1]);
		player.items.Add(user.EquipConsumeItem[2]);
		player.items.Add(user.EquipConsumeItem[3]);
		player.items.Add(user.EquipConsumeItem[4]);

		player.pets.Clear();
		player.pets.Add(user.EquipPet[0]);
		player.pets.Add(user.EquipPet[1]);
		player.pets.Add(user.EquipPet[2]);
		player.pets.Add(user.EquipPet[3]);
		player.pets.Add(user.EquipPet[4]);
		player.pets.Add(user.EquipPet[5]);

        player.UpdateStats((int)user.m_level);
        
		player.m_unit.m_level = user.m_level;

		// Copies the whole EquipItem and EquipPet collections, without consumables, and then
		// SetParameters recomputes from them.
		player.m_unit.equipitemlist.Clear();
		foreach (ItemData item in user.EquipItem)
			player.m_unit.equipitemlist.Add(item);

		player.m_unit.equippetlist.Clear();
		foreach (PetData pet in user.EquipPet)
			player.m_unit.equippetlist.Add(pet);

		player.m_unit.SetParameters();

		return player;
    }

	public UIPC Clone()
	{
		UIPC result = new UIPC();

		result.name         = this.name;
		result.userID       = this.userID;
		result.level        = this.level;
		result.hp           = this.hp;
		result.attack       = this.attack;
		result.defence      = this.defence;
		result.accuracy     = this.accuracy;
		result.evade        = this.evade;
		result.exp          = this.exp;
		result.expMax		= this.expMax;
		result.memo         = this.memo;
		result.lastLoginTime= this.lastLoginTime;

		// New List objects, so a later Clear or Add on either UIPC leaves the other intact; the
		// ItemData and PetData elements themselves are shared.
		result.items        = new List<ItemData>(this.items);
		result.pets         = new List<PetData>(this.pets);
		result.relation		= relation;

		result.textureName	= textureName;

		return result;
	}

	// from FriendListAns packet
	public bool LoadFromFriendData(FriendData fd)
	{
		// Only the name, login time and level come from FriendData; stats are computed from
		// whatever items and pets already hold, and the time is stored without client-time
		// adjustment.
		name		  = fd.Name;
		lastLoginTime = fd.LoginTime;

		// stat
		UpdateStats(fd.Level);

		return true;
	}

	// from DetailFriendInfoAns packet
	public bool LoadFromDetailFriendInfoAnsPacket(DetailFriendInfoAnsPacket ans)
	{
		name	 = ans.Name;
		exp		 = ans.Exp;
		memo	 = ans.Memo;
		lastLoginTime	= DungeonManager.AdjustToClientTime(ans.LoginTime);
		relation		= ans.Relation;
		userID			= ans.UserId;

		// item & texture
		if (ans.EquipmentList.Length != 6)
			Logger.LogError( "UIPC.LoadFromPacket({0}) fail: Item size={1}. must {2}", ans.ToString(), ans.EquipmentList.Length, 6 );

		// The class used for the texture path comes from the first equipment entry.
		textureName = UserData.TextureIndexToPath(ans.CharId, DSUtil.ItemID2Class(ans.EquipmentList[0]));

		items.Clear();
		foreach (SharedItemData sid in ans.EquipmentList)
		{
			// Null entries are kept as null placeholders, so every item stays at its slot index;
			// the pet loop below does the same.
			if (sid == null)
			{
				items.Add(null);
			}
			else
			{
				ItemData item = ItemData.CreateItem(sid.TableId, sid.ItemUniqueId, (int)sid.Level, sid.Exp, sid.Amount);
				items.Add(item);
			}
		}

		// pet
		if (ans.PetList.Length != 6)
			Logger.LogError( "UIPC.LoadFromPacket({0}) fail: Pet size={1}. must {2}", ans.ToString(), ans.PetList.Length, 6 );

		pets.Clear();
		foreach (PetInfo info in ans.PetList)
		{
			if (info == null)
			{
				pets.Add(null);
			}
			else
			{
				PetData pet = new PetData();
				
				PetData.CreatePet(ref pet, info);
				pets.Add(pet);
			}
		}
		
		// stat
		UpdateStats(ans.Level);

		return true;
	}

	public void UpdateStats()
	{
		UpdateStats(level);
        m_unit.UpdateParameters();
	}

	/// <summary>
	/// A level of zero or below leaves every stat unchanged. Otherwise the level is a key into both
	/// the stat table and the level-up table, and expMax is that level's EXP value.
	/// </summary>
	public void UpdateStats(int _level)
	{
		if (_level <= 0)
			return;

		level = _level;

		var stats = DSTableDB.PC_Stat.rowsByLEVEL[level];
		expMax = (int)DSTableDB.PC_Level_Up.rowsByLEVEL[level].EXP;

		int baseHP = (int)stats.HP;
		int baseAttack = (int)stats.ATK;
		int baseDefence = (int)stats.DEF;
		int baseAccuracy = (int)stats.ACCURACY;
		int baseEvade = (int)stats.EVADE;

		hp			= HP(baseHP);
		attack		= Attack(baseAttack);
		defence		= Defence(baseDefence);
		accuracy	= Accuracy(baseAccuracy);
		evade		= Evade(baseEvade);

		rank		= DSUtil.GetPowerRank(level, items, pets);
	}

	//itemnotWeapon attack
	float Attack_ItemsNotWeapon()
	{
		float  result		= 0;
	
		ItemData	shield		= items[1];
		ItemData	head		= items[2];
		ItemData    body		= items[3];
		ItemData    hand		= items[4];
		ItemData    foot		= items[5];
		
		
		if (shield != null && shield.ItemCategory == ItemCategory.SHIELD)
			result = result + (int)shield.m_ATK;
		
		if (head != null)
			result = result + (int)head.m_ATK;
		
		if (body != null)
			result = result + (int)body.m_ATK;
		
		if (hand != null)
			result = result + (int)hand.m_ATK;
		
		if (foot != null)
			result = result + (int)foot.m_ATK;
		
		return result;
		
	}

	/// <summary>
	/// Same shape as Attack_ItemsNotWeapon using m_ACC; a non-shield sub item's accuracy is added
	/// in Accuracy instead.
	/// </summary>
	float Accuracy_ItemsNotWeapon() //item except weapon
	{
		float  result = 0;
		
		ItemData	shield 	= items[1];
		ItemData	head = items[2];
		ItemData    body = items[3];
		ItemData    hand = items[4];
		ItemData    foot = items[5];
		
		
		
		if (shield != null && shield.ItemCategory == ItemCategory.SHIELD)
			result = result + (int)shield.m_ACC;

		
		if (head != null)
			result = result + (int)head.m_ACC;

		
		if (body != null)
			result = result + (int)body.m_ACC;
		
		if (hand != null)
			result = result + (int)hand.m_ACC;

		
		if (foot != null)
			result = result + (int)foot.m_ACC;
		
		
		return result;
	}

	/// <summary>
	/// normalAttack is base attack plus armour and pet attack. Empty hands, or a shield alone, give
	/// half of it. A main weapon, with or without a shield, uses PrimaryAttack; a sub weapon alone
	/// uses SecondaryAttack; two weapons add both results. For example, base 100 plus gear 20 with
	/// no weapons gives 60 before passives.
	/// </summary>
	int Attack(int baseAttack)
	{
		float result = 0;
		float  attack		= baseAttack;

		float itemAttackSum = Attack_ItemsNotWeapon();

		foreach(PetData	pet in pets)
		{
			if (pet != null)
				itemAttackSum += (int)pet.m_basestat.m_atk;
		}

		float normalAttack = attack + itemAttackSum;


		ItemData  main =items[0];
		ItemData  sub =items[1];

		if (main == null && sub == null) //맨손
		{
			result = normalAttack * 0.5f;
		}
		else if ( main != null && sub == null) //한손 무기
		{

			ItemData item = main; 
			result = PrimaryAttack( item , normalAttack );

		}
		else if (main == null && sub != null) //맨손 + 한손
		{
			if ( sub.ItemCategory == ItemCategory.SHIELD)
			{
				result = (attack + itemAttackSum) * 0.5f;
			}
			
			else 
			{
				ItemData item = sub;
				result = SecondaryAttack( item , normalAttack );
			}
		}
		else if (main != null && sub != null) //한손 무기 + 한손
		{
			if ( sub.ItemCategory == ItemCategory.SHIELD)
			{
				ItemData item = main;
				result = PrimaryAttack( item , normalAttack );
			}
			else 
			{
				ItemData mitem = main;
				ItemData sitem = sub;
				result = PrimaryAttack ( mitem , normalAttack) + SecondaryAttack( sitem , normalAttack );
			}
		}
		

		UnitBase baseUnit = new UnitBase();
		baseUnit.m_atk = (int)result;
		ApplyPassive(ref baseUnit);

		return (int)baseUnit.m_atk;

	}

	/// <summary>
	/// Adds (max + atk) and (min + atk) and halves the sum, then adds the character attack and
	/// divides by the weapon's turn count as floats. With max 30, min 10, atk 5, state 120 and turn
	/// 2: 50 * 0.5 = 25, and (25 + 120) / 2 = 72.5.
	/// </summary>
	float PrimaryAttack(ItemData p_Item , float p_State)
	{
		float tAttack = (int)p_Item.m_MaxATK + (int)p_Item.m_ATK + (int)p_Item.m_MinATK + (int)p_Item.m_ATK;
		tAttack *= 0.5f;

		return (tAttack + p_State) / (int)p_Item.m_ATKTurn;
	}

	float SecondaryAttack(ItemData p_Item , float p_State)
	{
		float tAttack = (int)p_Item.m_MaxATK + (int)p_Item.m_ATK + (int)p_Item.m_MinATK + (int)p_Item.m_ATK;
		tAttack *= 0.5f;

		// DualWieldRate is a percentage; rate 50 with turn 2 gives 0.5 / 2 = 0.25, so the
		// PrimaryAttack example above becomes 145 * 0.25 = 36.25.
		float tTemp = (int)p_Item.DualWieldRate * 0.01f / (int)p_Item.m_ATKTurn;
		
		return (tAttack + p_State) * tTemp;
	}
	
	/// <summary>
	/// Each equipped weapon adds its m_ACC to base plus armour and pet accuracy. With two
	/// non-shield weapons the two totals are averaged: base 50, gear 10 and weapons 8 and 4 give
	/// (68 + 64) * 0.5 = 66.
	/// </summary>
	int Accuracy(int baseAccuracy)
	{
		float  result =0;
		float  accuracy		= baseAccuracy;
		float itemnotWeaponAcc = Accuracy_ItemsNotWeapon();
		
		foreach(PetData	pet in pets)
		{
			if (pet != null)
				itemnotWeaponAcc += (int)pet.m_basestat.m_accuracy;
		}

		ItemData  main =items[0];
		ItemData  sub =items[1];	
		
		
		if (main == null && sub == null)
		{
			result = accuracy + itemnotWeaponAcc;
		}
		
		else if ( main != null && sub == null)
		{	
			ItemData mainW = main; 
			result = (int) mainW.m_ACC + accuracy + itemnotWeaponAcc;
		}
		
		else if (main == null && sub != null)
		{
			if ( sub.ItemCategory == ItemCategory.SHIELD)
			{
				result = accuracy + itemnotWeaponAcc;
			}
			
			else
			{
				ItemData subW = sub; 
				result = (int) subW.m_ACC + accuracy + itemnotWeaponAcc;
			}
		}
		else if (main != null && sub != null)
		{
			if ( sub.ItemCategory == ItemCategory.SHIELD)
			{ 
				ItemData item = main;
				result = (int) item.m_ACC + accuracy + itemnotWeaponAcc;
			}


			else 
			{ 
				ItemData mitem = main;
				ItemData sitem = sub;
				result = ((int)mitem.m_ACC + accuracy + itemnotWeaponAcc + (int) sitem.m_ACC + accuracy + itemnotWeaponAcc) * 0.5f ;
			}

		}

	
		
		UnitBase baseUnit = new UnitBase();
		baseUnit.m_accuracy = (int) result;
		ApplyPassive(ref baseUnit);
		return (int)baseUnit.m_accuracy;

	}

	/// <summary>
	/// An integer sum of base defence, all six item slots (main and sub counted whether weapon or
	/// shield) and every pet, then passives.
	/// </summary>
	int Defence(int baseDefence)
	{
        int result		= 0;
		ItemData	main 		= items[0];
		ItemData	sub 		= items[1];
		ItemData	head 		= items[2];
		ItemData    body 		= items[3];
		ItemData    hand 		= items[4];
		ItemData    foot 		= items[5];
		

		result += baseDefence;

		if (main != null)
			result = result + (int)main.m_DEF;

		if (sub != null)
			result = result + (int)sub.m_DEF;
		
		if (head != null)
			result = result + (int)head.m_DEF;

		if (body != null)
			result = result + (int)body.m_DEF;

		if (hand != null)
			result = result + (int)hand.m_DEF;

		if (foot != null)
			result = result + (int)foot.m_DEF;


		foreach(PetData	pet in pets)
		{
			if (pet != null)
				result = result + (int)pet.m_basestat.m_def;
		}

		
		// Only this one field is set and read back; the other UnitBase fields stay at their
		// defaults while passives run.
		UnitBase baseUnit = new UnitBase();
		baseUnit.m_def = result;
		ApplyPassive(ref baseUnit);
		return (int)baseUnit.m_def;

	}

	/// <summary>
	/// Same shape as Defence, using m_Evade from items and pets.
	/// </summary>
	int Evade(int baseEvade)
	{
		int result		= 0;
		
		ItemData	main 		= items[0];
		ItemData	sub 		= items[1];
		ItemData	head 		= items[2];
		ItemData    body 		= items[3];
		ItemData    hand 		= items[4];
		ItemData    foot 		= items[5];


		result += baseEvade;

		if (main != null)
			result = result + (int)main.m_Evade;
		
		if (sub != null)
			result = result + (int)sub.m_Evade;
		
		if (head != null)
			result = result + (int)head.m_Evade;
		
		if (body != null)
			result = result + (int)body.m_Evade;
		
		if (hand != null)
			result = result + (int)hand.m_Evade;
		
		if (foot != null)
			result = result + (int)foot.m_Evade;

		
		foreach(PetData	pet in pets)
		{
			if (pet != null)
				result = result + (int)pet.m_basestat.m_evade;
		}
		
		UnitBase baseUnit = new UnitBase();
		baseUnit.m_evade = result;
		ApplyPassive(ref baseUnit);
		return (int)baseUnit.m_evade;

	}

	/// <summary>
	/// Same shape as Defence, using items' m_HP and pets' m_maxhp.
	/// </summary>
	int HP(int baseHP)
	{
		int result		= 0;
		ItemData	main 		= items[0];
		ItemData	sub 		= items[1];
		ItemData	head 		= items[2];
		ItemData    body 		= items[3];
		ItemData    hand 		= items[4];
		ItemData    foot 		= items[5];

		result += baseHP;

		foreach(PetData	pet in pets)
		{
			if (pet != null)
				result = result + (int)pet.m_basestat.m_maxhp;
		}

		
		if (main != null)
			result = result + (int)main.m_HP;
		
		if (sub != null)
			result = result + (int)sub.m_HP;
		
		if (head != null)
			result = result + (int)head.m_HP;
		
		if (body != null)
			result = result + (int)body.m_HP;
		
		if (hand != null)
			result = result + (int)hand.m_HP;
		
		if (foot != null)
			result = result + (int)foot.m_HP;

		UnitBase baseUnit = new UnitBase();
		baseUnit.m_maxhp = result;
		ApplyPassive(ref baseUnit);
		return (int)baseUnit.m_maxhp;

	}

    /// <summary>
    /// Builds one BuffInfo per leader skill in DungeonManager's list, with stat passed as both unit
    /// arguments. It then applies every buff with false, and only after that applies every buff
    /// again with true. Because stat is passed by ref, the caller reads the changed value.
    /// </summary>
    public void ApplyPassive(ref UnitBase stat)
    {
        List<BuffInfo> passiveSkillBuffInfos = new List<BuffInfo>();

        foreach (var passive in DungeonManager.Instance.m_playerleaderskill)
        {
            passiveSkillBuffInfos.Add(new BuffInfo(passive, stat, stat, m_unit));
        }
        
        foreach(var buf in passiveSkillBuffInfos)
        {
            buf.ApplyBuff(ref stat, false);
        }

        foreach(var buf in passiveSkillBuffInfos)
        {
            buf.ApplyBuff(ref stat, true);
        }
    }
}
