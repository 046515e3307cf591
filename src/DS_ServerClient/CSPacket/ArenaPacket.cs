/*
 * Client-to-server arena and PvP requests, each a plain data holder whose constructor fixes its
 * own CS_ id and, for ReturnPacket subclasses, the SC_ id of the reply it expects. Entering the
 * arena and requesting a duel both name SC_StartPvpId, so one reply type answers either path. The
 * global and friend ranking requests likewise share SC_RankPageId. PvpStartedPacket derives
 * straight from PacketBase, so it carries no reply id.
 */
using System.Collections.Generic;

namespace DS_ServerClient.CSPacket
{
    public class RequestEnterArenaPacket : ReturnPacket
    {
        public RequestEnterArenaPacket()
            : base(PacketIdEnum.CS_RequestEnterArenaId, PacketIdEnum.SC_StartPvpId)
        {

        }
    }

    public class RequestDuelPacket : ReturnPacket
    {
        public string UserName;

        public RequestDuelPacket()
            : base(PacketIdEnum.CS_RequestDuelId, PacketIdEnum.SC_StartPvpId)
        {

        }
    }

    public class PvpStartedPacket : PacketBase
    {
        public PvpStartedPacket()
            : base(PacketIdEnum.CS_PvpStartedId)
        {

        }
    }

    public class FinishPvpPacket : ReturnPacket
    {
        public StageFinishReason Reason;
        /// <summary>
        /// Left null until the sender assigns it, because the constructor allocates no list.
        /// </summary>
        public List<SharedItemData> ConsumeItemList;
        public SharedUserData VerifyData;

        public FinishPvpPacket() 
            : base(PacketIdEnum.CS_FinishPvpId, PacketIdEnum.SC_PvpFinishResultId)
        {

        }
    }

    public class RequestPvpSummaryInfoPacket : ReturnPacket
    {
        public RequestPvpSummaryInfoPacket()
            : base(PacketIdEnum.CS_RequestPvpSummaryInfoId, PacketIdEnum.SC_PvpSummaryInfoId)
        {

        }
    }

    public class RequestPvpHistoryPacket : ReturnPacket
    {
        public PvpType PvpType;

        public RequestPvpHistoryPacket()
            : base(PacketIdEnum.CS_RequestPvpHistoryId, PacketIdEnum.SC_PvpHistoryId)
        {

        }
    }

    public class RankPagePacket : ReturnPacket
    {
        /// <summary>
        /// Addressed by an int ranking, whereas FriendRankPagePacket uses a short page number, yet
        /// both replies come back under SC_RankPageId.
        /// </summary>
        public int CenterRanking;
        public RankPagePacket()
            : base(PacketIdEnum.CS_RankPageId, PacketIdEnum.SC_RankPageId)
        {

        }
    }

    public class FriendRankPagePacket : ReturnPacket
    {
        public short Page;

        public FriendRankPagePacket()
            : base(PacketIdEnum.CS_FriendRankPageId, PacketIdEnum.SC_RankPageId)
        {

        }
    }

    public class ArenaSeasonInfoReqPacket : ReturnPacket
    {
        public ArenaSeasonInfoReqPacket()
            : base(PacketIdEnum.CS_ArenaSeasonInfoReqId, PacketIdEnum.SC_ArenaSeasonInfoId)
        {

        }
    }
}
