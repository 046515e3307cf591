// Stand-in game server: the game server's request handlers, one per request id (network notes sections 4 and 5).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>
		/// Items and pets per full-list packet, so each frame stays well under the client's 8 KB.
		/// </summary>
		const int ListPage = 40;
		const int MailPage = 10;

		void RegisterGameHandlers()
		{
			On(PacketIdEnum.CS_LoginId, Login);
			On(PacketIdEnum.CS_MakeUserAnsId, MakeUser);
			On(PacketIdEnum.CS_RequestUserFullDataId, (c, o) => SendFullData(c, c.Player));
			On(PacketIdEnum.CS_VerifyDataReqId, VerifyData);
			On(PacketIdEnum.CS_GetMailListId, GetMailList);
			On(PacketIdEnum.CS_PetPowerUpReqId, PetPowerUp);
			On(PacketIdEnum.CS_RequestPvpSummaryInfoId, PvpSummary);
			On(PacketIdEnum.CS_FriendNewMarkReqId, (c, o) => c.Send(new FriendNewMarkAnsPacket { IsNew = HasNewFriends(c.Player), InviteCodeUsedCount = c.Player != null ? c.Player.Account.InviteCodeUsedCount : 0 }));
			On(PacketIdEnum.CS_UpdateEventDungeonListReqId, (c, o) => c.Send(new SendEventDungeonListPacket { EventDungeonDataList = OpenEvents() }));
		}

		/// <summary>
		/// Server time is the game's time zone (UTC+9), as the client takes it.
		/// </summary>
		static DateTime GameNow { get { return DateTime.UtcNow.AddHours(9); } }

		static int Today { get { return int.Parse(GameNow.ToString("yyyyMMdd", CultureInfo.InvariantCulture)); } }

		void Login(Connection c, JObject o)
		{
			LoginPacket req = o.ToObject<LoginPacket>();
			c.Player = Store.Find(req.MachineId);
			if (c.Player == null && MovedAway(c, req.MachineId))
				return;
			if (c.Player == null)
			{
				c.Send(new MakeUserReqPacket());
				return;
			}

			Player p = c.Player;
			DailySpotReset(p);
			if (req.LoginType == LoginType.RECONNECT)
			{
				c.Send(new ReconnectAnsPacket { Success = true, StageResetDay = p.Account.ResetSpotDay, StandardTime = DateTime.UtcNow });
				return;
			}

			// the login answer alone: the client loads its local files and checks them with VerifyDataReq, asking for the
			// full data only when they differ from the stored state
			p.Account.LastLoginDate = DateTime.UtcNow;
			c.Send(new UserLoginDataPacket
			{
				LoginType = req.LoginType,
				StageResetDay = p.Account.ResetSpotDay,
				StandardTime = DateTime.UtcNow,
				PresentPoint = p.PresentPoint,
				BannerValue = SaleBanners,
				MyUserData = p.Account
			});
			// the adventure points others gave by taking this player along since its last login
			if (p.GivenAdventurePoint > 0)
				c.Send(new OtherGivenAdventurePointPacket { Point = p.GivenAdventurePoint });
			p.GivenAdventurePoint = 0;
			// the open gambles, unasked, so the Inn and the menu count the adventure gacha's draws before the gacha page asks
			c.Send(new AvailableGamblePacket { GambleList = OpenGambles() });
		}

		/// <summary>
		/// Once a day the stages of the spots the Spot table marks RESET go back to uncleared, as the client's DailySpotReset does.
		/// </summary>
		void DailySpotReset(Player p)
		{
			int today = Today;
			if (p.Account.ResetSpotDay == today)
				return;
			foreach (var spot in Tables.Rows("Spot").Where(row => Tables.Int(row, "RESET") == 1))
			{
				foreach (var column in spot.Where(cell => cell.Key.StartsWith("STAGE_") && cell.Value != "0" && cell.Value != string.Empty))
				{
					var stage = Tables.Find("Stage", "NAME", column.Value);
					if (stage != null)
						p.Stages[Tables.Int(stage, "ID")] = 0;
				}
			}
			p.Account.ResetSpotDay = today;
		}

		void MakeUser(Connection c, JObject o)
		{
			MakeUserAnsPacket req = o.ToObject<MakeUserAnsPacket>();
			Player p = Store.Find(req.MachineId);
			if (p == null)
			{
				var level = Tables.Find("PC_Level_Up", "LEVEL", 1);
				p = new Player();
				UserFullData a = p.Account;
				a.Id = Store.NextUserId++;
				a.ServiceId = (1000000000L + a.Id * 7919).ToString();
				a.MachineId = req.MachineId;
				a.Name = req.Name;
				a.CharId = req.CharId;
				a.Level = 1;
				a.InvenSlotCount = (short)Tables.Int(level, "ITEM_INVEN");
				a.PetSlotCount = (short)Tables.Int(level, "PET_INVEN");
				a.FriendSlotCount = (short)Tables.Int(level, "FRIEND_LIST");
				a.LastStaminaRegenTime = DateTime.UtcNow.AddSeconds(-360 * Tables.Int(level, "MAX_STAMINA"));
				a.LastLoginDate = DateTime.UtcNow;
				a.InviteCode = a.ServiceId;
				a.ResetSpotDay = Today;
				Store.Players[req.MachineId] = p;
			}
			c.Player = p;
			SendFullData(c, p);
		}

		/// <summary>
		/// The full data in the order the client reads it (network notes section 4): 1001, 1011 pages, 1018, 1062, 1029 pages,
		/// 1031, 1046, 1114, 1069, and 1025.
		/// </summary>
		void SendFullData(Connection c, Player p)
		{
			if (p == null)
			{
				c.Send(new ContentsErrorPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			c.Send(new UserFullDataPacket { MyUserData = p.Account });
			for (int seq = 0; seq == 0 || seq * ListPage < p.Items.Count; seq++)
				c.Send(new FullItemListPacket { Seq = seq, ItemList = p.Items.Skip(seq * ListPage).Take(ListPage).ToList() });
			c.Send(new FullEquipItemPacket { EquipItemSlot = p.EquipItemSlot });
			c.Send(new FullUsableItemSlotPacket { UsableItemSlot = p.UsableItemSlot });
			for (int seq = 0; seq == 0 || seq * ListPage < p.Pets.Count; seq++)
				c.Send(new FullPetListPacket { Seq = seq, PetList = p.Pets.Skip(seq * ListPage).Take(ListPage).ToList() });
			c.Send(new FullEquipPetPacket { EquipPetIds = p.EquipPetIds, PetGroupId = p.Account.PetGroupId });
			c.Send(new FullSpotInfoPacket { SpotClearInfo = p.Spots, IsFirst = true });
			c.Send(new FullStageInfoPacket { FullStageInfo = p.Stages.Select(s => new StageHistoryInfo(s.Key, s.Value)).ToList(), IsFirst = true });
			c.Send(new CollectionDataRetPacket { BitData = p.CollectionBits });
			c.Send(new PacketBase(PacketIdEnum.SC_UserFullDataEndId));
		}

		/// <summary>
		/// The client's sums (UserData.CheckVerifyData) for the groups it flags, from the stored state; spot 1 is always open there.
		/// </summary>
		void VerifyData(Connection c, JObject o)
		{
			VerifyDataReqPacket req = o.ToObject<VerifyDataReqPacket>();
			Player p = c.Player;
			VerifyDataErrorType wrong = VerifyDataErrorType.NONE;
			if (p == null)
				wrong = req.VerifyType;

			if (p != null && (req.VerifyType & VerifyDataErrorType.ITEM) > 0)
			{
				var items = p.Items;
				if (req.ItemCount != items.Count
					|| req.ItemTotalUId != items.Sum(i => (long)i.ItemUniqueId)
					|| req.ItemTotalAmount != items.Sum(i => i.Amount)
					|| req.ItemTotalLevelExp != items.Sum(i => (long)i.Level + i.Exp)
					|| req.ItemEquipValue != p.EquipItemSlot.Sum(uid => (long)uid)
					|| req.UsableItemSlotValue != p.UsableItemSlot.Sum(uid => (long)uid))
					wrong |= VerifyDataErrorType.ITEM;
			}
			if (p != null && (req.VerifyType & VerifyDataErrorType.PET) > 0)
			{
				if (req.PetCount != p.Pets.Count
					|| req.PetTotalUId != p.Pets.Sum(pet => (long)pet.PetUID)
					|| req.PetTotalTableId != p.Pets.Sum(pet => pet.PetTableID)
					|| req.PetEquipValue != p.EquipPetIds.Sum(uid => (long)uid))
					wrong |= VerifyDataErrorType.PET;
			}
			if (p != null && (req.VerifyType & VerifyDataErrorType.SPOTSTAGE) > 0)
			{
				var spots = new HashSet<int>(p.Spots.Keys) { 1 };
				if (req.SpotCount != spots.Count
					|| req.SpotTotalId != spots.Sum()
					|| req.StageCount != p.Stages.Count
					|| req.StageTotalId != p.Stages.Keys.Sum()
					|| req.StageTotalClearCount != p.Stages.Values.Sum())
					wrong |= VerifyDataErrorType.SPOTSTAGE;
			}
			c.Send(new VerifyDataAnsPacket
			{
				ErrorCode = wrong == VerifyDataErrorType.NONE ? ContentsErrorCode.SUCCESS : ContentsErrorCode.INVALID_VALUE,
				DataErrorType = (byte)wrong
			});
			// the first login of a game day gives its bonus once the login's check has passed, so the checked data lacks the reward
			if (req.IsLogin && wrong == VerifyDataErrorType.NONE)
				LoginBonusCheck(c, o);
		}

		/// <summary>
		/// The newest page for CurrentMailUID 0, else the page older than that uid.
		/// </summary>
		void GetMailList(Connection c, JObject o)
		{
			GetMailListPacket req = o.ToObject<GetMailListPacket>();
			List<MailInfo> mails = c.Player != null ? c.Player.Mails : new List<MailInfo>();
			c.Send(new GetMailListRetPacket
			{
				Result = ContentsErrorCode.SUCCESS,
				TotalCount = (short)mails.Count,
				MailList = mails.Where(m => req.CurrentMailUID <= 0 || m.MailUID < req.CurrentMailUID)
					.OrderByDescending(m => m.MailUID).Take(MailPage).ToList()
			});
		}

		void PvpSummary(Connection c, JObject o)
		{
			c.Send(PvpSummaryOf(c, c.Player));
		}

		/// <summary>
		/// The Event rows open now (START_DATE to END_DATE in game time; a row without dates is always open).
		/// The client takes 9 hours off EndTime, so it is sent in game time.
		/// </summary>
		List<EventDungeonData> OpenEvents()
		{
			var list = new List<EventDungeonData>();
			DateTime now = GameNow;
			foreach (var row in Tables.Rows("Event"))
			{
				DateTime start, end;
				bool hasStart = DateTime.TryParse(Tables.Str(row, "START_DATE"), CultureInfo.InvariantCulture, DateTimeStyles.None, out start);
				bool hasEnd = DateTime.TryParse(Tables.Str(row, "END_DATE"), CultureInfo.InvariantCulture, DateTimeStyles.None, out end);
				if ((hasStart && now < start) || (hasEnd && now > end))
					continue;
				list.Add(new EventDungeonData
				{
					EventId = Tables.Int(row, "ID"),
					EndTime = DateTime.SpecifyKind(hasEnd ? end : now.Date.AddDays(1), DateTimeKind.Utc)
				});
			}
			return list;
		}
	}
}
