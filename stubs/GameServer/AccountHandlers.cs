// Stand-in game server: device change, the daily login bonus, coupons, the review reward, the greeting memo, the push state and the refused admin commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Coupon
	{
		public string Code;
		public string Reward;
		public int Amount;
		public DateTime Expires;
	}

	public partial class Server
	{
		const int ReviewStones = 5;

		/// <summary>
		/// Today's sale banners, as the operator sets them: bit n shows the Url row SALEBANNERIMAGE(n+1) after login.
		/// </summary>
		public int SaleBanners;

		List<Coupon> m_coupons;

		void RegisterAccountHandlers()
		{
			On(PacketIdEnum.CS_RegisterMachineChangeInfoId, RegisterMachineChangeInfo);
			On(PacketIdEnum.CS_ChangeMachineReqId, ChangeMachine);
			On(PacketIdEnum.CS_LoginBonusCheckReqId, LoginBonusCheck);
			On(PacketIdEnum.CS_UseCouponId, UseCoupon);
			On(PacketIdEnum.CS_WriteReviewRewardReqId, WriteReviewReward);
			On(PacketIdEnum.CS_UpdateMemoReqId, (c, o) => { if (c.Player != null) c.Player.Account.Memo = o.ToObject<UpdateMemoReqPacket>().Memo; });
			On(PacketIdEnum.CS_UpdatePushStateReqId, UpdatePushState);
			// a game's server is not rebuilt: no operator's command is run here, so each is refused
			On(PacketIdEnum.CS_AdminCommandId, (c, o) => c.Send(new AdminCommandErrorPacket { ErrorCode = ContentsErrorCode.INVALID_VALUE }));
		}

		void RegisterMachineChangeInfo(Connection c, JObject o)
		{
			string password = o.ToObject<RegisterMachineChangeInfoPacket>().Password ?? string.Empty;
			ContentsErrorCode error = c.Player == null ? ContentsErrorCode.INVALID_TARGET
				: password.Length < 4 || password.Length > 8 ? ContentsErrorCode.INVALID_PASSWORD_LENGTH : ContentsErrorCode.SUCCESS;
			if (error == ContentsErrorCode.SUCCESS)
			{
				c.Player.MachineChangePassword = password;
				c.Send(new MachineChangePasswordPacket { Password = password });
			}
			c.Send(new RegisterMachineChangeInfoAnsPacket { ErrorCode = error });
		}

		/// <summary>
		/// Moves the account with that ServiceId and password to the asking device; the old device is told when it next logs in.
		/// </summary>
		void ChangeMachine(Connection c, JObject o)
		{
			ChangeMachineReqPacket req = o.ToObject<ChangeMachineReqPacket>();
			Player p = Store.Players.Values.FirstOrDefault(x => x.Account.ServiceId == req.ServiceId);
			ContentsErrorCode error = p == null || string.IsNullOrEmpty(req.MachineId) ? ContentsErrorCode.INVALID_TARGET
				: string.IsNullOrEmpty(p.MachineChangePassword) || p.MachineChangePassword != req.Password ? ContentsErrorCode.INVALID_VALUE
				: p.Account.MachineId == req.MachineId ? ContentsErrorCode.INVALID_TARGET : ContentsErrorCode.SUCCESS;
			if (error == ContentsErrorCode.SUCCESS)
			{
				Store.Players.Remove(p.Account.MachineId);
				Store.MovedMachines.Add(p.Account.MachineId);
				Store.MovedMachines.Remove(req.MachineId);
				p.Account.MachineId = req.MachineId;
				p.MachineChangePassword = null;
				Store.Players[req.MachineId] = p;
			}
			c.Send(new ChangeMachineAnsPacket { ErrorCode = error });
		}

		/// <summary>
		/// Called by the login for a device without an account: a device whose account moved away is sent back once.
		/// </summary>
		bool MovedAway(Connection c, string machineId)
		{
			if (machineId == null || !Store.MovedMachines.Remove(machineId))
				return false;
			c.Send(new ReturnToMainPacket { Reason = ReturnToMainReason.BY_MACHINE_CHANGE });
			return true;
		}

		/// <summary>
		/// Once a game day: the next day of this month's Login_Bonus row (a new month starts again at day 1), its reward given.
		/// </summary>
		void LoginBonusCheck(Connection c, JObject o)
		{
			Player p = c.Player;
			int today = Today;
			if (p == null || p.LoginBonusDay == today)
				return;
			int month = today / 100 % 100;
			var row = Tables.Find("Login_Bonus", "MONTH", month);
			if (row == null)
				return;
			p.LoginBonusCount = p.LoginBonusDay / 100 == today / 100 ? Math.Min(30, p.LoginBonusCount + 1) : 1;
			p.LoginBonusDay = today;
			string day = p.LoginBonusCount.ToString("00");
			DropItemEx reward = Grant(c, p, Tables.Str(row, "LOGIN_REWARD_" + day), Tables.Int(row, "LOGIN_REWARD_VALUE_" + day), Tables.Int(row, "LOGIN_REWARD_LEVEL_" + day));
			c.Send(new LoginBonusPacket { Month = month, AccumulatedDay = p.LoginBonusCount, Reward = reward });
		}

		/// <summary>
		/// The codes in coupons.json beside the program; each once per player, until it expires.
		/// </summary>
		void UseCoupon(Connection c, JObject o)
		{
			if (m_coupons == null)
				m_coupons = JsonConvert.DeserializeObject<List<Coupon>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "coupons.json")));
			string code = (o.ToObject<UseCouponPacket>().Code ?? string.Empty).Trim().ToUpperInvariant();
			Player p = c.Player;
			Coupon coupon = m_coupons.Find(x => x.Code == code);
			ContentsErrorCode error = p == null || coupon == null ? ContentsErrorCode.INVALID_COUPON_CODE
				: p.UsedCoupons.Contains(code) ? ContentsErrorCode.ALREADY_USED_COUPON
				: coupon.Expires < GameNow ? ContentsErrorCode.EXPIRED_COUPON : ContentsErrorCode.SUCCESS;
			if (error == ContentsErrorCode.SUCCESS)
			{
				p.UsedCoupons.Add(code);
				Grant(c, p, coupon.Reward, coupon.Amount, 1);
			}
			c.Send(new CouponResultPacket { ErrorCode = error });
		}

		void WriteReviewReward(Connection c, JObject o)
		{
			Player p = c.Player;
			ContentsErrorCode error = p == null ? ContentsErrorCode.INVALID_TARGET
				: p.Account.IsReviewReward ? ContentsErrorCode.ALREADY_REVIEW_REWARD : ContentsErrorCode.SUCCESS;
			if (error == ContentsErrorCode.SUCCESS)
			{
				p.Account.IsReviewReward = true;
				Grant(c, p, "ITEM_MAGICSTONE", ReviewStones, 1);
			}
			c.Send(new WriteReviewRewardAnsPacket { Result = error });
		}

		void UpdatePushState(Connection c, JObject o)
		{
			UpdatePushStateReqPacket req = o.ToObject<UpdatePushStateReqPacket>();
			if (c.Player == null)
				return;
			c.Player.PushOn = req.IsPushOn;
			c.Player.DeviceId = req.DeviceId;
		}
	}
}
