/*
 * Server answers and pushes for stages, spots and event dungeons. Each derives PacketBase with its
 * own SC id, and every list starts empty rather than null. Full and update packets carry the same
 * kinds of data, the full ones with an IsFirst flag.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// Sent under SC_EnterStageId, the answer id RequestEnterStagePacket names: an error code, a
    /// byte tick list with its MaxTick, and followers as SharedUserData.
    /// </summary>
    public class EnterStagePacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public byte[] TickList;
        public int MaxTick;
        public List<SharedUserData> FollowerList = new List<SharedUserData>();

        public EnterStagePacket()
            : base(PacketIdEnum.SC_EnterStageId)
        {

        }
    }

    /// <summary>
    /// Sent under the answer id StageFinishPacket names: an error code, a reason, experience and
    /// rubit gains with an added rubit amount, a DropItem reward, a DropItemEx spot reward and a
    /// box grade.
    /// </summary>
    public class StageFinishAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public StageFinishReason Reason;
        public int GainExp;
        public int GainRubit;
        public int GainAddRubit;
        public DropItem RewardItem;
        public DropItemEx SpotRewardItem;
        public RewardBoxGrade BoxGrade;

        public StageFinishAnsPacket()
            : base(PacketIdEnum.SC_StageFinishAnsId)
        {

        }
    }

    /// <summary>
    /// Uses SC_SpotInfoId, the answer id named by both the spot info and spot reset requests.
    /// </summary>
    public class SpotInfoPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public SpotInfo SpotInfo;

        public SpotInfoPacket()
            : base(PacketIdEnum.SC_SpotInfoId)
        {

        }
    }

    public class FullSpotInfoPacket : PacketBase
    {
        /// <summary>
        /// Keyed by int with int values; UpdateSpotInfoPacket sends a single SpotId and ClearCount.
        /// </summary>
        public Dictionary<int, int> SpotClearInfo = new Dictionary<int, int>();
        public bool IsFirst;

        public FullSpotInfoPacket()
            : base(PacketIdEnum.SC_FullSpotInfoId)
        {

        }
    }

    public class UpdateSpotInfoPacket : PacketBase
    {
        public int SpotId;
        public int ClearCount;

        public UpdateSpotInfoPacket()
            : base(PacketIdEnum.SC_UpdateSpotInfoId)
        {

        }
    }

    public class FullStageInfoPacket : PacketBase
    {
        public List<StageHistoryInfo> FullStageInfo = new List<StageHistoryInfo>();
        public bool IsFirst;

        public FullStageInfoPacket()
            : base(PacketIdEnum.SC_FullStageInfoId)
        {

        }
    }

    /// <summary>
    /// Carries stage history and spot info lists together in one packet.
    /// </summary>
    public class UpdateStageClearCountPacket : PacketBase
    {
        public List<StageHistoryInfo> UpdateStageDataList = new List<StageHistoryInfo>();
        public List<SpotInfo> UpdateSpotInfoList = new List<SpotInfo>();

        public UpdateStageClearCountPacket()
            : base(PacketIdEnum.SC_UpdateStageClearCountId)
        {

        }
    }

    public class UpdateStageRoundPacket : PacketBase
    {
        public short NewRoundCount;

        public UpdateStageRoundPacket()
            : base(PacketIdEnum.SC_UpdateRoundCountId)
        {

        }
    }

    /// <summary>
    /// Has the id UpdateEventDungeonListReqPacket names as its answer;
    /// SendUpdateEventDungeonListPacket uses its own id with the same data.
    /// </summary>
    public class SendEventDungeonListPacket : PacketBase
    {
        public List<EventDungeonData> EventDungeonDataList = new List<EventDungeonData>();

        public SendEventDungeonListPacket()
            : base(PacketIdEnum.SC_SendEventDungeonListId)
        {

        }
    }

    public class SendUpdateEventDungeonListPacket : PacketBase
    {
        public List<EventDungeonData> EventUpdateDungeonDataList = new List<EventDungeonData>();

        public SendUpdateEventDungeonListPacket()
            : base(PacketIdEnum.SC_SendUpdateEventDungeonListId)
        {

        }
    }
}
