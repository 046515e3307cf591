// Stand-in game server: spots, stage entry and finish, party strangers and tutorials (network notes sections 3.1 and 5.3).
using System;
using System.Collections.Generic;
using System.Linq;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// The stage a player entered and has not finished yet.
	/// </summary>
	public class StageRun
	{
		public int StageId;
		public List<PartyMemberData> Party = new List<PartyMemberData>();
		public int PlacedRubit;
		public int TotalKick;
	}

	public partial class Server
	{
		const int StaminaSeconds = 360;
		const int StrangerCount = 10;
		const short EventHold = 4;
		static readonly int[] KickPoint = { 1, 2, 3, 5, 7, 10, 13, 17, 21, 26, 31, 37 };
		readonly Random m_stageRandom = new Random();

		void RegisterStageHandlers()
		{
			On(PacketIdEnum.CS_SpotInfoReqId, (c, o) => c.Send(SpotInfoAnswer(c.Player, o.ToObject<SpotInfoReqPacket>().SpotId, false)));
			On(PacketIdEnum.CS_ResetSpotReqId, (c, o) => c.Send(SpotInfoAnswer(c.Player, o.ToObject<ResetSpotReqPacket>().SpotId, true)));
			On(PacketIdEnum.CS_StrangerPartyMemberReqId, Strangers);
			On(PacketIdEnum.CS_RequestEnterStageId, EnterStage);
			On(PacketIdEnum.CS_NotifyStageEnteredId, (c, o) => { });
			On(PacketIdEnum.CS_StageFinishId, FinishStage);
			On(PacketIdEnum.CS_StartTutorialReqId, StartTutorial);
			On(PacketIdEnum.CS_CompletedTutorialReqId, CompleteTutorial);
		}

		/// <summary>
		/// The spot's first nine stages in a row from index 0, BOSS_STAGE (1-based) the boss; Cleared marks the stages won in the current round of the spot.
		/// </summary>
		SpotInfoPacket SpotInfoAnswer(Player p, int spotId, bool reset)
		{
			var spot = Tables.Find("Spot", "ID", spotId);
			if (p == null || spot == null)
				return new SpotInfoPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET };
			if (reset)
				p.SpotProgress.Remove(spotId);

			int clearCount;
			p.Spots.TryGetValue(spotId, out clearCount);
			var info = new SpotInfo(spotId, clearCount);
			List<int> stages = SpotStages(spot);
			List<int> cleared;
			p.SpotProgress.TryGetValue(spotId, out cleared);
			for (int i = 0; i < stages.Count && i < info.Map.Length; i++)
				info.Map[i] = new DS_ServerClient.SpotStageInfo(stages[i], cleared != null && cleared.Contains(stages[i]));
			int boss = Tables.Int(spot, "BOSS_STAGE") - 1;
			info.BossStageIndex = boss >= 0 && boss < Math.Min(stages.Count, info.Map.Length) ? boss : Math.Max(0, Math.Min(stages.Count, info.Map.Length) - 1);
			return new SpotInfoPacket { SpotInfo = info };
		}

		List<int> SpotStages(Dictionary<string, string> spot)
		{
			var ids = new List<int>();
			for (int i = 1; i <= 16; i++)
			{
				var stage = Tables.Find("Stage", "NAME", Tables.Str(spot, string.Format("STAGE_{0:00}", i)));
				if (stage != null)
					ids.Add(Tables.Int(stage, "ID"));
			}
			return ids;
		}

		/// <summary>
		/// Other stored players who are not the player's friends, the latest logins first.
		/// </summary>
		void Strangers(Connection c, JObject o)
		{
			var answer = new StrangerPartyMemberAnsPacket();
			Player me = c.Player;
			foreach (Player other in Store.Players.Values.Where(x => x != me && (me == null || !me.Friends.ContainsKey(x.Account.Id))).OrderByDescending(x => x.Account.LastLoginDate).Take(StrangerCount))
			{
				DateTime cool;
				SharedItemData primary = other.Items.Find(i => i.ItemUniqueId != 0 && i.ItemUniqueId == other.EquipItemSlot[(int)ItemEquipType.PRIMARY]);
				int leader = other.EquipPetIds[other.Account.PetGroupId * 6];
				answer.MemberList.Add(new FriendData
				{
					UserId = other.Account.Id,
					Name = other.Account.Name,
					Level = other.Account.Level,
					LoginTime = other.Account.LastLoginDate,
					CharId = other.Account.CharId,
					PrimaryItemId = primary != null ? primary.TableId : 0,
					LeaderPet = other.Pets.Find(x => x.PetUID != 0 && x.PetUID == leader),
					EndCoolTime = me != null && me.PartyCoolTime.TryGetValue(other.Account.Id, out cool) ? cool : DateTime.MinValue
				});
			}
			c.Send(answer);
		}

		SharedUserData Shared(Player other)
		{
			var data = new SharedUserData
			{
				UserId = other.Account.Id,
				Name = other.Account.Name,
				CharId = other.Account.CharId,
				Level = other.Account.Level,
				Tier = other.Pvp.Tier,
				EquippedItemList = new SharedItemData[6],
				PetList = new PetInfo[6]
			};
			for (int i = 0; i < 6; i++)
			{
				data.EquippedItemList[i] = other.Items.Find(x => x.ItemUniqueId != 0 && x.ItemUniqueId == other.EquipItemSlot[i]);
				int uid = other.EquipPetIds[other.Account.PetGroupId * 6 + i];
				data.PetList[i] = other.Pets.Find(x => x.PetUID != 0 && x.PetUID == uid);
			}
			return data;
		}

		/// <summary>
		/// Stamina the client shows (UserData.ApUpdate): one point per 360 s since the regen time, up to the level's maximum, plus the additional points.
		/// </summary>
		int Stamina(Player p, out int max)
		{
			UserFullData a = p.Account;
			max = Tables.Int(Tables.Find("PC_Level_Up", "LEVEL", a.Level), "MAX_STAMINA") + a.AbsoluteStamina;
			int regen = Math.Min((int)((DateTime.UtcNow - a.LastStaminaRegenTime).TotalSeconds / StaminaSeconds), max);
			return Math.Min(regen + a.AdditionalStamina, 999);
		}

		/// <summary>
		/// Charges STAMINA_COST, then answers with the tick script built from the stage's Monster_Group: encounters of one to three of its
		/// monsters at the stage's level, a trap, a rubit chest, and the BOSS row last; the party's followers come from the stored players.
		/// </summary>
		void EnterStage(Connection c, JObject o)
		{
			RequestEnterStagePacket req = o.ToObject<RequestEnterStagePacket>();
			Player p = c.Player;
			var stage = Tables.Find("Stage", "ID", req.StageId);
			if (p == null || stage == null)
			{
				c.Send(new EnterStagePacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			int max;
			int stamina = Stamina(p, out max);
			int cost = Tables.Int(stage, "STAMINA_COST");
			if (stamina < cost)
			{
				c.Send(new EnterStagePacket { ErrorCode = ContentsErrorCode.NOT_ENOUGH_STAMINA });
				return;
			}
			int regen = Math.Min(stamina - p.Account.AdditionalStamina, max) - cost;
			if (regen < 0)
			{
				p.Account.AdditionalStamina = (short)(p.Account.AdditionalStamina + regen);
				regen = 0;
			}
			p.Account.LastStaminaRegenTime = DateTime.UtcNow.AddSeconds(-regen * StaminaSeconds);
			c.Send(new UpdateStaminaPacket { RegenTime = p.Account.LastStaminaRegenTime, AdditionalStamina = p.Account.AdditionalStamina });

			var run = new StageRun { StageId = req.StageId };
			var answer = new EnterStagePacket();
			foreach (PartyMemberData member in req.PartyMemberList ?? new List<PartyMemberData>())
			{
				Player other = member.Type == PartyMemberType.MERCENARY ? null : ById(member.Id);
				if (member.Type != PartyMemberType.MERCENARY && other == null)
					continue;
				run.Party.Add(member);
				if (other != null)
					answer.FollowerList.Add(Shared(other));
			}

			var progress = new StageProgressData();
			int level = Math.Max(1, Tables.Int(stage, "LEVEL"));
			var group = Tables.Find("Monster_Group", "NAME", Tables.Str(stage, "SPAWN_DATA"));
			var monsters = new List<Dictionary<string, string>>();
			for (int i = 1; i <= 10; i++)
			{
				var monster = Tables.Find("Monster", "NAME", Tables.Str(group, "MONSTER" + i));
				if (monster != null)
					monsters.Add(monster);
			}
			// a trap strikes and a chest opens EventHold ticks after theirs (Dungeon.AddTrap, DungeonMove.CheckTickEvent), and the client
			// reads no tick event while a chest waits: the next event comes after that
			short tick = 0;
			for (int wave = 0; wave < 3 && monsters.Count > 0; wave++)
			{
				var mobs = Enumerable.Range(0, 1 + m_stageRandom.Next(3)).Select(_ => monsters[m_stageRandom.Next(monsters.Count)]).ToList();
				progress.TickList.Add(Encounter(++tick, mobs, level, run));
				if (wave == 0)
				{
					progress.TickList.Add(new StageTickEvent { Tick = ++tick, EventType = DungeonEventType.LeftTrapped + m_stageRandom.Next(2), Value = 5 * level });
					tick += EventHold;
				}
				if (wave == 1)
				{
					run.PlacedRubit = Tables.Int(stage, "GOLD") / 2;
					progress.TickList.Add(new StageTickEvent { Tick = ++tick, EventType = DungeonEventType.GatherRubit, Value = run.PlacedRubit });
					tick += EventHold;
				}
			}
			var boss = Tables.Find("Monster", "NAME", Tables.Str(stage, "BOSS"));
			if (boss != null)
				progress.TickList.Add(Encounter(++tick, new List<Dictionary<string, string>> { boss }, level, run));
			answer.TickList = StageTickListParse.StageTickEventToString(progress);
			answer.MaxTick = tick;
			p.Run = run;
			c.Send(answer);
		}

		StageTickEvent Encounter(short tick, List<Dictionary<string, string>> mobs, int level, StageRun run)
		{
			var e = new StageTickEvent { Tick = tick, EventType = DungeonEventType.EncounterMonster, EncounterMonsterInfo = new EncounterMonsterInfo() };
			foreach (var mob in mobs)
			{
				e.EncounterMonsterInfo.MobList.Add(((long)Tables.Int(mob, "ID") << 32) | ((long)level << 24) | ((long)EnemyType.MONSTER << 16));
				run.TotalKick += KickPoint[Math.Max(1, Math.Min(KickPoint.Length, Tables.Int(mob, "GRADE"))) - 1];
			}
			return e;
		}

		/// <summary>
		/// Answers the first finish of a run (the client resends it every 5 s): the used potions, then on CLEAR the stage's EXP and GOLD,
		/// the rubit picked up (no more than was placed) and a kick share of GOLD, the stage and spot counts, the chest item REWARD_ICON shows,
		/// the spot's clear reward, and the adventure points for the friends and strangers taken along.
		/// </summary>
		void FinishStage(Connection c, JObject o)
		{
			StageFinishPacket req = o.ToObject<StageFinishPacket>();
			Player p = c.Player;
			if (p == null || p.Run == null)
				return;
			StageRun run = p.Run;
			p.Run = null;

			foreach (SharedItemData used in req.ConsumeItemList ?? new List<SharedItemData>())
			{
				SharedItemData item = p.Items.Find(i => i.ItemUniqueId == used.ItemUniqueId);
				if (item == null || used.Amount >= item.Amount)
					continue;
				item.Amount = Math.Max(0, used.Amount);
				if (item.Amount > 0)
					c.Send(new UpdateItemAmountPacket { ItemUniqueId = item.ItemUniqueId, Amount = item.Amount });
				else
				{
					p.Items.Remove(item);
					for (int i = 0; i < p.UsableItemSlot.Length; i++)
						if (p.UsableItemSlot[i] == item.ItemUniqueId)
							p.UsableItemSlot[i] = 0;
					c.Send(new DeleteItemPacket { ItemUniqueId = item.ItemUniqueId });
				}
			}

			var answer = new StageFinishAnsPacket { Reason = req.Reason };
			var stage = Tables.Find("Stage", "ID", run.StageId);
			if (req.Reason == StageFinishReason.CLEAR && stage != null && req.StageId == run.StageId)
			{
				var log = new StageBattleLog();
				log.StringToStageBattleLog(req.BattleLog ?? "0,0,0,0,");
				int gold = Tables.Int(stage, "GOLD");
				answer.GainExp = Tables.Int(stage, "EXP");
				answer.GainRubit = gold;
				answer.GainAddRubit = Math.Max(0, Math.Min(log.TotalGainRubit, run.PlacedRubit)) + gold * Math.Max(0, Math.Min(log.KickCount, run.TotalKick)) / Math.Max(1, run.TotalKick);
				p.Account.Rubit += answer.GainRubit + answer.GainAddRubit;
				c.Send(new UpdateRubitPacket { Total = p.Account.Rubit });
				GainExp(c, p, answer.GainExp);
				ClearStage(c, p, stage, answer);
				GiveAdventurePoints(c, p, run);
				BroadcastStageClear(p, run.StageId);
			}
			c.Send(answer);
		}

		/// <summary>
		/// Exp is counted within the level: each PC_Level_Up EXP reached moves one level up, to PC_MAX_LEVEL.
		/// </summary>
		void GainExp(Connection c, Player p, int exp)
		{
			int maxLevel = Tables.Int(Tables.Find("SharedConfig", "NAME", "PC_MAX_LEVEL"), "INTVALUE");
			p.Account.Exp += exp;
			for (var row = Tables.Find("PC_Level_Up", "LEVEL", p.Account.Level); row != null && p.Account.Level < maxLevel && p.Account.Exp >= Tables.Int(row, "EXP"); row = Tables.Find("PC_Level_Up", "LEVEL", p.Account.Level))
			{
				p.Account.Exp -= Tables.Int(row, "EXP");
				p.Account.Level++;
			}
			c.Send(new UpdateExpLevelPacket { Exp = p.Account.Exp, Level = p.Account.Level });
		}

		void ClearStage(Connection c, Player p, Dictionary<string, string> stage, StageFinishAnsPacket answer)
		{
			int stageId = Tables.Int(stage, "ID");
			string name = Tables.Str(stage, "NAME");
			int count;
			p.Stages.TryGetValue(stageId, out count);
			p.Stages[stageId] = count + 1;
			var update = new UpdateStageClearCountPacket();
			update.UpdateStageDataList.Add(new StageHistoryInfo(stageId, count + 1));

			foreach (var spot in Tables.Rows("Spot"))
			{
				int spotId = Tables.Int(spot, "ID");
				if (count == 0 && Tables.Str(spot, "REQUIRE_STAGE") == name && !p.Spots.ContainsKey(spotId))
				{
					p.Spots[spotId] = 0;
					update.UpdateSpotInfoList.Add(new SpotInfo(spotId, 0));
				}
				List<int> stages = SpotStages(spot);
				if (!stages.Contains(stageId))
					continue;
				List<int> cleared;
				if (!p.SpotProgress.TryGetValue(spotId, out cleared))
					p.SpotProgress[spotId] = cleared = new List<int>();
				if (!cleared.Contains(stageId))
					cleared.Add(stageId);
				int boss = Tables.Int(spot, "BOSS_STAGE") - 1;
				if (stages.IndexOf(stageId) != (boss >= 0 && boss < stages.Count ? boss : stages.Count - 1))
					continue;
				int spotCount;
				p.Spots.TryGetValue(spotId, out spotCount);
				p.Spots[spotId] = spotCount + 1;
				p.SpotProgress.Remove(spotId);
				update.UpdateSpotInfoList.Add(new SpotInfo(spotId, spotCount + 1));
				answer.SpotRewardItem = SpotReward(c, p, spot, spotCount);
			}

			var reward = Tables.Rows("Item").Find(row => Tables.Str(row, "ICON_MALE") == Tables.Str(stage, "REWARD_ICON"));
			DropItem chest = reward != null ? Grant(c, p, Tables.Str(reward, "NAME"), 1, 1) : null;
			if (chest != null)
			{
				answer.RewardItem = chest;
				answer.BoxGrade = (RewardBoxGrade)Math.Max(0, Math.Min(2, Tables.Int(stage, "GRADE") - 1));
			}
			c.Send(update);
		}

		/// <summary>
		/// The reward of the first SPOT_CLEAR_COUNT above the count before this clear (UIDungeonSpotPopup.GetRewardIndex) when this clear
		/// reaches it; past the last one, SPOT_LOOP_REWARD on every clear.
		/// </summary>
		DropItemEx SpotReward(Connection c, Player p, Dictionary<string, string> spot, int before)
		{
			for (int i = 1; i <= 10; i++)
			{
				int need = Tables.Int(spot, string.Format("SPOT_CLEAR_COUNT{0:00}", i));
				if (need <= before)
					continue;
				if (need != before + 1)
					return null;
				return Grant(c, p, Tables.Str(spot, string.Format("SPOT_REWARD{0:00}", i)), Tables.Int(spot, string.Format("SPOT_REWARD_VALUE{0:00}", i)), Tables.Int(spot, string.Format("SPOT_REWARD_LEVEL{0:00}", i)));
			}
			return Grant(c, p, Tables.Str(spot, "SPOT_LOOP_REWARD"), Tables.Int(spot, "SPOT_LOOP_VALUE"), Tables.Int(spot, "SPOT_LOOP_LEVEL"));
		}

		/// <summary>
		/// Gives the Item or Pet row of that NAME (an Item first, as the spot popup looks it up): magic stones, rubit and adventure points
		/// go to the account, other items stack onto one of the same table id when MAX_STACK allows, pets are created at the level given.
		/// </summary>
		DropItemEx Grant(Connection c, Player p, string name, int amount, int level)
		{
			var item = Tables.Find("Item", "NAME", name);
			var pet = item == null ? Tables.Find("Pet", "NAME", name) : null;
			if ((item == null && pet == null) || amount <= 0)
				return null;
			if (pet != null)
			{
				var info = new PetInfo { PetUID = Store.NextUid++, PetTableID = Tables.Int(pet, "ID"), Lv = (byte)Math.Max(1, level), Grade = (byte)Tables.Int(pet, "GRADE") };
				p.Pets.Add(info);
				c.Send(new CreatePetPacket { PetInfo = info });
				return new DropItemEx { Type = DropItemType.PET, Id = info.PetTableID, Amount = 1, Level = info.Lv };
			}
			int id = Tables.Int(item, "ID");
			switch (Tables.Str(item, "CATEGORY"))
			{
				case "MAGICSTONE":
					p.Account.MagicStone += amount;
					c.Send(new UpdateMagicStonePacket { Total = p.Account.MagicStone, CashTotal = p.Account.CashMagicStone });
					break;
				case "RUBIT":
					p.Account.Rubit += amount;
					c.Send(new UpdateRubitPacket { Total = p.Account.Rubit });
					break;
				case "A_POINT":
					p.Account.AdventurePoint += amount;
					c.Send(new UpdateAdventurePointPacket { Total = p.Account.AdventurePoint });
					break;
				default:
					SharedItemData stack = Tables.Int(item, "MAX_STACK") > 1 ? p.Items.Find(i => i.TableId == id && i.Amount + amount <= Tables.Int(item, "MAX_STACK")) : null;
					if (stack != null)
					{
						stack.Amount += amount;
						c.Send(new UpdateItemAmountPacket { ItemUniqueId = stack.ItemUniqueId, Amount = stack.Amount });
						break;
					}
					stack = new SharedItemData { ItemUniqueId = Store.NextUid++, TableId = id, Amount = amount };
					p.Items.Add(stack);
					c.Send(new AddItemPacket { ItemData = stack });
					break;
			}
			return new DropItemEx { Type = DropItemType.ITEM, Id = id, Amount = amount, Level = (short)level };
		}

		/// <summary>
		/// A friend taken along gives 20 adventure points and a stranger 10 (UIPartyFriendBar), none while its 5-hour cooldown runs;
		/// the player taken earns as many, told at its next login.
		/// </summary>
		void GiveAdventurePoints(Connection c, Player p, StageRun run)
		{
			int point = 0;
			foreach (PartyMemberData member in run.Party.Where(m => m.Type != PartyMemberType.MERCENARY))
			{
				DateTime cool;
				if (p.PartyCoolTime.TryGetValue(member.Id, out cool) && cool > DateTime.UtcNow)
					continue;
				int given = member.Type == PartyMemberType.PARTYMEMBER ? 20 : 10;
				point += given;
				p.PartyCoolTime[member.Id] = DateTime.UtcNow.AddHours(5);
				Player other = ById(member.Id);
				if (other != null)
				{
					other.Account.AdventurePoint += given;
					other.GivenAdventurePoint += given;
				}
			}
			if (point == 0)
				return;
			p.Account.AdventurePoint += point;
			c.Send(new UpdateAdventurePointPacket { Total = p.Account.AdventurePoint });
		}

		/// <summary>
		/// Offers the Tutorial row's OFFER items once (GivenTutorialItem keeps the bit); a second start is told they were given.
		/// </summary>
		void StartTutorial(Connection c, JObject o)
		{
			int id = o.ToObject<StartTutorialReqPacket>().TutorialId;
			Player p = c.Player;
			var row = Tables.Find("Tutorial", "ID", id);
			var answer = new StartTutorialAnsPacket();
			if (p == null || row == null)
			{
				answer.Result = ContentsErrorCode.INVALID_TARGET;
				c.Send(answer);
				return;
			}
			bool given = (p.Account.GivenTutorialItem & (1L << id)) != 0;
			answer.Result = given ? ContentsErrorCode.ALREADY_GIVEN_TUTORIAL_ITEMS : ContentsErrorCode.SUCCESS;
			for (int i = 1; i <= 3; i++)
			{
				string name = Tables.Str(row, "OFFER" + i);
				int amount = Tables.Int(row, "OFFER" + i + "_NUM");
				DropItemEx drop = given ? TutorialDrop(name, amount) : Grant(c, p, name, amount, 1);
				if (drop != null)
					answer.OfferList.Add(drop);
			}
			p.Account.GivenTutorialItem |= 1L << id;
			c.Send(answer);
		}

		DropItemEx TutorialDrop(string name, int amount)
		{
			var item = Tables.Find("Item", "NAME", name);
			var pet = item == null ? Tables.Find("Pet", "NAME", name) : null;
			if (item == null && pet == null)
				return null;
			return new DropItemEx { Type = item != null ? DropItemType.ITEM : DropItemType.PET, Id = Tables.Int(item ?? pet, "ID"), Amount = amount };
		}

		/// <summary>
		/// Sets the tutorial's bit and gives the row's REWARD items the first time.
		/// </summary>
		void CompleteTutorial(Connection c, JObject o)
		{
			int id = o.ToObject<CompletedTutorialReqPacket>().TutorialId;
			Player p = c.Player;
			var answer = new CompletedTutorialAnsPacket();
			if (p != null && id >= 0 && id < 64 && (p.Account.TutorialProgress & (1L << id)) == 0)
			{
				p.Account.TutorialProgress |= 1L << id;
				var row = Tables.Find("Tutorial", "ID", id);
				for (int i = 1; i <= 3 && row != null; i++)
				{
					DropItemEx drop = Grant(c, p, Tables.Str(row, "REWARD" + i), Tables.Int(row, "REWARD" + i + "_NUM"), 1);
					if (drop != null)
						answer.RewardList.Add(drop);
				}
			}
			c.Send(answer);
		}
	}
}
