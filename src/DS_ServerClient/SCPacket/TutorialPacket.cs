/*
 * Server answers for tutorial start and completion and the review reward. Start and review carry a
 * ContentsErrorCode named Result; start offers and completion rewards come as DropItem lists that
 * start empty.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class StartTutorialAnsPacket : PacketBase
    {
        public ContentsErrorCode Result;
        public List<DropItem> OfferList = new List<DropItem>();

        public StartTutorialAnsPacket()
            : base(PacketIdEnum.SC_StartTutorialAnsId)
        {

        }
    }

    public class CompletedTutorialAnsPacket : PacketBase
    {
        public List<DropItem> RewardList = new List<DropItem>();

        public CompletedTutorialAnsPacket()
            : base(PacketIdEnum.SC_CompletedTutorialAnsId)
        {

        }
    }

    public class WriteReviewRewardAnsPacket : PacketBase
    {
        public ContentsErrorCode Result;

        public WriteReviewRewardAnsPacket()
            : base(PacketIdEnum.SC_WriteReviewRewardAnsId)
        {

        }
    }
}
