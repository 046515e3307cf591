// Stand-in game server: the pet requests (decks, sell, disassembly, compose, training, build-up, combine, guide, weekly power-up).
using System;
using System.Collections.Generic;
using System.Linq;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		readonly Random m_petRandom = new Random();

		void RegisterPetHandlers()
		{
			On(PacketIdEnum.CS_EquipPetReqId, EquipPet);
			On(PacketIdEnum.CS_SellPetReqId, SellPet);
			On(PacketIdEnum.CS_DisassemblyPetReqId, DisassemblyPet);
			On(PacketIdEnum.CS_ComposePetId, ComposePet);
			On(PacketIdEnum.CS_PetTrainingReqId, PetTraining);
			On(PacketIdEnum.CS_PetBuildUpReqId, PetBuildUp);
			On(PacketIdEnum.CS_RewardCollectionId, RewardCollection);
			On(PacketIdEnum.CS_GainPetIdListReqId, GainPetIdList);
		}

		PetInfo OwnedPet(Player p, int uid)
		{
			return p == null ? null : p.Pets.Find(pet => pet.PetUID == uid);
		}

		Dictionary<string, string> PetRow(int tableId)
		{
			return Tables.Find("Pet", "ID", tableId);
		}

		int PetGrade(PetInfo pet)
		{
			return Tables.Int(PetRow(pet.PetTableID), "GRADE");
		}

		/// <summary>
		/// Pet_Level_Up's value for the level and the grade's column, e.g. G2_FEED_EXP at level 5.
		/// </summary>
		int PetLevelValue(int level, int grade, string column)
		{
			return Tables.Int(Tables.Find("Pet_Level_Up", "LEVEL", level), "G" + grade + "_" + column);
		}

		/// <summary>
		/// Experience for the next level, as PetData.GetExpectedLevel reads it.
		/// </summary>
		int PetRequiredExp(Dictionary<string, string> row, int level)
		{
			return PetLevelValue(level, Tables.Int(row, "GRADE"), "REQ_EXP") * Tables.Int(row, "REQUIRE_XP_REV") / 100;
		}

		/// <summary>
		/// Adds the experience to the pet as PetData.GetExpectedLevel does: levels up to LEVEL_LIMIT_BASE, and what is left at the cap is dropped.
		/// </summary>
		void PetAddExp(PetInfo pet, int exp)
		{
			var row = PetRow(pet.PetTableID);
			int limit = Tables.Int(row, "LEVEL_LIMIT_BASE");
			int level = Math.Max((int)pet.Lv, 1);
			int current = pet.CurExp + exp;
			while (level < limit && current >= PetRequiredExp(row, level))
			{
				current -= PetRequiredExp(row, level);
				level++;
			}
			pet.Lv = (byte)level;
			pet.CurExp = level >= limit ? 0 : current;
		}

		/// <summary>
		/// The sell price PetData.UpdateStat shows: SELL_PRICE raised by PET_SELL_LEVEL_WEIGHT percent a level.
		/// </summary>
		int PetSellPrice(PetInfo pet)
		{
			int weight = Tables.Int(Tables.Find("SharedConfig", "NAME", "PET_SELL_LEVEL_WEIGHT"), "INTVALUE");
			return (int)(Tables.Int(PetRow(pet.PetTableID), "SELL_PRICE") * (1 + (Math.Max((int)pet.Lv, 1) - 1) * weight / 100d));
		}

		void PetRemove(Player p, PetInfo pet)
		{
			p.Pets.Remove(pet);
			for (int i = 0; i < p.EquipPetIds.Length; i++)
			{
				if (p.EquipPetIds[i] == pet.PetUID)
					p.EquipPetIds[i] = 0;
			}
		}

		void PetCharge(Connection c, Player p, int rubit)
		{
			if (rubit == 0)
				return;
			p.Account.Rubit -= rubit;
			c.Send(new UpdateRubitPacket { Total = p.Account.Rubit });
		}

		PetInfo PetCreate(Connection c, Player p, int tableId)
		{
			var pet = new PetInfo { PetUID = Store.NextUid++, PetTableID = tableId, Lv = 1, Grade = (byte)Tables.Int(PetRow(tableId), "GRADE") };
			p.Pets.Add(pet);
			if (!p.GainPetIds.Contains(tableId))
				p.GainPetIds.Add(tableId);
			c.Send(new CreatePetPacket { PetInfo = pet });
			return pet;
		}

		/// <summary>
		/// Stacks the amount onto the player's item of that table row, or adds a new one.
		/// </summary>
		void PetGiveItem(Connection c, Player p, int tableId, int amount)
		{
			SharedItemData item = p.Items.Find(i => i.TableId == tableId);
			if (item != null && Tables.Int(Tables.Find("Item", "ID", tableId), "MAX_STACK") > 1)
			{
				item.Amount += amount;
				c.Send(new UpdateItemAmountPacket { ItemUniqueId = item.ItemUniqueId, Amount = item.Amount });
				return;
			}
			item = new SharedItemData { ItemUniqueId = Store.NextUid++, TableId = tableId, Amount = amount };
			p.Items.Add(item);
			c.Send(new AddItemPacket { ItemData = item });
		}

		/// <summary>
		/// Saves the changed decks (each sent with its six uids) and the deck in use; on a refusal the stored 30 entries go back.
		/// </summary>
		void EquipPet(Connection c, JObject o)
		{
			EquipPetReqPacket req = o.ToObject<EquipPetReqPacket>();
			Player p = c.Player;
			bool valid = p != null && req.UsingPetGroupId < 5 && req.PetEquipList != null
				&& req.PetEquipList.All(g => g.PetGroupId < 5 && g.PetUidList != null && g.PetUidList.Count == 6
					&& g.PetUidList.All(uid => uid == 0 || OwnedPet(p, uid) != null)
					&& g.PetUidList.Where(uid => uid != 0).Distinct().Count() == g.PetUidList.Count(uid => uid != 0));
			if (valid)
			{
				foreach (PetEquipRequestData group in req.PetEquipList)
				{
					for (int i = 0; i < 6; i++)
						p.EquipPetIds[group.PetGroupId * 6 + i] = group.PetUidList[i];
				}
				valid = p.EquipPetIds[req.UsingPetGroupId * 6] != 0;
				if (valid)
					p.Account.PetGroupId = req.UsingPetGroupId;
			}
			c.Send(new EquipPetAnsPacket
			{
				ErrorCode = valid ? ContentsErrorCode.SUCCESS : ContentsErrorCode.INVALID_TARGET,
				UsingPetGroupId = p != null ? p.Account.PetGroupId : (byte)0,
				PetEquipList = p != null ? p.EquipPetIds.ToList() : new List<int>(new int[30])
			});
		}

		/// <summary>
		/// The pets of the list that are owned and in no deck; each is deleted (SC_DeletePet) before the answer.
		/// </summary>
		List<PetInfo> PetsToGive(Connection c, List<int> uids)
		{
			Player p = c.Player;
			if (p == null || uids == null || uids.Count == 0 || uids.Distinct().Count() != uids.Count)
				return null;
			var pets = uids.Select(uid => OwnedPet(p, uid)).ToList();
			if (pets.Any(pet => pet == null || p.EquipPetIds.Contains(pet.PetUID)))
				return null;
			foreach (PetInfo pet in pets)
			{
				PetRemove(p, pet);
				c.Send(new DeletePetAns { PetUID = pet.PetUID });
			}
			return pets;
		}

		void SellPet(Connection c, JObject o)
		{
			SellPetReq req = o.ToObject<SellPetReq>();
			var pets = PetsToGive(c, req.PetUIDList);
			if (pets == null)
			{
				c.Send(new SellPetAns { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			PetCharge(c, c.Player, -pets.Sum(PetSellPrice));
			c.Send(new SellPetAns { PetUID = pets[pets.Count - 1].PetUID });
		}

		/// <summary>
		/// Soul stones as UIPetSelect estimates them: SOULSTONE × (1 + training step) per pet, into the stone of the pet's grade (G1_SOULSTONE_01 ...).
		/// </summary>
		void DisassemblyPet(Connection c, JObject o)
		{
			DisassemblyPetReqPacket req = o.ToObject<DisassemblyPetReqPacket>();
			int[] stones = new int[6];
			var pets = PetsToGive(c, req.PetUIdList);
			if (pets == null)
			{
				c.Send(new ContentsErrorPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			foreach (PetInfo pet in pets)
			{
				int grade = PetGrade(pet);
				stones[grade - 1] += Tables.Int(PetRow(pet.PetTableID), "SOULSTONE") * (1 + pet.TrainingStep);
			}
			for (int i = 0; i < 6; i++)
			{
				if (stones[i] > 0)
					PetGiveItem(c, c.Player, Tables.Int(Tables.Find("Item", "NAME", "G" + (i + 1) + "_SOULSTONE_01"), "ID"), stones[i]);
			}
			c.Send(new DisassemblyPetAnsPacket { ItemArray = stones });
		}

		/// <summary>
		/// UIPetCompose's cost (the base's G_BASE_COST per feed plus each feed's G_FEED_COST) and experience
		/// (each feed's G_FEED_EXP × FEED_XP_REV %, × 1.5 for the base's class). The success type tells the outcome:
		/// GOOD, GREAT for a level gained, AWSOME for the level cap reached.
		/// </summary>
		void ComposePet(Connection c, JObject o)
		{
			ComposePetReqPacket req = o.ToObject<ComposePetReqPacket>();
			Player p = c.Player;
			PetInfo target = OwnedPet(p, req.BasePetUID);
			List<int> feedIds = req.FeedPetUIDList ?? new List<int>();
			var feeds = feedIds.Select(uid => OwnedPet(p, uid)).ToList();
			if (target == null || feeds.Count == 0 || feeds.Count > 6 || feedIds.Distinct().Count() != feeds.Count || feedIds.Contains(target.PetUID)
				|| feeds.Any(pet => pet == null || p.EquipPetIds.Contains(pet.PetUID)))
			{
				c.Send(new ComposePetAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			int cost = 0, exp = 0;
			var targetRow = PetRow(target.PetTableID);
			cost += PetLevelValue(target.Lv, PetGrade(target), "BASE_COST") * feeds.Count;
			foreach (PetInfo feed in feeds)
			{
				var row = PetRow(feed.PetTableID);
				cost += PetLevelValue(feed.Lv, PetGrade(feed), "FEED_COST");
				int feedExp = (int)(PetLevelValue(feed.Lv, PetGrade(feed), "FEED_EXP") * (Tables.Int(row, "FEED_XP_REV") / 100f));
				exp += (int)Math.Floor(feedExp * (Tables.Str(row, "CLASS") == Tables.Str(targetRow, "CLASS") ? 1.5f : 1f));
			}
			if (req.TutorialId != 0)
				cost = 0;
			if (p.Account.Rubit < cost)
			{
				c.Send(new ComposePetAnsPacket { ErrorCode = ContentsErrorCode.NOT_ENOUGH_RUBIT });
				return;
			}
			PetCharge(c, p, cost);
			foreach (PetInfo feed in feeds)
				PetRemove(p, feed);
			int before = target.Lv;
			PetAddExp(target, exp);
			c.Send(new ComposePetAnsPacket
			{
				PetInfo = target,
				DeletePetUIDList = feedIds,
				SuccessType = target.Lv >= Tables.Int(targetRow, "LEVEL_LIMIT_BASE") && before < target.Lv ? ComposeSuccessType.AWSOME
					: target.Lv > before ? ComposeSuccessType.GREAT : ComposeSuccessType.GOOD
			});
		}

		/// <summary>
		/// Each feed of the same kind raises the training step by one, up to 3; the cost is Pet_Training_Cost's SKILL for each feed's grade.
		/// </summary>
		void PetTraining(Connection c, JObject o)
		{
			PetTrainingReqPacket req = o.ToObject<PetTrainingReqPacket>();
			Player p = c.Player;
			PetInfo target = OwnedPet(p, req.BasePetUID);
			List<int> feedIds = req.FeedPetUIDList ?? new List<int>();
			var feeds = feedIds.Select(uid => OwnedPet(p, uid)).ToList();
			if (target == null || feeds.Count == 0 || target.TrainingStep + feeds.Count > 3 || feedIds.Distinct().Count() != feeds.Count
				|| Tables.Str(PetRow(target.PetTableID), "SKILL_BASE") == "FALSE"
				|| feeds.Any(pet => pet == null || pet == target || pet.PetTableID != target.PetTableID || p.EquipPetIds.Contains(pet.PetUID)))
			{
				c.Send(new PetTrainingAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			int cost = req.TutorialId != 0 ? 0 : feeds.Sum(pet => Tables.Int(Tables.Find("Pet_Training_Cost", "GRADE", PetGrade(pet)), "SKILL"));
			if (p.Account.Rubit < cost)
			{
				c.Send(new PetTrainingAnsPacket { ErrorCode = ContentsErrorCode.NOT_ENOUGH_RUBIT });
				return;
			}
			PetCharge(c, p, cost);
			foreach (PetInfo feed in feeds)
				PetRemove(p, feed);
			target.TrainingStep += (byte)feeds.Count;
			c.Send(new PetTrainingAnsPacket { PetInfo = target, FeedPetUIDList = feedIds });
		}

		/// <summary>
		/// A fully trained pet becomes its RANK_UP_PET, keeping its total experience (as UIPetBuildUp previews it) with the
		/// training reset; the feed (same grade and class) is removed; the cost is Pet_Training_Cost's STAT for the grade.
		/// </summary>
		void PetBuildUp(Connection c, JObject o)
		{
			PetBuildUpReqPacket req = o.ToObject<PetBuildUpReqPacket>();
			Player p = c.Player;
			PetInfo target = OwnedPet(p, req.BasePetUID);
			PetInfo feed = OwnedPet(p, req.FeedPetUID);
			var row = target != null ? PetRow(target.PetTableID) : null;
			var after = row != null ? Tables.Find("Pet", "NAME", Tables.Str(row, "RANK_UP_PET")) : null;
			var feedRow = feed != null ? PetRow(feed.PetTableID) : null;
			if (after == null || feed == null || feed == target || target.TrainingStep < 3 || Tables.Str(row, "STAT_BASE") == "FALSE"
				|| Tables.Str(feedRow, "STAT_FEED") == "FALSE" || PetGrade(feed) != PetGrade(target) || Tables.Str(feedRow, "CLASS") != Tables.Str(row, "CLASS"))
			{
				c.Send(new PetBuildUpAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			int cost = req.TutorialId != 0 ? 0 : Tables.Int(Tables.Find("Pet_Training_Cost", "GRADE", PetGrade(target)), "STAT");
			if (p.Account.Rubit < cost)
			{
				c.Send(new PetBuildUpAnsPacket { ErrorCode = ContentsErrorCode.NOT_ENOUGH_RUBIT });
				return;
			}
			PetCharge(c, p, cost);
			bool feedInDeck = p.EquipPetIds.Contains(feed.PetUID);
			PetRemove(p, feed);
			if (feedInDeck)
				c.Send(new FullEquipPetPacket { EquipPetIds = p.EquipPetIds, PetGroupId = p.Account.PetGroupId });

			int total = target.Lv >= Tables.Int(row, "LEVEL_LIMIT_BASE") ? 0 : target.CurExp;
			for (int level = 1; level < target.Lv; level++)
				total += PetRequiredExp(row, level);
			target.PetTableID = Tables.Int(after, "ID");
			target.Grade = (byte)Tables.Int(after, "GRADE");
			target.TrainingStep = 0;
			target.Lv = 1;
			target.CurExp = 0;
			PetAddExp(target, total);
			if (!p.GainPetIds.Contains(target.PetTableID))
				p.GainPetIds.Add(target.PetTableID);
			c.Send(new PetBuildUpAnsPacket { PetInfo = target, FeedPetUID = feed.PetUID });
		}

		/// <summary>
		/// A Collection row claimed with the materials the client lists (UICollectionBar.GetCollectionInfo): pets by uid, items
		/// by uid and amount. The materials are taken, the row's count raised, and RESULT given RESULT_COUNT times; a
		/// RANDOM_RESULT row gives a pet drawn from those of RESULT's grade and class.
		/// </summary>
		void RewardCollection(Connection c, JObject o)
		{
			RewardCollectionReqPacket req = o.ToObject<RewardCollectionReqPacket>();
			Player p = c.Player;
			var row = Tables.Find("Collection", "ID", req.TableId);
			ContentsErrorCode error = PetCollectionCheck(p, row, req);
			if (error != ContentsErrorCode.SUCCESS)
			{
				c.Send(new RewardCollectionRetPacket { Result = error, TableId = req.TableId });
				return;
			}

			for (int i = 0; i < req.InfoArr.Length; i++)
			{
				int need = Tables.Int(row, "BASE_COUNT" + (i + 1));
				foreach (int uid in req.InfoArr[i].UIDList.Take(need))
				{
					PetInfo pet = OwnedPet(p, uid);
					if (pet != null)
					{
						PetRemove(p, pet);
						c.Send(new DeletePetAns { PetUID = uid });
						continue;
					}
					SharedItemData item = p.Items.Find(it => it.ItemUniqueId == uid);
					item.Amount -= Math.Min(need, item.Amount);
					if (item.Amount > 0 && req.InfoArr[i].UIDList.Count == 1)
					{
						c.Send(new UpdateItemAmountPacket { ItemUniqueId = uid, Amount = item.Amount });
						continue;
					}
					p.Items.Remove(item);
					c.Send(new DeleteItemPacket { ItemUniqueId = uid });
				}
			}
			p.CollectionBits[req.TableId]++;

			string result = Tables.Str(row, "RESULT");
			var petRow = Tables.Find("Pet", "NAME", result);
			if (petRow != null && Tables.Int(row, "RANDOM_RESULT") == 1)
			{
				var pool = Tables.Rows("Pet").Where(r => Tables.Int(r, "GRADE") == Tables.Int(petRow, "GRADE") && Tables.Str(r, "CLASS") == Tables.Str(petRow, "CLASS")).ToList();
				petRow = pool[m_petRandom.Next(pool.Count)];
			}
			int count = Math.Max(Tables.Int(row, "RESULT_COUNT"), 1);
			var drop = new DropItem { Amount = count };
			if (petRow != null)
			{
				drop.Type = DropItemType.PET;
				drop.Id = Tables.Int(petRow, "ID");
				for (int i = 0; i < count; i++)
					PetCreate(c, p, drop.Id);
			}
			else
			{
				var itemRow = Tables.Find("Item", "NAME", result);
				drop.Type = DropItemType.ITEM;
				drop.Id = Tables.Int(itemRow, "ID");
				if (Tables.Str(itemRow, "CATEGORY") == "MAGICSTONE")
				{
					p.Account.MagicStone += count;
					c.Send(new UpdateMagicStonePacket { Total = p.Account.MagicStone, CashTotal = p.Account.CashMagicStone });
				}
				else
					PetGiveItem(c, p, drop.Id, count);
			}
			c.Send(new RewardCollectionRetPacket { Result = ContentsErrorCode.SUCCESS, TableId = req.TableId, DropItem = drop });
		}

		/// <summary>
		/// The row exists, is open (claimed fewer than REPLAY times) and every BASE is covered by the listed
		/// uids: BASE_COUNT pets of that name in no deck, or items of that name holding BASE_COUNT in all.
		/// </summary>
		ContentsErrorCode PetCollectionCheck(Player p, Dictionary<string, string> row, RewardCollectionReqPacket req)
		{
			if (p == null || row == null || req.TableId < 0 || req.TableId >= p.CollectionBits.Length || req.InfoArr == null)
				return ContentsErrorCode.INVALID_TARGET;
			if (p.CollectionBits[req.TableId] >= Math.Max(Tables.Int(row, "REPLAY"), 1))
				return ContentsErrorCode.INVALID_TARGET;
			var used = new HashSet<int>();
			for (int i = 0; i < 5; i++)
			{
				string name = Tables.Str(row, "BASE" + (i + 1));
				if (name == "0" || name == string.Empty)
					continue;
				if (i >= req.InfoArr.Length || req.InfoArr[i] == null || req.InfoArr[i].UIDList == null)
					return ContentsErrorCode.INVALID_VALUE;
				int need = Tables.Int(row, "BASE_COUNT" + (i + 1));
				var uids = req.InfoArr[i].UIDList.Take(need).ToList();
				if (uids.Any(uid => !used.Add(uid)))
					return ContentsErrorCode.INVALID_TARGET;
				var petRow = Tables.Find("Pet", "NAME", name);
				if (petRow != null)
				{
					if (uids.Count < need || uids.Any(uid => OwnedPet(p, uid) == null || OwnedPet(p, uid).PetTableID != Tables.Int(petRow, "ID") || p.EquipPetIds.Contains(uid)))
						return ContentsErrorCode.INVALID_TARGET;
					continue;
				}
				int tableId = Tables.Int(Tables.Find("Item", "NAME", name), "ID");
				var items = uids.Select(uid => p.Items.Find(it => it.ItemUniqueId == uid)).ToList();
				if (items.Any(it => it == null || it.TableId != tableId || p.EquipItemSlot.Contains(it.ItemUniqueId) || p.UsableItemSlot.Contains(it.ItemUniqueId))
					|| items.Sum(it => uids.Count == 1 ? it.Amount : 1) < need)
					return ContentsErrorCode.INVALID_TARGET;
			}
			return ContentsErrorCode.SUCCESS;
		}

		/// <summary>
		/// Every pet table id the player has had; when the client's sum differs, the whole list is sent with isReset.
		/// </summary>
		void GainPetIdList(Connection c, JObject o)
		{
			GainPetIdListReqPacket req = o.ToObject<GainPetIdListReqPacket>();
			Player p = c.Player;
			var gained = p != null ? p.GainPetIds : new List<int>();
			if (p != null)
				gained.AddRange(p.Pets.Select(pet => pet.PetTableID).Distinct().Where(id => !gained.Contains(id)).ToList());
			bool reset = gained.Sum() != req.GainPetTotalTableId;
			c.Send(new GainPetIdListAnsPacket { isReset = reset, GainPetIdList = reset ? gained.ToList() : new List<int>() });
		}

		/// <summary>
		/// This week's power-up: SharedConfig PET_POWERUP_PETS lists pet names ('|'), one a week in turn (weeks from Monday),
		/// at PET_POWERUP_RATE percent; no list, no power-up.
		/// </summary>
		void PetPowerUp(Connection c, JObject o)
		{
			var list = new Dictionary<int, int>();
			string[] names = Tables.Config("PET_POWERUP_PETS").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
			if (names.Length > 0)
			{
				int week = (int)((GameNow.Date - new DateTime(2001, 1, 1)).TotalDays / 7);
				var row = Tables.Find("Pet", "NAME", names[week % names.Length]);
				if (row != null)
					list[Tables.Int(row, "ID")] = Tables.Int(Tables.Find("SharedConfig", "NAME", "PET_POWERUP_RATE"), "INTVALUE");
			}
			c.Send(new PetPowerUpAnsPacket { WeekPetPowerUpDataList = list });
		}
	}
}
