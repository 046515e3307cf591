// Stand-in game server: mail, presents and present points (network notes 3.1, 5.4); the list itself is GetMailList in GameHandlers.cs.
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
		/// <summary>
		/// Present points a day (the client's presentPointMax), and what one friend present holds: adventure points.
		/// </summary>
		const int PresentPointMax = 3;
		const string FriendPresentItem = "ITEM_ADVPOINT";
		const int FriendPresentAmount = 10;
		const int MailDays = 30;

		void RegisterMailHandlers()
		{
			On(PacketIdEnum.CS_SendMailId, SendMail);
			On(PacketIdEnum.CS_OpenPresentId, (c, o) => c.Send(OpenPresent(c, o.ToObject<OpenPresentPacket>().MailUID)));
			On(PacketIdEnum.CS_DeleteMailId, DeleteMail);
			On(PacketIdEnum.CS_ReadAllMailId, ReadAllMail);
		}

		/// <summary>
		/// The present points left today; they are refilled on the first use of a new day.
		/// </summary>
		int PresentPoints(Player p)
		{
			if (p.PresentPointDay != Today)
			{
				p.PresentPointDay = Today;
				p.PresentPoint = PresentPointMax;
			}
			return p.PresentPoint;
		}

		/// <summary>
		/// A mail to the named player; a friend present costs one present point and carries adventure points.
		/// </summary>
		void SendMail(Connection c, JObject o)
		{
			SendMailPacket req = o.ToObject<SendMailPacket>();
			Player me = c.Player, other = ByName(req.ReceiverName);
			var answer = new SendMailRetPacket();
			if (other == null || other == me)
				answer.ErrorCode = ContentsErrorCode.INVALID_TARGET;
			else if (req.FriendPresent && (!me.Friends.ContainsKey(other.Account.Id) || PresentPoints(me) <= 0))
				answer.ErrorCode = ContentsErrorCode.INVALID_VALUE;
			else
			{
				if (req.FriendPresent)
					me.PresentPoint--;
				AddMail(other, me, req.Content, req.FriendPresent, DropItemType.ITEM,
					req.FriendPresent ? Tables.Int(Tables.Find("Item", "NAME", FriendPresentItem), "ID") : 0, req.FriendPresent ? FriendPresentAmount : 0);
			}
			answer.PresentPoint = (short)PresentPoints(me);
			c.Send(answer);
		}

		void AddMail(Player to, Player from, string content, bool present, DropItemType type, int itemId, int amount)
		{
			to.Mails.Add(new MailInfo
			{
				MailUID = Store.NextUid++,
				SenderUID = (int)from.Account.Id,
				SenderName = from.Account.Name,
				CharId = from.Account.CharId,
				Content = content,
				IsPresent = present,
				ItemType = type,
				ItemId = itemId,
				ItemAmount = amount,
				NewMail = true,
				SendTime = DateTime.UtcNow,
				ExpireTime = DateTime.UtcNow.AddDays(MailDays)
			});
		}

		/// <summary>
		/// Gives the mail's item or pet (pushed first), and keeps the mail as a receipt (ItemId 0), as the client marks it.
		/// </summary>
		OpenPresentRetPacket OpenPresent(Connection c, int mailUid)
		{
			MailInfo mail = c.Player.Mails.Find(m => m.MailUID == mailUid);
			var row = mail == null ? null : Tables.Find(mail.ItemType == DropItemType.PET ? "Pet" : "Item", "ID", mail.ItemId);
			if (mail == null || !mail.IsPresent || row == null || Grant(c, c.Player, Tables.Str(row, "NAME"), Math.Max(1, mail.ItemAmount), 1) == null)
				return new OpenPresentRetPacket { Result = ContentsErrorCode.INVALID_TARGET };
			var answer = new OpenPresentRetPacket { SenderName = mail.SenderName, Type = mail.ItemType, ItemTableId = mail.ItemId, Amount = mail.ItemAmount };
			mail.ItemId = 0;
			mail.NewMail = false;
			return answer;
		}

		void DeleteMail(Connection c, JObject o)
		{
			int uid = o.ToObject<DeleteMailPacket>().MailUID;
			c.Send(new DeleteMailRetPacket
			{
				Result = c.Player.Mails.RemoveAll(m => m.MailUID == uid) > 0 ? ContentsErrorCode.SUCCESS : ContentsErrorCode.INVALID_TARGET,
				MailUID = uid
			});
		}

		/// <summary>
		/// Takes every mail of one box (system mail has no sender) from EndMailUID to BeginMailUID: the presents are opened
		/// (each answer pushed for the client's gift queue) and the mails removed. The answer holds the range of the mails taken
		/// (-1 when none), which the client clears from its list.
		/// </summary>
		void ReadAllMail(Connection c, JObject o)
		{
			ReadAllMailReqPacket req = o.ToObject<ReadAllMailReqPacket>();
			List<MailInfo> box = c.Player.Mails.Where(m => m.MailUID >= req.EndMailUID && m.MailUID <= req.BeginMailUID && (m.SenderUID == 0) == req.ReadSystemMail).ToList();
			foreach (MailInfo mail in box)
			{
				if (mail.IsPresent && mail.ItemId != 0)
					c.Send(OpenPresent(c, mail.MailUID));
				c.Player.Mails.Remove(mail);
			}
			IEnumerable<int> taken = box.Select(m => m.MailUID).DefaultIfEmpty(-1);
			c.Send(new ReadAllMailRetPacket { BeginMailUID = taken.Max(), EndMailUID = taken.Min(), IsSystemMailBox = req.ReadSystemMail });
		}
	}
}
