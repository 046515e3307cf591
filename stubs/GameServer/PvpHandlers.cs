// Stand-in game server: the arena and duels, their history, rankings, season and summary (network notes sections 3.1 and 5.4).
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
	/// The fight a player started and has not finished yet.
	/// </summary>
	public class PvpMatch
	{
		public PvpType Type;
		public long OpponentId;
		public PvpRoundType RoundType;
		public bool Started;
	}

	public partial class Server
	{
		const short DuelsPerDay = 3;
		const int ArenaWinPoint = 20;
		const int ArenaLosePoint = 10;
		const int RankPageSize = 10;
		const int HistorySize = 20;

		void RegisterPvpHandlers()
		{
			On(PacketIdEnum.CS_RequestEnterArenaId, EnterArena);
			On(PacketIdEnum.CS_RequestDuelId, Duel);
			On(PacketIdEnum.CS_PvpStartedId, (c, o) => { if (c.Player != null && c.Player.Pvp.Match != null) c.Player.Pvp.Match.Started = true; });
			On(PacketIdEnum.CS_FinishPvpId, FinishPvp);
			On(PacketIdEnum.CS_RequestPvpHistoryId, PvpHistory);
			On(PacketIdEnum.CS_RankPageId, RankPage);
			On(PacketIdEnum.CS_FriendRankPageId, FriendRankPage);
			On(PacketIdEnum.CS_ArenaSeasonInfoReqId, (c, o) => c.Send(new ArenaSeasonInfoPacket { StartTime = SeasonStart, FinishTime = SeasonStart.AddMonths(1) }));
		}

		/// <summary>
		/// A season is a calendar month (UTC); its round is the month's number.
		/// </summary>
		static DateTime SeasonStart { get { DateTime now = DateTime.UtcNow; return new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc); } }

		/// <summary>
		/// The first Arena_Open group is the open one; 0 when the table has none.
		/// </summary>
		int ArenaOpenGroup { get { return Tables.Int(Tables.Rows("Arena_Open").FirstOrDefault(), "GROUP"); } }

		static short Tier(PvpRecord pvp) { return (short)Math.Max(1, (int)pvp.Tier); }

		/// <summary>
		/// Rank 1 to 5 within the tier: each RANKn_REQUIRE_POINT of the Arena row reached is one rank up.
		/// </summary>
		short ArenaRank(short tier, int point)
		{
			var row = Tables.Find("Arena", "TIER", tier);
			short rank = 1;
			for (int n = 2; n <= 5; n++)
				if (row != null && point >= Tables.Int(row, "RANK" + n + "_REQUIRE_POINT"))
					rank = (short)n;
			return rank;
		}

		/// <summary>
		/// At NEXT_TIER_REQUIRE_POINT the next fight is a promotion, while a higher tier exists.
		/// </summary>
		PvpRoundType RoundType(PvpRecord pvp)
		{
			var row = Tables.Find("Arena", "TIER", Tier(pvp));
			bool next = Tables.Find("Arena", "TIER", Tier(pvp) + 1) != null;
			return row != null && next && pvp.Point >= Tables.Int(row, "NEXT_TIER_REQUIRE_POINT") ? PvpRoundType.PROMOTION : PvpRoundType.NORMAL;
		}

		/// <summary>
		/// The day's duels come back each game day.
		/// </summary>
		static void RefillDuels(PvpRecord pvp)
		{
			if (pvp.DuelDay == Today)
				return;
			pvp.DuelDay = Today;
			pvp.DuelCount = DuelsPerDay;
		}

		/// <summary>
		/// The summary the Inn and the arena pages read; the day's duel count is pushed first.
		/// </summary>
		PvpSummaryInfoPacket PvpSummaryOf(Connection c, Player p)
		{
			PvpRecord pvp = p != null ? p.Pvp : new PvpRecord();
			if (p != null)
			{
				RefillDuels(pvp);
				c.Send(new DuelCountPacket { Count = pvp.DuelCount });
			}
			return new PvpSummaryInfoPacket
			{
				SeasonRound = (short)SeasonStart.Month,
				RoundType = RoundType(pvp),
				Tier = Tier(pvp),
				Rank = ArenaRank(Tier(pvp), pvp.Point),
				Point = pvp.Point,
				BattleCount = pvp.BattleCount,
				WinCount = pvp.WinCount,
				Ranking = p != null ? ArenaRanking().IndexOf(p) + 1 : 0,
				OpenGroupId = ArenaOpenGroup
			};
		}

		/// <summary>
		/// Every stored player by tier, then point, then wins, then the earliest account.
		/// </summary>
		List<Player> ArenaRanking()
		{
			return Store.Players.Values.OrderByDescending(x => Tier(x.Pvp)).ThenByDescending(x => x.Pvp.Point).ThenByDescending(x => x.Pvp.WinCount).ThenBy(x => x.Account.Id).ToList();
		}

		static bool CanFight(Player other)
		{
			return other.Items.Exists(i => i.ItemUniqueId != 0 && i.ItemUniqueId == other.EquipItemSlot[(int)ItemEquipType.PRIMARY]);
		}

		/// <summary>
		/// Charges the level's ARENA_STAMINA and picks the armed player nearest in tier and point.
		/// </summary>
		void EnterArena(Connection c, JObject o)
		{
			Player p = c.Player;
			if (p == null)
				return;
			int cost = Tables.Int(Tables.Find("PC_Level_Up", "LEVEL", p.Account.Level), "ARENA_STAMINA");
			Player opponent = Store.Players.Values.Where(x => x != p && CanFight(x))
				.OrderBy(x => Math.Abs(Tier(x.Pvp) - Tier(p.Pvp))).ThenBy(x => Math.Abs(x.Pvp.Point - p.Pvp.Point)).ThenBy(_ => m_stageRandom.Next()).FirstOrDefault();
			if (ArenaOpenGroup == 0 || opponent == null)
			{
				c.Send(new StartPvpPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			if (!ChargeStamina(c, p, cost))
			{
				c.Send(new StartPvpPacket { ErrorCode = ContentsErrorCode.NOT_ENOUGH_STAMINA });
				return;
			}
			StartPvp(c, p, opponent, PvpType.ARENA);
		}

		/// <summary>
		/// A duel against the named player takes one of the day's duels.
		/// </summary>
		void Duel(Connection c, JObject o)
		{
			Player p = c.Player;
			if (p == null)
				return;
			string name = o.ToObject<RequestDuelPacket>().UserName;
			Player opponent = Store.Players.Values.FirstOrDefault(x => x != p && x.Account.Name == name);
			RefillDuels(p.Pvp);
			if (opponent == null || !CanFight(opponent) || p.Pvp.DuelCount <= 0)
			{
				c.Send(new StartPvpPacket { ErrorCode = opponent == null || !CanFight(opponent) ? ContentsErrorCode.INVALID_TARGET : ContentsErrorCode.INVALID_VALUE });
				return;
			}
			p.Pvp.DuelCount--;
			c.Send(new DuelCountPacket { Count = p.Pvp.DuelCount });
			StartPvp(c, p, opponent, PvpType.DUEL);
		}

		void StartPvp(Connection c, Player p, Player opponent, PvpType type)
		{
			p.Pvp.Match = new PvpMatch { Type = type, OpponentId = opponent.Account.Id, RoundType = type == PvpType.ARENA ? RoundType(p.Pvp) : PvpRoundType.NORMAL };
			c.Send(new StartPvpPacket { CharId = opponent.Account.CharId, UserData = Shared(opponent), PvpType = type, RoundType = p.Pvp.Match.RoundType });
		}

		/// <summary>
		/// Records the fight in both players' history. In the arena a win gives ArenaWinPoint (a promotion win moves to the next tier at 0
		/// points) and the level's ARENA_EXP, a loss takes ArenaLosePoint; the tier's rank follows the points.
		/// </summary>
		void FinishPvp(Connection c, JObject o)
		{
			Player p = c.Player;
			if (p == null)
				return;
			FinishPvpPacket req = o.ToObject<FinishPvpPacket>();
			PvpRecord pvp = p.Pvp;
			PvpMatch match = pvp.Match;
			pvp.Match = null;
			bool win = req.Reason == StageFinishReason.CLEAR;
			int before = pvp.Point;
			Player opponent = match != null ? ById(match.OpponentId) : null;

			if (match != null && opponent != null)
			{
				AddHistory(pvp, opponent, match.Type, win);
				AddHistory(opponent.Pvp, p, match.Type, !win);
			}
			if (match != null && match.Type == PvpType.ARENA)
			{
				pvp.BattleCount++;
				if (win)
				{
					pvp.WinCount++;
					if (match.RoundType == PvpRoundType.PROMOTION)
					{
						pvp.Tier = (short)(Tier(pvp) + 1);
						pvp.Point = 0;
					}
					else
						pvp.Point += ArenaWinPoint;
					GainExp(c, p, Tables.Int(Tables.Find("PC_Level_Up", "LEVEL", p.Account.Level), "ARENA_EXP"));
				}
				else
					pvp.Point = Math.Max(0, pvp.Point - ArenaLosePoint);
				pvp.Tier = Tier(pvp);
			}
			c.Send(new PvpFinishResultPacket
			{
				Opened = ArenaOpenGroup != 0,
				Tier = Tier(pvp),
				Rank = ArenaRank(Tier(pvp), pvp.Point),
				GainPoint = pvp.Point - before,
				CurrentPoint = pvp.Point,
				BattleCount = pvp.BattleCount,
				WinCount = pvp.WinCount
			});
		}

		void AddHistory(PvpRecord pvp, Player other, PvpType type, bool win)
		{
			pvp.History.Add(new PvpHistoryUser
			{
				UserId = other.Account.Id,
				Level = other.Account.Level,
				Name = other.Account.Name,
				CharId = other.Account.CharId,
				FinishTime = DateTime.UtcNow,
				Win = win,
				PvpType = type,
				PrimaryItemId = PrimaryItemId(other)
			});
			if (pvp.History.Count > HistorySize * 2)
				pvp.History.RemoveAt(0);
		}

		static int PrimaryItemId(Player other)
		{
			SharedItemData primary = other.Items.Find(i => i.ItemUniqueId != 0 && i.ItemUniqueId == other.EquipItemSlot[(int)ItemEquipType.PRIMARY]);
			return primary != null ? primary.TableId : 0;
		}

		/// <summary>
		/// The latest fights of the type, oldest first (the page turns them round).
		/// </summary>
		void PvpHistory(Connection c, JObject o)
		{
			PvpType type = o.ToObject<RequestPvpHistoryPacket>().PvpType;
			List<PvpHistoryUser> list = c.Player != null ? c.Player.Pvp.History.Where(h => h.PvpType == type).ToList() : new List<PvpHistoryUser>();
			c.Send(new PvpHistoryPacket { OpponentList = list.Skip(Math.Max(0, list.Count - HistorySize)).ToList() });
		}

		RankUser Ranker(Player x, int ranking)
		{
			return new RankUser
			{
				UserId = x.Account.Id,
				Name = x.Account.Name,
				CharId = x.Account.CharId,
				Tier = Tier(x.Pvp),
				Rank = ArenaRank(Tier(x.Pvp), x.Pvp.Point),
				Ranking = ranking,
				Level = x.Account.Level,
				Point = x.Pvp.Point,
				BattleCount = x.Pvp.BattleCount,
				WinCount = x.Pvp.WinCount,
				PrimaryItemId = PrimaryItemId(x)
			};
		}

		/// <summary>
		/// The world ranking from four above CenterRanking to five below; a CenterRanking below 1 centres on the player.
		/// </summary>
		void RankPage(Connection c, JObject o)
		{
			int center = o.ToObject<RankPagePacket>().CenterRanking;
			List<Player> all = ArenaRanking();
			if (center < 1)
				center = c.Player != null ? all.IndexOf(c.Player) + 1 : 1;
			int first = Math.Max(1, center - 4);
			c.Send(new RankPageResultPacket { Rankers = all.Skip(first - 1).Take(RankPageSize).Select((x, i) => Ranker(x, first + i)).ToList() });
		}

		/// <summary>
		/// The player and the friends ranked among themselves, ten a page.
		/// </summary>
		void FriendRankPage(Connection c, JObject o)
		{
			Player me = c.Player;
			int page = o.ToObject<FriendRankPagePacket>().Page;
			List<Player> friends = me == null ? new List<Player>() : ArenaRanking().Where(x => x == me || me.Friends.ContainsKey(x.Account.Id)).ToList();
			c.Send(new RankPageResultPacket { Rankers = friends.Select((x, i) => Ranker(x, i + 1)).Skip(page * RankPageSize).Take(RankPageSize).ToList() });
		}

		/// <summary>
		/// Takes the cost from the stamina the client shows (additional points after the regenerated ones) and pushes the new regen time.
		/// </summary>
		bool ChargeStamina(Connection c, Player p, int cost)
		{
			int max;
			int stamina = Stamina(p, out max);
			if (stamina < cost)
				return false;
			int regen = Math.Min(stamina - p.Account.AdditionalStamina, max) - cost;
			if (regen < 0)
			{
				p.Account.AdditionalStamina = (short)(p.Account.AdditionalStamina + regen);
				regen = 0;
			}
			p.Account.LastStaminaRegenTime = DateTime.UtcNow.AddSeconds(-regen * StaminaSeconds);
			c.Send(new UpdateStaminaPacket { RegenTime = p.Account.LastStaminaRegenTime, AdditionalStamina = p.Account.AdditionalStamina });
			return true;
		}
	}
}
