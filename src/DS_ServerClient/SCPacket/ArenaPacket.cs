/*
 * Server-side arena replies and pushes. StartPvpPacket answers both arena entry and duel requests,
 * PvpFinishResultPacket answers FinishPvpPacket, and RankPageResultPacket answers both the global
 * and the friend ranking requests. The lists are preallocated empty, except
 * PvpHistoryPacket.OpponentList, which stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class StartPvpPacket : PacketBase
    {
        public int CharId;
        public SharedUserData UserData;
        public PvpType PvpType;
        public PvpRoundType RoundType;
        /// <summary>
        /// No constructor default is set here, unlike the mail replies that start at SUCCESS, so an
        /// unset code holds the enum's default value.
        /// </summary>
        public ContentsErrorCode ErrorCode;

        public StartPvpPacket()
            : base(PacketIdEnum.SC_StartPvpId)
        {

        }
    }

    public class PvpFinishResultPacket : PacketBase
    {
        public bool Opened;
        public short Tier;
        public short Rank;
        public int GainPoint;
        public int CurrentPoint;
        public int BattleCount;
        public int WinCount;
        /// <summary>
        /// Preallocated, so a result with no rewards holds an empty list rather than null.
        /// </summary>
        public List<DropItemEx> RewardList = new List<DropItemEx>();

        public PvpFinishResultPacket()
            : base(PacketIdEnum.SC_PvpFinishResultId)
        {

        }
    }

    public class PvpSummaryInfoPacket : PacketBase
    {
        public short SeasonRound;
        public PvpRoundType RoundType;
        public short Tier;
        public short Rank;
        public int Ranking;
        public int Point;
        public int BattleCount;
        public int WinCount;
        public bool IsRestDay;

        public int OpenGroupId;

        public ContentsErrorCode ErrorCode;

        public PvpSummaryInfoPacket()
            : base(PacketIdEnum.SC_PvpSummaryInfoId)
        {

        }
    }

    public class PvpHistoryPacket : PacketBase
    {
        public List<PvpHistoryUser> OpponentList;

        public PvpHistoryPacket()
            : base(PacketIdEnum.SC_PvpHistoryId)
        {

        }
    }

    public class RankPageResultPacket : PacketBase
    {
        public List<RankUser> Rankers = new List<RankUser>();

        public RankPageResultPacket()
            : base(PacketIdEnum.SC_RankPageId)
        {

        }
    }

    public class ArenaSeasonInfoPacket : PacketBase
    {
        /// <summary>
        /// DateTime fields left unset hold DateTime.MinValue.
        /// </summary>
        public DateTime StartTime;
        public DateTime FinishTime;
        public List<ArenaSeasonRewardData> RewardList = new List<ArenaSeasonRewardData>();

        public ArenaSeasonInfoPacket()
            : base(PacketIdEnum.SC_ArenaSeasonInfoId)
        {

        }
    }

    public class DuelCountPacket : PacketBase
    {
        /// <summary>
        /// A 16-bit count, the only field of this packet.
        /// </summary>
        public Int16 Count;

        public DuelCountPacket()
            : base(PacketIdEnum.SC_DuelCountId)
        {

        }
    }
}
