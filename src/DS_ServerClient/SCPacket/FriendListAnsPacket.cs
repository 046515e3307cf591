/*
 * Friend list answers holding FriendData lists that start empty rather than null; the full list
 * also carries the player's own present point as a short.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class FriendListAnsPacket : PacketBase
    {
        public List<FriendData> FriendList = new List<FriendData>();
        public short MyPresentPoint;

        public FriendListAnsPacket()
            : base(PacketIdEnum.SC_FriendListAnsId)
        {

        }
    }

    public class StrangerPartyMemberAnsPacket : PacketBase
    {
        public List<FriendData> MemberList = new List<FriendData>();

        public StrangerPartyMemberAnsPacket()
            : base(PacketIdEnum.SC_StrangerPartyMemberAnsId)
        {

        }
    }
}
