// Stand-in game server: the Rubit shop, the gacha (Gamble rows drawn from Drop_Group at its rates) and the cash shop; no store receipt is valid here.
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
		readonly Random m_gambleRandom = new Random();

		void RegisterShopHandlers()
		{
			On(PacketIdEnum.CS_BuyItemId, BuyItem);
			On(PacketIdEnum.CS_AvailableGambleReqId, (c, o) => c.Send(new AvailableGamblePacket { GambleList = OpenGambles() }));
			On(PacketIdEnum.CS_GambleReqId, Gamble);
			On(PacketIdEnum.CS_OpenSaleCashDataListReqId, OpenSaleCashDataList);
			On(PacketIdEnum.CS_RegisterBirthDateReqId, (c, o) => { if (c.Player != null) c.Player.Account.BirthDate = o.ToObject<RegisterBirthDateReqPacket>().Date; });
			On(PacketIdEnum.CS_BuyCashItemReqId, BuyCashItem);
			On(PacketIdEnum.CS_ChangeCashShopStateReqId, ChangeCashShopState);
		}

		/// <summary>
		/// The item names on sale at the level (Sale_List row of that LEVEL, its SALE_SLOTs naming Sale_Item_List rows).
		/// </summary>
		HashSet<string> OnSale(int level)
		{
			var names = new HashSet<string>();
			var sale = Tables.Find("Sale_List", "LEVEL", level);
			for (int slot = 1; sale != null && slot <= 5; slot++)
			{
				var list = Tables.Find("Sale_Item_List", "NAME", Tables.Str(sale, "SALE_SLOT" + slot));
				for (int i = 1; list != null && i <= 20; i++)
					names.Add(Tables.Str(list, "SALE" + i));
			}
			return names;
		}

		/// <summary>
		/// PRICE_GOLD × Amount from the Rubit; the bought item is always a new entry, the last in the inventory, as UIWindowBuyItem takes it.
		/// </summary>
		void BuyItem(Connection c, JObject o)
		{
			BuyItemPacket req = o.ToObject<BuyItemPacket>();
			Player p = c.Player;
			var row = ItemRow(req.TableId);
			if (p == null || row == null || req.Amount <= 0 || req.Amount > Math.Max(1, Tables.Int(row, "MAX_STACK"))
				|| !OnSale(p.Account.Level).Contains(Tables.Str(row, "NAME")) || p.Items.Count >= p.Account.InvenSlotCount)
			{
				c.Send(new BuyItemResultPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			long price = (long)Tables.Int(row, "PRICE_GOLD") * req.Amount;
			if (p.Account.Rubit < price)
			{
				c.Send(new BuyItemResultPacket { ErrorCode = ContentsErrorCode.NOT_ENOUGH_RUBIT });
				return;
			}
			p.Account.Rubit -= (int)price;
			c.Send(new UpdateRubitPacket { Total = p.Account.Rubit });
			var item = new SharedItemData { ItemUniqueId = Store.NextUid++, TableId = req.TableId, Amount = req.Amount, Level = 1 };
			p.Items.Add(item);
			c.Send(new AddItemPacket { ItemData = item });
			c.Send(new BuyItemResultPacket { ErrorCode = ContentsErrorCode.SUCCESS });
		}

		/// <summary>
		/// The Gamble rows marked USABLE, each paid in the Item row its COST names, COST_NUM per draw.
		/// </summary>
		List<OpenGambleData> OpenGambles()
		{
			return Tables.Rows("Gamble").Where(row => Tables.Str(row, "USABLE").ToUpper() == "TRUE")
				.Select(row => new OpenGambleData
				{
					TableId = Tables.Int(row, "ID"),
					CostItemTableId = Tables.Int(Tables.Find("Item", "NAME", Tables.Str(row, "COST")), "ID"),
					CostAmount = Tables.Int(row, "COST_NUM"),
					Order = Tables.Int(row, "ID")
				}).ToList();
		}

		/// <summary>
		/// One row of the group, chosen by its RATE among the group's rates.
		/// </summary>
		Dictionary<string, string> Draw(string group)
		{
			var rows = Tables.Rows("Drop_Group").Where(row => Tables.Str(row, "GROUP") == group && Tables.Int(row, "RATE") > 0).ToList();
			int roll = m_gambleRandom.Next(rows.Sum(row => Tables.Int(row, "RATE")));
			foreach (var row in rows)
			{
				roll -= Tables.Int(row, "RATE");
				if (roll < 0)
					return row;
			}
			return null;
		}

		/// <summary>
		/// The cost (count × COST_NUM) in the row's currency: magic stones (free ones first), adventure points or the gacha token of
		/// that item; then each draw from DROP_GROUP, a pet (SC_CreatePet) or an item (SC_AddItem / amount update).
		/// </summary>
		void Gamble(Connection c, JObject o)
		{
			GambleReqPacket req = o.ToObject<GambleReqPacket>();
			Player p = c.Player;
			OpenGambleData gamble = OpenGambles().Find(g => g.TableId == req.TableId);
			var row = Tables.Find("Gamble", "ID", req.TableId);
			var answer = new GambleResultPacket();
			if (p == null || gamble == null || req.UseCount < 1 || req.UseCount > 10 || !Tables.Rows("Drop_Group").Any(d => Tables.Str(d, "GROUP") == Tables.Str(row, "DROP_GROUP")))
			{
				answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
				c.Send(answer);
				return;
			}
			int cost = gamble.CostAmount * req.UseCount;
			UserFullData a = p.Account;
			int tokens;
			a.GachaTokenMap.TryGetValue(gamble.CostItemTableId, out tokens);
			string currency = Tables.Str(ItemRow(gamble.CostItemTableId), "CATEGORY");
			if (currency == "MAGICSTONE" ? a.TotalMagicStone < cost : currency == "A_POINT" ? a.AdventurePoint < cost : tokens < cost)
			{
				answer.ErrorCode = currency == "MAGICSTONE" ? ContentsErrorCode.NOT_ENOUGH_MAGICSTONE : ContentsErrorCode.INVALID_VALUE;
				c.Send(answer);
				return;
			}
			if (currency == "MAGICSTONE")
				SpendMagicStone(c, p, cost);
			else if (currency == "A_POINT")
			{
				a.AdventurePoint -= cost;
				c.Send(new UpdateAdventurePointPacket { Total = a.AdventurePoint });
			}
			else
			{
				a.GachaTokenMap[gamble.CostItemTableId] = tokens - cost;
				c.Send(new UpdateGachaTokenAnsPacket { ItemTableId = gamble.CostItemTableId, Amount = tokens - cost });
			}

			for (int i = 0; i < req.UseCount; i++)
			{
				var drop = Draw(Tables.Str(row, "DROP_GROUP"));
				int amount = Math.Max(1, Tables.Int(drop, "AMOUNT"));
				if (Tables.Str(drop, "TYPE") == "PET")
				{
					PetInfo pet = PetCreate(c, p, Tables.Int(Tables.Find("Pet", "NAME", Tables.Str(drop, "TARGET")), "ID"));
					answer.GainItemList.Add(new DropItem { Type = DropItemType.PET, Id = pet.PetTableID, Amount = 1 });
				}
				else
				{
					DropItemEx item = Grant(c, p, Tables.Str(drop, "TARGET"), amount, 1);
					answer.GainItemList.Add(new DropItem { Type = DropItemType.ITEM, Id = item.Id, Amount = item.Amount });
				}
			}
			c.Send(answer);
		}

		void SpendMagicStone(Connection c, Player p, int cost)
		{
			UserFullData a = p.Account;
			int free = Math.Min(a.MagicStone, cost);
			a.MagicStone -= free;
			a.CashMagicStone -= cost - free;
			c.Send(new UpdateMagicStonePacket { Total = a.MagicStone, CashTotal = a.CashMagicStone });
		}

		/// <summary>
		/// The Sale_Cash rows of the asked store (or ALL), open until the end of the game day.
		/// </summary>
		void OpenSaleCashDataList(Connection c, JObject o)
		{
			string store = o.ToObject<OpenSaleCashDataListReqPacket>().ShopType.ToString();
			DateTime end = DateTime.SpecifyKind(GameNow.Date.AddDays(1).AddHours(-9), DateTimeKind.Utc);
			c.Send(new OpenSaleCashDataListAnsPacket
			{
				OpenSaleCashDataList = Tables.Rows("Sale_Cash").Where(row => Tables.Str(row, "STORE_TYPE") == store || Tables.Str(row, "STORE_TYPE") == "ALL")
					.Select(row => new OpenSaleCashData { Id = Tables.Int(row, "ID"), EndTime = end }).ToList()
			});
		}

		/// <summary>
		/// A magic-stone good: the stones taken, then by PURCHASE_TYPE more item or pet slots (up to the level's PC_Level_Up limit),
		/// stamina filled to its maximum, or rubit. Cash goods go through the store.
		/// </summary>
		void BuyCashItem(Connection c, JObject o)
		{
			int id = o.ToObject<BuyCashItemReqPacket>().CashItemId;
			Player p = c.Player;
			var row = Tables.Find("Sale_Cash", "ID", id);
			int cost, amount = Tables.Int(row, "PURCHASE_AMOUNT");
			ContentsErrorCode error = ContentsErrorCode.SUCCESS;
			if (p == null || Tables.Str(row, "COST_TYPE") != "MAGICSTONE" || !int.TryParse(Tables.Str(row, "COST_AMOUNT"), out cost) || amount <= 0)
			{
				c.Send(new BuyCashItemAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			UserFullData a = p.Account;
			var level = Tables.Find("PC_Level_Up", "LEVEL", a.Level);
			string type = Tables.Str(row, "PURCHASE_TYPE");
			if ((type == "ITEM_INVEN" && a.InvenSlotCount + amount > Tables.Int(level, "ITEM_INVEN"))
				|| (type == "PET_INVEN" && a.PetSlotCount + amount > Tables.Int(level, "PET_INVEN"))
				|| (type != "ITEM_INVEN" && type != "PET_INVEN" && type != "RECOVER_STAMINA" && type != "RUBIT"))
				error = ContentsErrorCode.INVALID_VALUE;
			else if (a.TotalMagicStone < cost)
				error = ContentsErrorCode.NOT_ENOUGH_MAGICSTONE;
			if (error != ContentsErrorCode.SUCCESS)
			{
				c.Send(new BuyCashItemAnsPacket { ErrorCode = error });
				return;
			}

			SpendMagicStone(c, p, cost);
			switch (type)
			{
				case "ITEM_INVEN":
					a.InvenSlotCount += (short)amount;
					c.Send(new UpdateInvenSlotPacket { TotalSlotCount = a.InvenSlotCount });
					break;
				case "PET_INVEN":
					a.PetSlotCount += (short)amount;
					c.Send(new UpdatePetSlotPacket { TotalSlotCount = a.PetSlotCount });
					break;
				case "RECOVER_STAMINA":
					// one point past full, so the client's clock offset cannot read it one short; the client pins it at its maximum
					a.LastStaminaRegenTime = DateTime.UtcNow.AddSeconds(-360 * (Tables.Int(level, "MAX_STAMINA") + a.AbsoluteStamina + 1));
					c.Send(new UpdateStaminaPacket { RegenTime = a.LastStaminaRegenTime, AdditionalStamina = a.AdditionalStamina });
					break;
				case "RUBIT":
					a.Rubit += amount;
					c.Send(new UpdateRubitPacket { Total = a.Rubit });
					break;
			}
			c.Send(new BuyCashItemAnsPacket { ErrorCode = ContentsErrorCode.SUCCESS });
		}

		/// <summary>
		/// The store purchase steps (BillingMgr): a buy request for a CASH row of that store is let through; a store receipt
		/// (BUY_RESPONSE_SHOP) cannot be checked with any store here, so it is refused and nothing is given; consume steps have no
		/// accepted purchase behind them; NONE (a cancel) is acknowledged.
		/// </summary>
		void ChangeCashShopState(Connection c, JObject o)
		{
			ChangeCashShopStateReqPacket req = o.ToObject<ChangeCashShopStateReqPacket>();
			var row = Tables.Find("Sale_Cash", "ID", req.CashItemId);
			var answer = new ChangeCashShopStateAnsPacket { State = req.State };
			switch (req.State)
			{
				case CashProgressState.NONE:
					break;
				case CashProgressState.BUY_REQUEST_SHOP:
					if (c.Player == null || Tables.Str(row, "COST_TYPE") != "CASH" || Tables.Str(row, "STORE_TYPE") != req.Type.ToString())
						answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
					break;
				case CashProgressState.BUY_RESPONSE_SHOP:
					answer.ErrorCode = ContentsErrorCode.INVALID_VALUE;
					break;
				default:
					answer.ErrorCode = ContentsErrorCode.INVALID_CASH_STATE;
					break;
			}
			c.Send(answer);
		}
	}
}
