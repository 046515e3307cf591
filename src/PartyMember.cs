/*
 * Sets up a party member unit from server member data and runs its automated turn. SetMember fills
 * the equipped item and pet lists and picks a voice set by gender. It then calls SetParameters,
 * which reads level stats and the weapons in slots 0 and 1, and UpdateParameters, which layers
 * equipment, pets, passives and buffs onto those stats. Each turn, StartTurn resets m_phase, and
 * Attack is called repeatedly: each call tries a pet skill first, then the main weapon, then the
 * sub weapon, until it returns false. Damage and Heal do nothing here.
 */
using UnityEngine;

/// <summary>
/// パーティメンバー
/// </summary>
public class PartyMember : Unit
{
	/// <summary>
	/// ターン開始コール
	/// </summary>
	public override void StartTurn()
	{
		base.StartTurn();
		// Null pet slots are kept in the list as placeholders, so they are skipped here.
		foreach (PetData p in m_EquipPet)
		{
			if (p != null)
			{
				p.StartTurn();
			}
		}
		m_turnend = false;
		// Restarts the attack sequence so that the next Attack call first checks the main weapon
		// countdown.
		m_phase = PlayerPhase.CheckMainWeapon;
	}
	/// <summary>
	/// 敵からダメージを受ける
	/// </summary>
	public override bool Damage(DamageInfo damageinfo)
	{
		// Enemy damage is ignored for party members: nothing changes and false is returned.
		return false;
	}
	/// <summary>
	/// パーティメンバーに回復
	/// </summary>
	public override int Heal(int amount)
	{
		// No healing is applied, so 0 is reported as the amount restored.
		return 0;
	}
	/// <summary>
	/// Slot of this member in the party UI; it indexes UIDungeon.friendicon and is passed to
	/// UIDungeon.SetPartyUI.
	/// </summary>
	public int m_index;
	/// <summary>
	/// メンバー情報からパーティメンバーをセットする
	/// </summary>
	public void SetMember(int index, DS_ServerClient.SharedUserData memberinfo)
	{
		// With null member info, the unit is left without levels, items or pets.
		if (memberinfo == null)
		{
			return;
		}
		
		m_level = (DSInt)memberinfo.Level;
		m_name = DSUtil.GetServerString(memberinfo.Name);
		m_index = index;
		// Null or failing items are stored as null rather than skipped, so each list position
		// still matches its server slot; SetParameters reads slot 0 as the main weapon and slot 1
		// as the sub weapon.
		foreach (DS_ServerClient.SharedItemData i in memberinfo.EquippedItemList)
		{
			if (i == null)
			{
				m_EquipItem.Add(null);
			}
			else
			{
				try
				{
					ItemData item = ItemData.CreateItem(i.TableId, i.ItemUniqueId, (int)i.Level, i.Exp, i.Amount);
					m_EquipItem.Add(item);
				}
				catch
				{
					m_EquipItem.Add(null);
				}
			}

		}
		// Pets follow the same rule, and each created pet gets this member as its owner.
		foreach (DS_ServerClient.PetInfo pi in memberinfo.PetList)
		{
			if (pi == null)
			{
				m_EquipPet.Add(null);
			}
			else
			{
				try
				{
					PetData pd = new PetData();
					PetData.CreatePet(ref pd, pi);
					pd.SetOwner(this);
					m_EquipPet.Add(pd);
				}
				catch
				{
					m_EquipPet.Add(null);
				}
			}
		}
		// Any gender other than MALE gets the female voice set.
		m_gender = UserData.TextureIndexToGender(memberinfo.CharId);
		if (m_gender == DS_ServerClient.Gender.MALE)
		{
			m_voiceset = DSTableDB.Voice_Set.rowsByNAME["PC_MALE_01"];
		}
		else
		{
			m_voiceset = DSTableDB.Voice_Set.rowsByNAME["PC_FEMALE_01"];
		}
		SetParameters();
		// SetParameters sets m_hp from the base stats, so this second assignment starts the member
		// at the max HP that includes equipment, pet and buff bonuses.
		m_hp = m_adjustedstat.m_maxhp;
	}
	/// <summary>
	/// パラメータを初期化
	/// </summary>
	public override void SetParameters()
	{
		// The member's level must have a row in the PC_Stat table.
		PC_Stat_Data statData = DSTableDB.PC_Stat.rowsByLEVEL[(int)m_level];
		m_basestat.m_maxhp = m_hp = statData.HP;
		m_basestat.m_atk = statData.ATK;
		m_basestat.m_def = statData.DEF;
		m_basestat.m_defrate = 0;
		m_basestat.m_accuracy = statData.ACCURACY;
		m_basestat.m_evade = statData.EVADE;
		m_basestat.m_block = statData.BLK;
		m_basestat.m_dr = statData.DR;
		m_basestat.m_cdef = 0;
		m_hp_regen = statData.HP_REGEN;
		m_evaderate = 0.3f;
		m_classdominant = true;
		m_classrecessive = true;
		// m_EquipItem must hold at least two entries. A non-weapon item in slot 1, such as a
		// shield, is not used as a sub weapon.
		m_mainweapon = m_EquipItem[0];
		m_subweapon = m_EquipItem[1];
		if (m_subweapon != null && !m_subweapon.IsWeapon)
		{
			m_subweapon = null;
		}
		// An unarmed member defaults to the WAR class.
		if (m_mainweapon != null)
		{
			m_class = m_mainweapon.m_class;
		}
		else
		{
			m_class = DS_ServerClient.PetClass.WAR;
		}
		// Without weapons, the main attack waits 2 turns and there is no sub attack; the
		// countdowns start full.
		m_basestat.m_mainturn = 2;
		m_basestat.m_subturn = 0;
		if (m_mainweapon != null)
		{
			m_basestat.m_mainturn = m_mainweapon.m_ATKTurn;
		}
		if (m_subweapon != null)
		{
			m_basestat.m_subturn = m_subweapon.m_ATKTurn;
		}
		m_mainremain = m_basestat.m_mainturn;
		m_subremain = m_basestat.m_subturn;
		UpdateParameters();
	}
	/// <summary>
	/// バトル開始時の初期化
	/// </summary>
	public void StartBattle()
	{
		m_mainremain = m_basestat.m_mainturn;
		m_subremain = m_basestat.m_subturn;
		// While the prologue tutorial flag is unset, the main countdown is forced to 2, whatever
		// the weapon.
		if (!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE))
		{
			m_mainremain = 2;
		}
	}
	/// <summary>
	/// パラメータを更新
	/// </summary>
	public override void UpdateParameters()
	{
		// The order matters: m_equipstat captures the stats after equipment, pets and passives,
		// and m_defencestat captures them after both buff passes. GetShield reads m_defencestat.
		// HP is then clamped to the new maximum.
		m_adjustedstat = m_basestat;
		ApplyEquip(ref m_adjustedstat);
		ApplyPet(ref m_adjustedstat);
		ApplyPassive(ref m_adjustedstat);
		m_equipstat = m_adjustedstat;
		ApplyBuff(ref m_adjustedstat, false);
		ApplyBuff(ref m_adjustedstat, true);
		m_defencestat = m_adjustedstat;
		if (m_hp > m_adjustedstat.m_maxhp)
		{
			m_hp = m_adjustedstat.m_maxhp;
		}
	}
	/// <summary>
	/// カウンターの発生条件がそろったかチェック
	/// </summary>
	public bool CheckCounter()
	{
		// Counters stay disabled until the prologue flag is set.
		if (!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE))
		{
			return false;
		}
		bool ret = false;
		// There is no early exit, so CheckCounter runs on every pet, even after one has already
		// reported true.
		foreach (PetData p in m_EquipPet)
		{
			if (p != null && p.CheckCounter())
			{
				ret = true;
			}
		}
		m_counterattack = ret;
		return ret;
	}
	/// <summary>
	/// カウンターを終了
	/// </summary>
	public void ChainCounterSkillEnd()
	{
		UpdateParameters();
		foreach (PetData p in m_EquipPet)
		{
			if (p != null)
			{
				p.m_currentactiveskill = p.m_defaultactiveskill;
			}
		}
		m_counterattack = false;
	}
	/// <summary>
	/// 状態異常アイコンのルートを取得
	/// </summary>
	public override Transform GetStatusIconRoot()
	{
		// The icon root is the "statusicon" child of this member's friend icon.
		return UIDungeon.friendicon[m_index].transform.FindChild("statusicon");
	}
	/// <summary>
	/// 状態異常アイコンを移動させる
	/// </summary>
	public override void UpdateStatusIcon()
	{
		if (m_statusiconroot == null)
		{
			m_statusiconroot = GetStatusIconRoot();
		}
		// Only one status icon is visible at a time, and the visible one changes each whole
		// second. Its alpha rises over the first quarter second, holds at 1, and falls over the
		// last quarter. Example: with 3 icons at Time.time 7.9, current is 7 % 3 = 1 and alpha is
		// 3.6, which becomes 4 - 3.6 = 0.4.
		if (m_statusiconcount.Count > 0)
		{
			int index = 0;
			int current = (int)Time.time % m_statusiconcount.Count;
			float alpha = (Time.time - (int)Time.time) * 4;
			if (alpha > 3)
			{
				alpha = 4 - alpha;
			}
			else if (alpha > 1)
			{
				alpha = 1;
			}
			foreach (string n in m_statusiconcount.Keys)
			{
				Transform target = m_statusiconroot.FindChild(n);
				UITexture tex = target != null ? m_statusiconroot.FindChild(n).GetComponent<UITexture>() : null;
				if (index++ == current)
				{
					if (tex != null)
					{
						tex.alpha = alpha;
					}
				}
				else
				{
					if (tex != null)
					{
						tex.alpha = 0;
					}
				}
			}
		}
	}
	/// <summary>
	/// Walks the six pet slots, so m_EquipPet needs at least six entries. The first pet whose
	/// ready, non-class skill passes the checks is queued with DungeonBattle, and true is returned.
	/// </summary>
	private bool CheckPet()
	{
		for (int i = 0; i < 6; ++i)
		{
			int target = EnemyLayer.Instance.GetWeakestEnemy;
			PetData p = m_EquipPet[i];
			if (p == null)
			{
				continue;
			}
			if (p.m_currentactiveskill == null)
			{
				continue;
			}
			if (p.m_currentactiveskill.IsContain(SkillEffectName.SLEEP))
			{
				// Sleep skills aim at the sleep target instead of the weakest enemy. This lookup
				// happens before the readiness check.
				target = EnemyLayer.Instance.GetSleepTarget;
			}
			if (!p.m_currentactiveskill.IsReady)
			{
				continue;
			}
			if (p.m_currentactiveskill.IsClass)
			{
				continue;
			}
			if (p.m_currentactiveskill.IsContainHeal)
			{
				int maxhp = (int)PlayerData.Instance.m_adjustedstat.m_maxhp;
				int hp = (int)PlayerData.Instance.m_hp;
				// A heal is skipped only when the player is above half HP and the heal would
				// exceed the missing HP. Example: with max 1000 and HP 600, a 300 heal is used but
				// a 500 heal is skipped.
				if (hp * 2 > maxhp && p.m_currentactiveskill.CalculateHeal(maxhp) > maxhp - hp)
				{
					continue;
				}
			}
			if (p.m_currentactiveskill.IsSelfTarget && p.m_currentactiveskill.IsContainBuff)
			{
				if (!PlayerData.Instance.CheckAIBuffOverwritable(p.m_currentactiveskill.m_skilldata))
				{
					continue;
				}
			}
			else
			{
				// Here a target of -1 means no target exists. Area skills are also held back while
				// any enemy sleeps.
				if (target == -1)
				{
					continue;
				}
				if (p.m_currentactiveskill.m_skilldata.TARGET == SkillTaget.TARGET_AREA && EnemyLayer.Instance.SleepEnemyExists)
				{
					continue;
				}
			}
			DungeonBattle.Instance.m_playerskillpet = p;
			DungeonBattle.Instance.m_playerskillinfo = p.m_currentactiveskill;
			DungeonBattle.Instance.PrepareToUseSkill(-1);
			if (p.m_currentactiveskill.IsSelfTarget)
			{
				p.PlayVoice(VoiceType.FriendBuffSkill);
			}
			else if (p.m_currentactiveskill.IsEnemyTarget)
			{
				p.PlayVoice(VoiceType.FriendAttackSkill);
			}
			UIDungeon.SetPartyUI(m_index, false, true, p, null, false);
			return true;
		}
		return false;
	}
	/// <summary>
	/// 攻撃する
	/// </summary>
	public bool Attack()
	{
		// Any case that matches no branch below ends the turn and returns false. When the phase
		// advances but no weakest enemy exists, true is still returned with no attack issued.
		if (!IsDead && !PlayerData.Instance.IsDead && !IsStunOrSleep && EnemyLayer.Instance.AliveEnemyCount > 0)
		{
			if (CheckPet())
			{
				return true;
			}

			if (m_phase == PlayerPhase.CheckMainWeapon && m_mainremain == 0)
			{
				m_phase = PlayerPhase.MainWeapon;
				if (EnemyLayer.Instance.GetWeakestEnemy >= 0)
				{
					DungeonBattle.Instance.CheckAttack();
					DungeonBattle.Instance.WaitReady(1);
					UIDungeon.SetPartyUI(m_index, false, true, null, m_mainweapon, false);
				}
				return true;
			}
			if (m_phase == PlayerPhase.CheckSubWeapon && m_subweapon != null && m_subremain == 0)
			{
				m_phase = PlayerPhase.SubWeapon;
				if (EnemyLayer.Instance.GetWeakestEnemy >= 0)
				{
					DungeonBattle.Instance.CheckAttack();
					DungeonBattle.Instance.WaitReady(1);
					UIDungeon.SetPartyUI(m_index, false, true, null, m_subweapon, false);
				}
				return true;
			}
			if (m_phase == PlayerPhase.MainWeapon && m_subweapon != null && m_subremain == 0)
			{
				// Random.Range(0, 100) gives 0 to 99, so a DualWieldRate of 30 gives a 30% chance.
				// On a failed roll the phase stays MainWeapon and true is still returned.
				if (Random.Range(0, 100) < m_subweapon.DualWieldRate)
				{
					m_phase = PlayerPhase.SubWeapon;
				}
				return true;
			}
		}
		EndTurn();
		m_turnend = true;
		return false;
	}
	/// <summary>
	/// 盾を取得
	/// </summary>
	public override ItemData GetShield(int level, out int blk, out int dr, out int index)
	{
		// A stunned or sleeping member blocks nothing. Otherwise block and damage reduction come
		// from m_defencestat, and only a WAR-class member returns its first shield in EquipItem.
		index = -1;
		if (IsStunOrSleep)
		{
			blk = 0;
			dr = 0;
			return null;
		}
		blk = m_defencestat.m_block;
		dr = m_defencestat.m_dr;

		if (m_class != DS_ServerClient.PetClass.WAR)
		{
			return null;
		}
		foreach (ItemData item in EquipItem)
		{
			if (item != null && item.IsShield)
			{
				return item;
			}
		}
		return null;
	}
	/// <summary>
	/// ユニットタイプ
	/// </summary>
	public override UnitType GetUnitType
	{
		get
		{
			return UnitType.PartyMember;
		}
	}
}
