// Stand-in game server: the item requests (sell, equip, potion slots, refine, the character-change ticket), by the client's own rules.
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
		void RegisterItemHandlers()
		{
			On(PacketIdEnum.CS_SellItemId, SellItem);
			On(PacketIdEnum.CS_RequestEquipItemId, EquipItem);
			On(PacketIdEnum.CS_ChangeUsableItemSlotId, ChangeUsableItemSlot);
			On(PacketIdEnum.CS_RequestRefineItemId, RefineItem);
			On(PacketIdEnum.CS_UseItemReqId, UseItem);
		}

		SharedItemData OwnedItem(Player p, int uid)
		{
			return p == null || uid == 0 ? null : p.Items.Find(i => i.ItemUniqueId == uid);
		}

		Dictionary<string, string> ItemRow(int tableId)
		{
			return Tables.Find("Item", "ID", tableId);
		}

		static T Parse<T>(Dictionary<string, string> row, string column) where T : struct
		{
			T value;
			return Enum.TryParse(Tables.Str(row, column).Trim(), true, out value) ? value : default(T);
		}

		int ConfigInt(string name)
		{
			return Tables.Int(Tables.Find("SharedConfig", "NAME", name), "INTVALUE");
		}

		/// <summary>
		/// ItemData.GetRubitSale: PRICE_GOLD · ITEM_SELL_RATE / 100 (integer), raised by ITEM_SELL_REFINE_WEIGHT % a refine level above 1, at least 1, times the amount.
		/// </summary>
		public int SellPrice(SharedItemData item)
		{
			int level = item.Level < 1 ? 1 : item.Level;
			int rate = ConfigInt("ITEM_SELL_RATE");
			int weight = ConfigInt("ITEM_SELL_REFINE_WEIGHT");
			int price = (int)(Tables.Int(ItemRow(item.TableId), "PRICE_GOLD") * rate / 100 * (1.0 + (level - 1) * weight / 100.0));
			return Math.Max(1, price) * item.Amount;
		}

		void RemoveItem(Player p, SharedItemData item)
		{
			p.Items.Remove(item);
			for (int i = 0; i < p.EquipItemSlot.Length; i++)
				if (p.EquipItemSlot[i] == item.ItemUniqueId)
					p.EquipItemSlot[i] = 0;
			for (int i = 0; i < p.UsableItemSlot.Length; i++)
				if (p.UsableItemSlot[i] == item.ItemUniqueId)
					p.UsableItemSlot[i] = 0;
		}

		/// <summary>
		/// Each listed item is removed (SC_DeleteItem) and its sale price added (SC_UpdateRubit); an equipped or NO_SELL item refuses the whole sale.
		/// </summary>
		void SellItem(Connection c, JObject o)
		{
			SellItemPacket req = o.ToObject<SellItemPacket>();
			Player p = c.Player;
			List<int> uids = req.ItemUniqueIdList ?? new List<int>();
			List<SharedItemData> items = uids.Distinct().Select(uid => OwnedItem(p, uid)).ToList();
			ContentsErrorCode error = ContentsErrorCode.SUCCESS;
			if (p == null || items.Count == 0 || items.Count != uids.Count || items.Any(i => i == null || Tables.Str(ItemRow(i.TableId), "NO_SELL").ToUpper() == "TRUE"))
				error = ContentsErrorCode.INVALID_TARGET;
			else if (items.Any(i => p.EquipItemSlot.Contains(i.ItemUniqueId) || p.UsableItemSlot.Contains(i.ItemUniqueId)))
				error = ContentsErrorCode.NOT_SELL_EQUIPED_ITEM;
			if (error == ContentsErrorCode.SUCCESS)
			{
				foreach (SharedItemData item in items)
				{
					p.Account.Rubit += SellPrice(item);
					RemoveItem(p, item);
					c.Send(new DeleteItemPacket { ItemUniqueId = item.ItemUniqueId });
				}
				c.Send(new UpdateRubitPacket { Total = p.Account.Rubit });
			}
			c.Send(new SellItemResultPacket { ErrorCode = error });
		}

		/// <summary>
		/// UserData.IsEquipment: which categories and EQUIP_SLOT kinds each part takes.
		/// </summary>
		static bool Fits(ItemEquipType part, ItemCategory category, ItemEquipSlotType slot)
		{
			switch (part)
			{
				case ItemEquipType.PRIMARY:
					return (category == ItemCategory.NONE || category == ItemCategory.ONEHAND || category == ItemCategory.TWOHAND)
						&& (slot == ItemEquipSlotType.NONE || slot == ItemEquipSlotType.BOTH || slot == ItemEquipSlotType.DEFAULT);
				case ItemEquipType.SECONDARY:
					return (category == ItemCategory.NONE || category == ItemCategory.ONEHAND || category == ItemCategory.SHIELD)
						&& (slot == ItemEquipSlotType.SUB || slot == ItemEquipSlotType.DEFAULT);
				case ItemEquipType.CHEST:
					return category == ItemCategory.CHEST;
				case ItemEquipType.LEGGINGS:
					return category == ItemCategory.LEG;
				case ItemEquipType.ACCESSORIES1:
				case ItemEquipType.ACCESSORIES2:
					return category == ItemCategory.ACC;
			}
			return false;
		}

		/// <summary>
		/// Uid 0 empties the part. Otherwise the client's rules: a two-hand primary frees SECONDARY, a SUB item frees a BOTH primary,
		/// and nothing goes into SECONDARY beside a two-hand primary.
		/// </summary>
		void EquipItem(Connection c, JObject o)
		{
			RequestEquipItemPacket req = o.ToObject<RequestEquipItemPacket>();
			Player p = c.Player;
			var answer = new EquipItemResultPacket { EquipType = req.Part, NewEquipItemUniqueId = req.UniqueId };
			SharedItemData item = OwnedItem(p, req.UniqueId);
			if (p == null || req.Part < ItemEquipType.PRIMARY || req.Part >= ItemEquipType.MAXCOUNT || (req.UniqueId != 0 && item == null))
			{
				answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
				c.Send(answer);
				return;
			}
			if (item == null)
			{
				p.EquipItemSlot[(int)req.Part] = 0;
				c.Send(answer);
				return;
			}

			var row = ItemRow(item.TableId);
			ItemCategory category = Parse<ItemCategory>(row, "CATEGORY");
			ItemEquipSlotType slot = Parse<ItemEquipSlotType>(row, "EQUIP_SLOT");
			var primary = ItemRow(OwnedItem(p, p.EquipItemSlot[(int)ItemEquipType.PRIMARY])?.TableId ?? 0);
			bool freesPrimary = slot == ItemEquipSlotType.SUB && primary != null && Parse<ItemEquipSlotType>(primary, "EQUIP_SLOT") == ItemEquipSlotType.BOTH;
			if (!Fits(req.Part, category, slot)
				|| (req.Part == ItemEquipType.SECONDARY && !freesPrimary && primary != null && Parse<ItemCategory>(primary, "CATEGORY") == ItemCategory.TWOHAND))
			{
				answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
				c.Send(answer);
				return;
			}
			if (req.Part == ItemEquipType.PRIMARY && category == ItemCategory.TWOHAND)
				p.EquipItemSlot[(int)ItemEquipType.SECONDARY] = 0;
			if (freesPrimary)
				p.EquipItemSlot[(int)ItemEquipType.PRIMARY] = 0;
			p.EquipItemSlot[(int)req.Part] = item.ItemUniqueId;
			c.Send(answer);
		}

		/// <summary>
		/// A potion goes into one of the five slots (uid 0 empties it); one potion holds one slot only, as SetEquipConsumeItem keeps it.
		/// </summary>
		void ChangeUsableItemSlot(Connection c, JObject o)
		{
			ChangeUsableItemSlotPacket req = o.ToObject<ChangeUsableItemSlotPacket>();
			Player p = c.Player;
			SharedItemData item = OwnedItem(p, req.ItemUniqueId);
			var answer = new ChangeUsableItemSlotResultPacket { Slot = req.Slot, ItemUniqueId = req.ItemUniqueId };
			if (p == null || req.Slot < ConsumeItemEquipType.SLOT_1 || req.Slot >= ConsumeItemEquipType.MAXCOUNT
				|| (req.ItemUniqueId != 0 && (item == null || Parse<ItemCategory>(ItemRow(item.TableId), "CATEGORY") != ItemCategory.POTION
					|| p.UsableItemSlot.Contains(req.ItemUniqueId))))
				answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
			else
				p.UsableItemSlot[(int)req.Slot] = req.ItemUniqueId;
			c.Send(answer);
		}

		/// <summary>
		/// The Item_Refine row of an item's level (refine level + REQUIRE_LEVEL − 1), or null below level 0.
		/// </summary>
		Dictionary<string, string> RefineRow(SharedItemData item)
		{
			int index = item.Level + Tables.Int(ItemRow(item.TableId), "REQUIRE_LEVEL") - 1;
			return index < 0 ? null : Tables.Find("Item_Refine", "LEVEL", index);
		}

		static string GradeColumn(Dictionary<string, string> itemRow, string suffix)
		{
			return Parse<ItemGrade>(itemRow, "GRADE") + suffix;
		}

		/// <summary>
		/// UIItemRefine.CalculateCost: the target's BASE_COST · REFINE_COST_REV % per material, plus each material's FEED_COST · its REFINE_COST_REV %.
		/// </summary>
		public int RefineCost(SharedItemData target, List<SharedItemData> materials)
		{
			var targetRow = ItemRow(target.TableId);
			int baseCost = Tables.Int(RefineRow(target), GradeColumn(targetRow, "_BASE_COST"));
			int cost = (int)(baseCost * Tables.Int(targetRow, "REFINE_COST_REV") / 100.0 * materials.Count);
			foreach (SharedItemData material in materials)
			{
				var row = ItemRow(material.TableId);
				var refine = RefineRow(material);
				if (refine != null)
					cost += (int)(Tables.Int(refine, GradeColumn(row, "_FEED_COST")) * Tables.Int(row, "REFINE_COST_REV") / 100.0);
			}
			return cost;
		}

		/// <summary>
		/// UIItemRefine.CalculateEXP: each material's FEED_EXP · FEED_XP_REV %, times ItemRefineHelper's same-category bonus, truncated per material.
		/// </summary>
		public int RefineExp(SharedItemData target, List<SharedItemData> materials)
		{
			ItemCategory targetCategory = Parse<ItemCategory>(ItemRow(target.TableId), "CATEGORY");
			int exp = 0;
			foreach (SharedItemData material in materials)
			{
				var row = ItemRow(material.TableId);
				var refine = RefineRow(material);
				if (refine == null)
					continue;
				float feed = Tables.Int(refine, GradeColumn(row, "_FEED_EXP"));
				float rev = Tables.Int(row, "FEED_XP_REV") * 0.01f;
				rev *= ItemRefineHelper.GetRefineCategoryBonusExp(targetCategory, Parse<ItemCategory>(row, "CATEGORY"));
				exp += (int)(feed * rev);
			}
			return exp;
		}

		/// <summary>
		/// ItemData.GetExpectedLevel: the exp climbs levels while it covers REQ_EXP · REQUIRE_XP_REV %, up to the item's last level.
		/// </summary>
		void AddRefineExp(SharedItemData item, int exp)
		{
			var row = ItemRow(item.TableId);
			int require = Tables.Int(row, "REQUIRE_LEVEL");
			int level = item.Level == 0 ? require : require + item.Level - 1;
			int last = item.Level == 0 ? require : require + Tables.Int(row, "MAX_REFINE") - 1;
			string column = GradeColumn(row, "_REQ_EXP");
			Func<int, int> need = l => Tables.Int(Tables.Find("Item_Refine", "LEVEL", l), column) * Tables.Int(row, "REQUIRE_XP_REV") / 100;
			int total = item.Exp + exp;
			while (level < last && total >= need(level))
			{
				total -= need(level);
				level++;
			}
			if (item.Level != 0)
				item.Level = (short)(level - require + 1);
			item.Exp = total;
		}

		/// <summary>
		/// The client's checks (rubit outside the refine tutorial, the level limit, equipped or repeated materials), then the materials
		/// deleted, the rubit taken and the target's level and exp raised; the client deletes the listed materials itself.
		/// </summary>
		void RefineItem(Connection c, JObject o)
		{
			RequestRefineItemPacket req = o.ToObject<RequestRefineItemPacket>();
			Player p = c.Player;
			SharedItemData target = OwnedItem(p, req.TargetItemUniqueId);
			List<int> uids = req.MaterialUniqueIdList ?? new List<int>();
			List<SharedItemData> materials = uids.Select(uid => OwnedItem(p, uid)).ToList();
			var answer = new RefineResultPacket { DeletedItemUniqueIdList = new List<int>() };
			var row = target != null ? ItemRow(target.TableId) : null;
			if (row == null || materials.Count == 0 || materials.Count > 6 || materials.Any(m => m == null || m == target) || uids.Distinct().Count() != uids.Count
				|| Tables.Int(row, "MAX_REFINE") <= 1 || materials.Any(m => Tables.Str(ItemRow(m.TableId), "NO_FEED").ToUpper() == "TRUE"))
				answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
			else if (materials.Any(m => p.EquipItemSlot.Contains(m.ItemUniqueId) || p.UsableItemSlot.Contains(m.ItemUniqueId)))
				answer.ErrorCode = ContentsErrorCode.CANNOT_WORK_WITH_EQUIPPED_ITEM;
			else if (target.Level >= Tables.Int(row, "MAX_REFINE") && target.Exp >= Tables.Int(RefineRow(target), GradeColumn(row, "_REQ_EXP")) * Tables.Int(row, "REQUIRE_XP_REV") / 100)
				answer.ErrorCode = ContentsErrorCode.LEVEL_LIMIT_REFINE;
			int cost = answer.ErrorCode != ContentsErrorCode.SUCCESS || req.TutorialId != 0 ? 0 : RefineCost(target, materials);
			if (p != null && p.Account.Rubit < cost)
				answer.ErrorCode = ContentsErrorCode.NOT_ENOUGH_RUBIT;
			if (answer.ErrorCode != ContentsErrorCode.SUCCESS)
			{
				c.Send(answer);
				return;
			}

			AddRefineExp(target, RefineExp(target, materials));
			foreach (SharedItemData material in materials)
			{
				RemoveItem(p, material);
				answer.DeletedItemUniqueIdList.Add(material.ItemUniqueId);
			}
			if (cost > 0)
			{
				p.Account.Rubit -= cost;
				c.Send(new UpdateRubitPacket { Total = p.Account.Rubit });
			}
			answer.TargetItem = target;
			answer.SuccessType = RefineSuccessType.NORMAL;
			c.Send(answer);
		}

		/// <summary>
		/// The character-change ticket: one CHANGE_FACE item (by uid) is used up and the account takes the Character row named by Value.
		/// </summary>
		void UseItem(Connection c, JObject o)
		{
			UseItemReqPacket req = o.ToObject<UseItemReqPacket>();
			Player p = c.Player;
			SharedItemData item = req.Type == UseItemType.UID ? OwnedItem(p, req.ItemId) : p?.Items.Find(i => i.TableId == req.ItemId);
			if (item == null || Parse<ItemCategory>(ItemRow(item.TableId), "CATEGORY") != ItemCategory.CHANGE_FACE || Tables.Find("Character", "ID", req.Value) == null)
			{
				c.Send(new UseItemAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			if (--item.Amount > 0)
				c.Send(new UpdateItemAmountPacket { ItemUniqueId = item.ItemUniqueId, Amount = item.Amount });
			else
			{
				RemoveItem(p, item);
				c.Send(new DeleteItemPacket { ItemUniqueId = item.ItemUniqueId });
			}
			p.Account.CharId = req.Value;
			c.Send(new UseItemAnsPacket { ErrorCode = ContentsErrorCode.SUCCESS });
		}
	}
}
