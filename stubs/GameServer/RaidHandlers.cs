// Stand-in raid server: the raid server's request handlers, one per request id (network notes section 3.3).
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
		void RegisterRaidHandlers()
		{
			On(RaidPacketIdEnum.CS_LoginId, RaidLogin);
			On(RaidPacketIdEnum.CS_EnterWorldMapReqId, (c, o) => c.Send(new EnterWorldMapAnsPacket { AvailableRaidBossCount = c.Player != null ? LiveBosses(c.Player).Count() : 0 }));
			On(RaidPacketIdEnum.CS_RaidMenuReqId, RaidMenu);
			On(RaidPacketIdEnum.CS_RaidStageEnterReqId, (c, o) => { if (c.Player != null) m_raidStages[c.Player.Account.Id] = null; c.Send(new RaidStageEnterAnsPacket()); });
			On(RaidPacketIdEnum.CS_RaidStageFinishReqId, RaidStageFinish);
			On(RaidPacketIdEnum.CS_RaidBossListReqId, (c, o) => c.Send(new RaidBossListAnsPacket { RaidBossDataList = c.Player != null ? LiveBosses(c.Player).Select(b => BossData(b, c.Player)).ToList() : new List<RaidBossData>() }));
			On(RaidPacketIdEnum.CS_EndRaidBossListReqId, EndRaidBossList);
			On(RaidPacketIdEnum.CS_RaidBossInfoReqId, RaidBossInfo);
			On(RaidPacketIdEnum.CS_RaidBossEnterReqId, RaidBossEnter);
			On(RaidPacketIdEnum.CS_RaidBossFinishReqId, RaidBossFinish);
			On(RaidPacketIdEnum.CS_RaidSupportListReqId, RaidSupportList);
			On(RaidPacketIdEnum.CS_RaidBossTimeLineListReqId, RaidTimeLine);
			On(RaidPacketIdEnum.CS_RaidMyRankListReqId, (c, o) => c.Send(new RaidMyRankListAnsPacket { UserRankDataList = RaidRankPage(c.Player != null ? RaidRanking().IndexOf(c.Player) + 1 : 1) }));
			On(RaidPacketIdEnum.CS_RaidRankListReqId, (c, o) => c.Send(new RaidRankListAnsPacket { UserRankDataList = RaidRankPage(o.ToObject<RaidRankListReqPacket>().StandardRank) }));
			On(RaidPacketIdEnum.CS_RaidFriendRankListReqId, RaidFriendRankList);
			On(PacketIdEnum.CS_CheckRaidEnterableReqId, CheckRaidEnterable);
			On(PacketIdEnum.CS_RaidCousumeStaminaAndItemReqId, RaidConsumeStaminaAndItem);
		}

		/// <summary>
		/// The raid login names the game account by its MachineId; an unknown one is refused.
		/// </summary>
		void RaidLogin(Connection c, JObject o)
		{
			RaidLoginReqPacket req = o.ToObject<RaidLoginReqPacket>();
			c.Player = Store.Find(req.MachineId);
			if (c.Player == null || c.Player.Account.Id != req.UserId)
			{
				c.Send(new RaidLoginAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			c.Send(new RaidLoginAnsPacket { ErrorCode = ContentsErrorCode.SUCCESS, RaidPoint = c.Player.RaidPoint });
		}

		const int RaidBossHours = 2;
		const int RaidRankPageSize = 10;

		/// <summary>
		/// The raid stage each player entered (null until its finish); then the boss it spawned (empty for none), for the resent finishes.
		/// </summary>
		readonly Dictionary<long, string> m_raidStages = new Dictionary<long, string>();

		/// <summary>
		/// The boss each player is fighting, until its finish; then the answer, for the resent finishes.
		/// </summary>
		readonly Dictionary<long, string> m_raidFights = new Dictionary<long, string>();
		readonly Dictionary<long, RaidBossFinishAnsPacket> m_raidFinishes = new Dictionary<long, RaidBossFinishAnsPacket>();

		/// <summary>
		/// A boss is fought by its finder and the finder's friends until its hp is gone (SUPPRESSION) or its time is up (ESCAPE).
		/// </summary>
		bool Sees(Player p, RaidBoss boss)
		{
			return boss.FindUserId == p.Account.Id || p.Friends.ContainsKey(boss.FindUserId);
		}

		static RaidBossResult State(RaidBoss boss)
		{
			return boss.Result == RaidBossResult.FIND && DateTime.UtcNow > boss.EndTime ? RaidBossResult.ESCAPE : boss.Result;
		}

		IEnumerable<RaidBoss> LiveBosses(Player p)
		{
			return Store.RaidBosses.Where(b => State(b) == RaidBossResult.FIND && Sees(p, b));
		}

		RaidBoss FindBoss(string uniqueString)
		{
			return Store.RaidBosses.Find(b => b.UniqueString == uniqueString);
		}

		RaidBossData BossData(RaidBoss boss, Player p)
		{
			Player finder = ById(boss.FindUserId);
			return new RaidBossData
			{
				UniqueString = boss.UniqueString,
				FindUserId = boss.FindUserId,
				FindUserLevel = finder != null ? finder.Account.Level : 0,
				UserName = finder != null ? finder.Account.Name : string.Empty,
				FindTime = boss.FindTime,
				EndTime = boss.EndTime,
				BossLevel = boss.Level,
				BossHp = boss.Hp,
				BossMaxHp = boss.MaxHp,
				DamageUserCount = boss.TimeLine.Select(t => t.UserId).Distinct().Count(),
				IsNew = !boss.Seen.Contains(p.Account.Id),
				Result = State(boss),
				IsRewardAvailable = State(boss) == RaidBossResult.SUPPRESSION && boss.TimeLine.Exists(t => t.UserId == p.Account.Id)
			};
		}

		/// <summary>
		/// The Raid row of a spot's RAID, for the spot holding the stage.
		/// </summary>
		Dictionary<string, string> RaidOfStage(int stageId)
		{
			foreach (var spot in Tables.Rows("Spot"))
			{
				var raid = Tables.Find("Raid", "NAME", Tables.Str(spot, "RAID"));
				if (raid != null && SpotStages(spot).Contains(stageId))
					return raid;
			}
			return null;
		}

		void RaidMenu(Connection c, JObject o)
		{
			Player p = c.Player;
			if (p == null)
				return;
			c.Send(new RaidMenuAnsPacket
			{
				Rank = p.RaidPoint > 0 ? RaidRanking().IndexOf(p) + 1 : 0,
				EncounterCount = Store.RaidBosses.Count(b => b.FindUserId == p.Account.Id),
				SupportCount = Supporters(p).Count,
				AvailableRaidBossCount = LiveBosses(p).Count(),
				RewardCount = Store.RaidBosses.Count(b => BossData(b, p).IsRewardAvailable)
			});
		}

		/// <summary>
		/// The first finish of an entered raid stage adds the stage's RAID_POINT and spawns the raid's boss for the finder, unless a boss
		/// the finder found is still alive: MONSTER at the LEVEL of the raid's STAGE, with that level's hp.
		/// </summary>
		void RaidStageFinish(Connection c, JObject o)
		{
			Player p = c.Player;
			if (p == null)
				return;
			int stageId = o.ToObject<RaidStageFinishReqPacket>().StageId;
			string spawned;
			if (!m_raidStages.TryGetValue(p.Account.Id, out spawned) || spawned != null)
			{
				c.Send(new RaidStageFinishAnsPacket { RaidUniqueString = string.IsNullOrEmpty(spawned) ? null : spawned });
				return;
			}
			var raid = RaidOfStage(stageId);
			if (raid == null)
			{
				m_raidStages.Remove(p.Account.Id);
				c.Send(new RaidStageFinishAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			AddRaidPoint(c, p, Tables.Int(Tables.Find("Stage", "ID", stageId), "RAID_POINT"));
			if (!Store.RaidBosses.Exists(b => b.FindUserId == p.Account.Id && State(b) == RaidBossResult.FIND))
			{
				var bossStage = Tables.Find("Stage", "NAME", Tables.Str(raid, "STAGE"));
				var monster = Tables.Find("Monster", "NAME", Tables.Str(raid, "MONSTER"));
				int level = Math.Max(1, Tables.Int(bossStage, "LEVEL"));
				int hp = Tables.Int(Tables.Find("Monster_Stat_Group", "NAME", Tables.Str(monster, "HP")), "LV" + level);
				var boss = new RaidBoss
				{
					UniqueString = Guid.NewGuid().ToString("N"),
					RaidId = Tables.Int(raid, "ID"),
					FindUserId = p.Account.Id,
					FindTime = DateTime.UtcNow,
					EndTime = DateTime.UtcNow.AddHours(RaidBossHours),
					Level = level,
					MaxHp = hp,
					Hp = hp
				};
				Store.RaidBosses.Add(boss);
				spawned = boss.UniqueString;
			}
			m_raidStages[p.Account.Id] = spawned ?? string.Empty;
			c.Send(new RaidStageFinishAnsPacket { RaidUniqueString = spawned });
		}

		/// <summary>
		/// Bosses over (suppressed or escaped) that the player found or fought, by end time; the first ReceivedCount are already known.
		/// </summary>
		void EndRaidBossList(Connection c, JObject o)
		{
			Player p = c.Player;
			var answer = new EndRaidBossListAnsPacket();
			if (p != null)
				answer.RaidBossDataList = Store.RaidBosses.Where(b => State(b) != RaidBossResult.FIND && (b.FindUserId == p.Account.Id || b.TimeLine.Exists(t => t.UserId == p.Account.Id)))
					.OrderBy(b => b.EndTime).Skip(o.ToObject<EndRaidBossListReqPacket>().ReceivedCount).Select(b => BossData(b, p)).ToList();
			c.Send(answer);
		}

		void RaidBossInfo(Connection c, JObject o)
		{
			string id = o.ToObject<RaidBossInfoReqPacket>().RaidUniqueString;
			RaidBoss boss = FindBoss(id);
			Player p = c.Player;
			if (p == null || boss == null || !Sees(p, boss))
			{
				c.Send(new RaidBossInfoAnsPacket { ErrorCode = ContentsErrorCode.INVALID_VALUE, RaidUniqueString = id });
				return;
			}
			boss.Seen.Add(p.Account.Id);
			RaidBossData data = BossData(boss, p);
			c.Send(new RaidBossInfoAnsPacket
			{
				ErrorCode = BossOver(boss),
				RaidUniqueString = id,
				FindUserName = data.UserName,
				EndTime = boss.EndTime,
				BossHp = boss.Hp,
				BossMaxHp = boss.MaxHp,
				BossLevel = boss.Level
			});
		}

		static ContentsErrorCode BossOver(RaidBoss boss)
		{
			switch (State(boss))
			{
				case RaidBossResult.SUPPRESSION: return ContentsErrorCode.ALREADY_RAID_BOSS_SUPPRESSION;
				case RaidBossResult.ESCAPE: return ContentsErrorCode.ALREADY_RAID_BOSS_ESCAPE;
				default: return ContentsErrorCode.SUCCESS;
			}
		}

		/// <summary>
		/// The boss stage's STAMINA_COST must be there (the game server charges it after the fight).
		/// </summary>
		void CheckRaidEnterable(Connection c, JObject o)
		{
			Player p = c.Player;
			var stage = Tables.Find("Stage", "NAME", Tables.Str(Tables.Find("Raid", "ID", o.ToObject<CheckRaidEnterableReqPacket>().RaidId), "STAGE"));
			ContentsErrorCode error = p == null || stage == null ? ContentsErrorCode.INVALID_TARGET
				: Stamina(p, out _) < Tables.Int(stage, "STAMINA_COST") ? ContentsErrorCode.NOT_ENOUGH_STAMINA : ContentsErrorCode.SUCCESS;
			c.Send(new CheckRaidEnterableAnsPacket { ErrorCode = error });
		}

		void RaidBossEnter(Connection c, JObject o)
		{
			RaidBossEnterReqPacket req = o.ToObject<RaidBossEnterReqPacket>();
			Player p = c.Player;
			RaidBoss boss = FindBoss(req.RaidBossUId);
			if (p == null || boss == null || !Sees(p, boss) || BossOver(boss) != ContentsErrorCode.SUCCESS)
			{
				c.Send(new RaidBossEnterAnsPacket { ErrorCode = boss == null || p == null || !Sees(p, boss) ? ContentsErrorCode.INVALID_VALUE : BossOver(boss), FollowerList = new List<SharedUserData>() });
				return;
			}
			var followers = new List<SharedUserData>();
			foreach (PartyMemberData member in req.PartyMemberList ?? new List<PartyMemberData>())
			{
				Player other = member.Type == PartyMemberType.MERCENARY ? null : ById(member.Id);
				if (other != null)
					followers.Add(Shared(other));
			}
			m_raidFights[p.Account.Id] = boss.UniqueString;
			c.Send(new RaidBossEnterAnsPacket { RaidBossId = boss.RaidId, BossMaxHp = boss.MaxHp, RemainBossHp = boss.Hp, FollowerList = followers });
		}

		/// <summary>
		/// Takes the client's damage off the boss: at 0 hp the boss is suppressed (the others fighting it are told to quit, every fighter
		/// gets the awards), else the fight drove it back (REPULSE) or failed; the finder's first repulse asks the friends for help.
		/// The raid points are the boss stage's RAID_POINT shared by the damage dealt.
		/// </summary>
		void RaidBossFinish(Connection c, JObject o)
		{
			RaidBossFinishReqPacket req = o.ToObject<RaidBossFinishReqPacket>();
			Player p = c.Player;
			if (p == null)
				return;
			string fighting;
			RaidBossFinishAnsPacket answer;
			RaidBoss boss = FindBoss(req.RaidBossUId);
			if (!m_raidFights.TryGetValue(p.Account.Id, out fighting) || fighting != req.RaidBossUId || boss == null)
			{
				c.Send(m_raidFinishes.TryGetValue(p.Account.Id, out answer) ? answer : new RaidBossFinishAnsPacket { ErrorCode = ContentsErrorCode.INVALID_VALUE, Result = RaidBossResult.NONE });
				return;
			}
			m_raidFights.Remove(p.Account.Id);
			RaidBossResult result;
			int damage = 0;
			if (State(boss) != RaidBossResult.FIND)
				result = State(boss) == RaidBossResult.SUPPRESSION ? RaidBossResult.NONE : RaidBossResult.ESCAPE;
			else
			{
				damage = Math.Max(0, Math.Min(req.Damage, boss.Hp));
				boss.Hp -= damage;
				result = boss.Hp == 0 ? RaidBossResult.SUPPRESSION : damage > 0 ? RaidBossResult.REPULSE : RaidBossResult.FAIL;
				boss.TimeLine.Add(new RaidTimeLineData
				{
					UserId = p.Account.Id,
					UserName = p.Account.Name,
					UserLv = p.Account.Level,
					CharId = p.Account.CharId,
					PrimaryItemId = PrimaryItemId(p),
					Damage = damage,
					Time = DateTime.UtcNow,
					Result = result
				});
				var bossStage = Tables.Find("Stage", "NAME", Tables.Str(Tables.Find("Raid", "ID", boss.RaidId), "STAGE"));
				AddRaidPoint(c, p, Tables.Int(bossStage, "RAID_POINT") * damage / Math.Max(1, boss.MaxHp));
				if (result == RaidBossResult.SUPPRESSION)
					Suppress(boss);
			}
			answer = new RaidBossFinishAnsPacket
			{
				Result = result,
				RemainBossHp = boss.Hp,
				TotalDamage = boss.TimeLine.Where(t => t.UserId == p.Account.Id).Sum(t => t.Damage),
				IsHelpReq = result == RaidBossResult.REPULSE && boss.FindUserId == p.Account.Id && !boss.HelpRequested
			};
			if (answer.IsHelpReq)
			{
				boss.HelpRequested = true;
				foreach (Connection other in RaidConnections().Where(x => x.Player != null && x.Player != p && Sees(x.Player, boss)))
					other.Send(new RaidHelpAnsPacket { Name = p.Account.Name });
			}
			m_raidFinishes[p.Account.Id] = answer;
			c.Send(answer);
		}

		List<Connection> RaidConnections()
		{
			lock (m_connections)
				return m_connections.Where(x => x.Kind == ServerKind.Raid).ToList();
		}

		/// <summary>
		/// The awards of a suppressed boss, each the boss stage's GOLD in rubit by mail: FIND to the finder, LASTHIT to the last hit,
		/// MVP to the most damage, JOIN to everyone who hit it.
		/// </summary>
		void Suppress(RaidBoss boss)
		{
			boss.Result = RaidBossResult.SUPPRESSION;
			boss.EndTime = DateTime.UtcNow;
			foreach (Connection other in RaidConnections())
			{
				string fighting;
				if (other.Player != null && m_raidFights.TryGetValue(other.Player.Account.Id, out fighting) && fighting == boss.UniqueString)
					other.Send(new RaidBossForceQuitAnsPacket { RaidUniqueString = boss.UniqueString });
			}
			foreach (long userId in boss.TimeLine.Select(t => t.UserId).Distinct())
			{
				Player fighter = ById(userId);
				foreach (RaidRewardInfoData award in Awards(boss, userId))
					RaidMail(fighter, "STR_RAID_MAIL_SENDER", "STR_RAID_MAIL_" + award.AwardKind, award);
			}
		}

		List<RaidRewardInfoData> Awards(RaidBoss boss, long userId)
		{
			var list = new List<RaidRewardInfoData>();
			if (State(boss) != RaidBossResult.SUPPRESSION || !boss.TimeLine.Exists(t => t.UserId == userId))
				return list;
			var bossStage = Tables.Find("Stage", "NAME", Tables.Str(Tables.Find("Raid", "ID", boss.RaidId), "STAGE"));
			long mvp = boss.TimeLine.GroupBy(t => t.UserId).OrderByDescending(g => g.Sum(t => t.Damage)).First().Key;
			var kinds = new List<RaidResultAward>();
			if (boss.FindUserId == userId)
				kinds.Add(RaidResultAward.FIND);
			if (mvp == userId)
				kinds.Add(RaidResultAward.MVP);
			if (boss.TimeLine.Last().UserId == userId)
				kinds.Add(RaidResultAward.LASTHIT);
			kinds.Add(RaidResultAward.JOIN);
			foreach (RaidResultAward kind in kinds)
				list.Add(new RaidRewardInfoData { AwardKind = kind, ItemType = DropItemType.ITEM, ItemTableId = Tables.Int(Tables.Find("Item", "NAME", "ITEM_RUBIT"), "ID"), ItemAmount = Tables.Int(bossStage, "GOLD") });
			return list;
		}

		void RaidMail(Player to, string sender, string content, RaidRewardInfoData item)
		{
			if (to == null || item.ItemAmount <= 0)
				return;
			to.Mails.Add(new MailInfo
			{
				MailUID = Store.NextUid++,
				SenderName = Tables.ServerString(sender),
				CharId = to.Account.CharId,
				Content = Tables.ServerString(content),
				ItemType = item.ItemType,
				ItemId = item.ItemTableId,
				ItemAmount = item.ItemAmount,
				NewMail = true,
				IsPresent = true,
				SendTime = DateTime.UtcNow,
				ExpireTime = DateTime.UtcNow.AddDays(7)
			});
		}

		/// <summary>
		/// Raid points, pushed; each Raid_Reward_Norma REQUIRE_POINT passed sends its REWARD by mail.
		/// </summary>
		void AddRaidPoint(Connection c, Player p, int point)
		{
			if (point <= 0)
				return;
			int before = p.RaidPoint;
			p.RaidPoint += point;
			foreach (var norma in Tables.Rows("Raid_Reward_Norma").Where(r => before < Tables.Int(r, "REQUIRE_POINT") && p.RaidPoint >= Tables.Int(r, "REQUIRE_POINT")))
			{
				var item = Tables.Find("Item", "NAME", Tables.Str(norma, "REWARD"));
				if (item != null)
					RaidMail(p, Tables.Str(norma, "MAIL_SENDER"), Tables.Str(norma, "STRING_REWARD_MAIL"), new RaidRewardInfoData { ItemType = DropItemType.ITEM, ItemTableId = Tables.Int(item, "ID"), ItemAmount = Tables.Int(norma, "REWARD_VALUE") });
			}
			c.Send(new UpdateRaidPointAnsPacket { RaidPoint = p.RaidPoint });
		}

		/// <summary>
		/// The game server charges the boss stage's STAMINA_COST and the potions used in the fight.
		/// </summary>
		void RaidConsumeStaminaAndItem(Connection c, JObject o)
		{
			RaidConsumeStaminaAndItemReqPacket req = o.ToObject<RaidConsumeStaminaAndItemReqPacket>();
			Player p = c.Player;
			var stage = Tables.Find("Stage", "NAME", Tables.Str(Tables.Find("Raid", "ID", req.RaidId), "STAGE"));
			if (p == null || stage == null || !ChargeStamina(c, p, Tables.Int(stage, "STAMINA_COST")))
			{
				c.Send(new RaidVerifyUserDataAnsPacket { ErrorCode = p == null || stage == null ? ContentsErrorCode.INVALID_TARGET : ContentsErrorCode.NOT_ENOUGH_STAMINA });
				return;
			}
			foreach (SharedItemData used in req.ConsumeItemList ?? new List<SharedItemData>())
			{
				SharedItemData item = p.Items.Find(i => i.ItemUniqueId == used.ItemUniqueId);
				if (item == null || used.Amount >= item.Amount)
					continue;
				item.Amount = Math.Max(0, used.Amount);
				if (item.Amount > 0)
				{
					c.Send(new UpdateItemAmountPacket { ItemUniqueId = item.ItemUniqueId, Amount = item.Amount });
					continue;
				}
				p.Items.Remove(item);
				for (int i = 0; i < p.UsableItemSlot.Length; i++)
					if (p.UsableItemSlot[i] == item.ItemUniqueId)
						p.UsableItemSlot[i] = 0;
				c.Send(new DeleteItemPacket { ItemUniqueId = item.ItemUniqueId });
			}
			c.Send(new RaidConsumeStaminaAndItemAnsPacket());
		}

		/// <summary>
		/// Who fought the bosses the player found, latest first.
		/// </summary>
		List<RaidSupportMemberData> Supporters(Player p)
		{
			return Store.RaidBosses.Where(b => b.FindUserId == p.Account.Id).SelectMany(b => b.TimeLine).Where(t => t.UserId != p.Account.Id)
				.Select(t => new RaidSupportMemberData { UserId = t.UserId, UserName = t.UserName, UserLevel = t.UserLv, CharId = t.CharId, PrimaryItemId = t.PrimaryItemId, SupportTime = t.Time }).ToList();
		}

		void RaidSupportList(Connection c, JObject o)
		{
			c.Send(new RaidSupportListAnsPacket { RaidSupportMemberList = c.Player != null ? Supporters(c.Player) : new List<RaidSupportMemberData>() });
		}

		void RaidTimeLine(Connection c, JObject o)
		{
			RaidBoss boss = FindBoss(o.ToObject<RaidBossTimeLineListReqPacket>().RaidBossUId);
			if (c.Player == null || boss == null)
			{
				c.Send(new RaidBossTimeLineListAnsPacket { ErrorCode = ContentsErrorCode.INVALID_VALUE });
				return;
			}
			c.Send(new RaidBossTimeLineListAnsPacket { RaidTimeLineDataList = boss.TimeLine.ToList(), RaidRewardInfoDataList = Awards(boss, c.Player.Account.Id) });
		}

		/// <summary>
		/// Players with raid points, most first.
		/// </summary>
		List<Player> RaidRanking()
		{
			return Store.Players.Values.Where(x => x.RaidPoint > 0).OrderByDescending(x => x.RaidPoint).ThenBy(x => x.Account.Id).ToList();
		}

		UserRankData RaidRanker(Player x, int ranking)
		{
			return new UserRankData { UserId = x.Account.Id, UserName = x.Account.Name, UserLevel = x.Account.Level, CharId = x.Account.CharId, PrimaryItemId = PrimaryItemId(x), RaidPoint = x.RaidPoint, Ranking = ranking };
		}

		/// <summary>
		/// Ten ranks from four above the standard rank.
		/// </summary>
		List<UserRankData> RaidRankPage(int standard)
		{
			int first = Math.Max(1, standard - 4);
			return RaidRanking().Skip(first - 1).Take(RaidRankPageSize).Select((x, i) => RaidRanker(x, first + i)).ToList();
		}

		/// <summary>
		/// The player and the friends, ranked by the world ranking.
		/// </summary>
		void RaidFriendRankList(Connection c, JObject o)
		{
			Player me = c.Player;
			List<Player> all = RaidRanking();
			c.Send(new RaidFriendRankListAnsPacket
			{
				FriendRankDataList = me == null ? new List<UserRankData>() : all.Select((x, i) => new { x, i }).Where(e => e.x == me || me.Friends.ContainsKey(e.x.Account.Id)).Select(e => RaidRanker(e.x, e.i + 1)).ToList()
			});
		}
	}

	/// <summary>
	/// A raid boss a player found, with every fight against it.
	/// </summary>
	public class RaidBoss
	{
		public string UniqueString;
		public int RaidId;
		public long FindUserId;
		public DateTime FindTime;
		public DateTime EndTime;
		public int Level;
		public int MaxHp;
		public int Hp;
		public RaidBossResult Result = RaidBossResult.FIND;
		public bool HelpRequested;
		public List<long> Seen = new List<long>();
		public List<RaidTimeLineData> TimeLine = new List<RaidTimeLineData>();
	}
}
