/*
 * Client requests for tutorial progress, the review reward, login bonus checks and collection
 * rewards. All but RewardCollectionReqPacket derive PacketBase and name no answer id; that one
 * sends a table id and an array of CollectionInfo and names SC_RewardCollectionId, the id
 * RewardCollectionRetPacket uses.
 */
namespace DS_ServerClient.CSPacket
{
    /// <summary>
    /// Start and completion requests both send only the tutorial id.
    /// </summary>
    public class StartTutorialReqPacket : PacketBase
    {
        public int TutorialId;

        public StartTutorialReqPacket()
            : base(PacketIdEnum.CS_StartTutorialReqId)
        {

        }
    }

    public class CompletedTutorialReqPacket : PacketBase
    {
        public int TutorialId;

        public CompletedTutorialReqPacket()
            : base(PacketIdEnum.CS_CompletedTutorialReqId)
        {

        }
    }

    public class WriteReviewRewardReqPacket : PacketBase
    {
        public WriteReviewRewardReqPacket()
            : base(PacketIdEnum.CS_WriteReviewRewardReqId)
        {

        }
    }

    public class LoginBonusCheckReqPacket : PacketBase
    {
        public LoginBonusCheckReqPacket()
            : base(PacketIdEnum.CS_LoginBonusCheckReqId)
        {

        }
    }

    public class RewardCollectionReqPacket : ReturnPacket
    {
        public int TableId;
        public CollectionInfo[] InfoArr;

        public RewardCollectionReqPacket()
            : base(PacketIdEnum.CS_RewardCollectionId, PacketIdEnum.SC_RewardCollectionId)
        {

        }
    }
}
