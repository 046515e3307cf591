/*
 * Server-to-client answer packets for raid features: login, stage and boss enter and finish, boss,
 * rank, support and timeline lists, entry checks, boss info, menu counts and point updates. Each
 * class fixes its packet id in its base constructor. Most use RaidPacketBase and RaidPacketIdEnum,
 * while RaidVerifyUserDataAnsPacket, CheckRaidEnterableAnsPacket and
 * RaidConsumeStaminaAndItemAnsPacket use PacketBase and PacketIdEnum. Most answers carry a
 * ContentsErrorCode. Most list fields start as empty lists, so a receiver can iterate them without
 * a null check.
 */
using System;
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class RaidLoginAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public int RaidPoint;
        public RaidLoginAnsPacket() : base(RaidPacketIdEnum.SC_LoginId) { }
    }

    public class RaidStageEnterAnsPacket : RaidPacketBase
    {
        /// <summary>
        /// Carries no payload, so the packet id alone is the answer.
        /// </summary>
        public RaidStageEnterAnsPacket() : base(RaidPacketIdEnum.SC_RaidStageEnterAnsId) { }
    }

    public class RaidStageFinishAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public string RaidUniqueString;
        public RaidStageFinishAnsPacket() : base(RaidPacketIdEnum.SC_RaidStageFinishAnsId) { }
    }

    public class RaidVerifyUserDataAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public RaidVerifyUserDataAnsPacket() : base(PacketIdEnum.SC_RaidVerifyUserDataAnsId) { }
    }

    public class RaidBossEnterAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public int RaidBossId;
        public int BossMaxHp;
        public int RemainBossHp;
        /// <summary>
        /// Unlike the other list fields in these answers, FollowerList is not initialized and stays
        /// null until the sender assigns it.
        /// </summary>
        public List<SharedUserData> FollowerList;
        public RaidBossEnterAnsPacket() : base(RaidPacketIdEnum.SC_RaidBossEnterAnsId) { }
    }

    public class RaidBossFinishAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public RaidBossResult Result;
        public int RemainBossHp;
        public int TotalDamage;
        public bool IsHelpReq;
        public RaidBossFinishAnsPacket() : base(RaidPacketIdEnum.SC_RaidBossFinishAnsId) { }
    }

    public class RaidBossListAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public List<RaidBossData> RaidBossDataList = new List<RaidBossData>();

        public RaidBossListAnsPacket() : base(RaidPacketIdEnum.SC_RaidBossListAnsId) { }
    }
    /// <summary>
    /// Same layout as RaidBossListAnsPacket, but built with its own id SC_EndRaidBossListAnsId.
    /// </summary>
    public class EndRaidBossListAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public List<RaidBossData> RaidBossDataList = new List<RaidBossData>();

        public EndRaidBossListAnsPacket() : base(RaidPacketIdEnum.SC_EndRaidBossListAnsId) { }
    }

    public class RaidRankListAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public int StartRank;
        public List<UserRankData> UserRankDataList = new List<UserRankData>();
        public RaidRankListAnsPacket() : base(RaidPacketIdEnum.SC_RaidRankListAnsId) { }
    }
    /// <summary>
    /// Same fields as RaidRankListAnsPacket, sent under SC_RaidMyRankListAnsId.
    /// </summary>
    public class RaidMyRankListAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public int StartRank;
        public List<UserRankData> UserRankDataList = new List<UserRankData>();
        public RaidMyRankListAnsPacket() : base(RaidPacketIdEnum.SC_RaidMyRankListAnsId) { }
    }
    /// <summary>
    /// Has no StartRank, unlike the other two rank list answers.
    /// </summary>
    public class RaidFriendRankListAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public List<UserRankData> FriendRankDataList = new List<UserRankData>();
        public RaidFriendRankListAnsPacket() : base(RaidPacketIdEnum.SC_RaidFriendRankListAnsId) { }
    }
    public class RaidSupportListAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public List<RaidSupportMemberData> RaidSupportMemberList = new List<RaidSupportMemberData>();
        public RaidSupportListAnsPacket() : base(RaidPacketIdEnum.SC_RaidSupportListAnsId) { }
    }

    /// <summary>
    /// Carries only RaidUniqueString and has no ErrorCode field.
    /// </summary>
    public class RaidBossForceQuitAnsPacket : RaidPacketBase
    {
        public string RaidUniqueString;
        public RaidBossForceQuitAnsPacket() : base(RaidPacketIdEnum.SC_RaidBossForceQuitAnsId) { }
    }

    /// <summary>
    /// Returns two independent lists, timeline entries and reward info entries, and both default to
    /// empty rather than null.
    /// </summary>
    public class RaidBossTimeLineListAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public List<RaidTimeLineData> RaidTimeLineDataList = new List<RaidTimeLineData>();
        public List<RaidRewardInfoData> RaidRewardInfoDataList = new List<RaidRewardInfoData>();
        public RaidBossTimeLineListAnsPacket() : base(RaidPacketIdEnum.SC_RaidBossTimeLineListAnsId) { }
    }

    /// <summary>
    /// Uses PacketIdEnum, matching the answer id that CheckRaidEnterableReqPacket passes to
    /// ReturnPacket.
    /// </summary>
    public class CheckRaidEnterableAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public CheckRaidEnterableAnsPacket() : base(PacketIdEnum.SC_CheckRaidEnterableAnsId) { }
    }

    /// <summary>
    /// Has no fields, so the id alone answers the stamina and item consumption request.
    /// </summary>
    public class RaidConsumeStaminaAndItemAnsPacket : PacketBase
    {
        public RaidConsumeStaminaAndItemAnsPacket() : base(PacketIdEnum.SC_RaidCousumeStaminaAndItemAnsId) { }
    }

    /// <summary>
    /// Answers RaidBossInfoReqPacket; both packets carry a RaidUniqueString, and this one adds the
    /// boss state fields.
    /// </summary>
    public class RaidBossInfoAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public string RaidUniqueString;
        public string FindUserName;
        public DateTime EndTime;
        public int BossHp;
        public int BossMaxHp;
        public int BossLevel;
        public RaidBossInfoAnsPacket() : base(RaidPacketIdEnum.SC_RaidBossInfoAnsId) { }
    }

    public class EnterWorldMapAnsPacket : RaidPacketBase
    {
        public int AvailableRaidBossCount;
        
        public EnterWorldMapAnsPacket() : base(RaidPacketIdEnum.SC_EnterWorldMapAnsId) { }
    }

    /// <summary>
    /// Counts for the raid menu; unlike most answers here, it has no ErrorCode field.
    /// </summary>
    public class RaidMenuAnsPacket : RaidPacketBase
    {
        public int Rank;
        public int EncounterCount;
        public int SupportCount;
        public int AvailableRaidBossCount;
        public int RewardCount;
        public RaidMenuAnsPacket() : base(RaidPacketIdEnum.SC_RaidMenuAnsId) { }
    }

    public class RaidCheatAnsPacket : RaidPacketBase
    {
        public ContentsErrorCode ErrorCode;
        public RaidCheatAnsPacket() : base(RaidPacketIdEnum.SC_RaidCheatAnsId) { }
    }
    /// <summary>
    /// Carries only RaidPoint, the same value RaidLoginAnsPacket also sends.
    /// </summary>
    public class UpdateRaidPointAnsPacket : RaidPacketBase
    {
        public int RaidPoint;
        public UpdateRaidPointAnsPacket() : base(RaidPacketIdEnum.SC_UpdateRaidPointAnsId) { }
    }

    /// <summary>
    /// Carries only a Name string.
    /// </summary>
    public class RaidHelpAnsPacket : RaidPacketBase
    {
        public string Name;
        public RaidHelpAnsPacket() : base(RaidPacketIdEnum.SC_RaidHelpAnsId) { }
    }
}
