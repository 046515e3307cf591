/*
 * Client requests for entering, finishing and tracking stages. Enter and finish both carry a
 * SharedUserData VerifyData, the type PlayerData.GetVerifyData builds; finish also sends the
 * consumed item list, a battle log string and the elapsed seconds.
 */
using System.Collections.Generic;

namespace DS_ServerClient.CSPacket
{
    public class RequestEnterStagePacket : ReturnPacket
    {
        public int StageId;
        public List<PartyMemberData> PartyMemberList;
        public SharedUserData VerifyData;

        public RequestEnterStagePacket()
            : base(PacketIdEnum.CS_RequestEnterStageId, PacketIdEnum.SC_EnterStageId)
        {

        }
    }

    /// <summary>
    /// Sent with no fields and no answer id.
    /// </summary>
    public class NotifyStageEnteredPacket : PacketBase
    {
        public NotifyStageEnteredPacket()
            : base(PacketIdEnum.CS_NotifyStageEnteredId)
        {

        }
    }

    public class StageFinishPacket : ReturnPacket
    {
        public StageFinishReason Reason;
        public List<SharedItemData> ConsumeItemList;
        public string BattleLog;
        public int StageId;
        public SharedUserData VerifyData;
        public int ElapsedSecond;

        public StageFinishPacket()
            : base(PacketIdEnum.CS_StageFinishId, PacketIdEnum.SC_StageFinishAnsId)
        {

        }
    }

    public class SpotInfoReqPacket : ReturnPacket
    {
        public int SpotId;

        public SpotInfoReqPacket()
            : base(PacketIdEnum.CS_SpotInfoReqId, PacketIdEnum.SC_SpotInfoId)
        {

        }
    }

    /// <summary>
    /// Reset and info requests both name SC_SpotInfoId, the id SpotInfoPacket uses.
    /// </summary>
    public class ResetSpotReqPacket : ReturnPacket
    {
        public int SpotId;

        public ResetSpotReqPacket()
            : base(PacketIdEnum.CS_ResetSpotReqId, PacketIdEnum.SC_SpotInfoId)
        {

        }
    }

    /// <summary>
    /// Carries no fields; its answer id is SC_SendEventDungeonListId, the id
    /// SendEventDungeonListPacket uses.
    /// </summary>
    public class UpdateEventDungeonListReqPacket : ReturnPacket
    {
        public UpdateEventDungeonListReqPacket()
            : base(PacketIdEnum.CS_UpdateEventDungeonListReqId, PacketIdEnum.SC_SendEventDungeonListId)
        {

        }
    }
}
