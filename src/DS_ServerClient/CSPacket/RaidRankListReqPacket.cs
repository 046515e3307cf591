/*
 * Client-to-server request packets for raid features: boss lists, rankings, support lists,
 * timelines, entry checks and stamina use. Each class fixes its packet id through its base
 * constructor and adds only the fields its request carries, so a new request needs its own id enum
 * value. Most derive from RaidPacketBase with a RaidPacketIdEnum id. CheckRaidEnterableReqPacket
 * and RaidConsumeStaminaAndItemReqPacket use the general PacketIdEnum instead, and the first of
 * them also names the answer id it expects.
 */
using System.Collections.Generic;

namespace DS_ServerClient.CSPacket
{
    public class RaidRankListReqPacket : RaidPacketBase
    {
        /// <summary>
        /// Rank value sent with the rank list request; the answer packet carries its own StartRank
        /// for the list it returns.
        /// </summary>
        public int StandardRank;

        public RaidRankListReqPacket() : base(RaidPacketIdEnum.CS_RaidRankListReqId) { }
    }
    public class RaidMyRankListReqPacket : RaidPacketBase
    {
        public RaidMyRankListReqPacket() : base(RaidPacketIdEnum.CS_RaidMyRankListReqId) { }
    }
    public class RaidFriendRankListReqPacket : RaidPacketBase
    {
        public RaidFriendRankListReqPacket() : base(RaidPacketIdEnum.CS_RaidFriendRankListReqId) { }
    }
    public class RaidSupportListReqPacket : RaidPacketBase
    {
        public RaidSupportListReqPacket() : base(RaidPacketIdEnum.CS_RaidSupportListReqId) { }
    }
    public class RaidBossTimeLineListReqPacket : RaidPacketBase
    {
        public string RaidBossUId;
        public RaidBossTimeLineListReqPacket() : base(RaidPacketIdEnum.CS_RaidBossTimeLineListReqId) { }
    }

    /// <summary>
    /// ReturnPacket receives both the request id and SC_CheckRaidEnterableAnsId, the id that
    /// CheckRaidEnterableAnsPacket is built with, which pairs this request with that answer.
    /// </summary>
    public class CheckRaidEnterableReqPacket : ReturnPacket
    {
        public int RaidId;
        public SharedUserData VerifyData;

        public CheckRaidEnterableReqPacket() : base(PacketIdEnum.CS_CheckRaidEnterableReqId, PacketIdEnum.SC_CheckRaidEnterableAnsId) { }
    }

    public class RaidConsumeStaminaAndItemReqPacket : PacketBase
    {
        public int RaidId;
        /// <summary>
        /// Not initialized here, so the list is null until the sender assigns one.
        /// </summary>
        public List<SharedItemData> ConsumeItemList;
        public SharedUserData VerifyData;

        public RaidConsumeStaminaAndItemReqPacket() : base(PacketIdEnum.CS_RaidCousumeStaminaAndItemReqId) { }
    }

    public class RaidBossInfoReqPacket : RaidPacketBase
    {
        public string RaidUniqueString;
        public RaidBossInfoReqPacket() : base(RaidPacketIdEnum.CS_RaidBossInfoReqId) { }
    }

    public class EnterWorldMapReqPacket : RaidPacketBase
    {
        public EnterWorldMapReqPacket() : base(RaidPacketIdEnum.CS_EnterWorldMapReqId) { }
    }

    public class RaidMenuReqPacket : RaidPacketBase
    {
        public RaidMenuReqPacket() : base(RaidPacketIdEnum.CS_RaidMenuReqId) { }
    }
    public class RaidCheatReqPacket : RaidPacketBase
    {
        public string Cheat;
        public RaidCheatReqPacket() : base(RaidPacketIdEnum.CS_RaidCheatReqId) { }
    }
}
