using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// 수락 대기중인 친구 명단을 요청한 클라이언트에 전송한다.
    /// </summary>
    public class AcceptFriendListAnsPacket : PacketBase
    {
        /// <summary>
        /// 수락 대기중인 친구 명단
        /// </summary>
        public List<FriendData> WaitList;

        /// <summary>
        /// WaitList is left null here, unlike FindUserList, so the sender must assign it, even with
        /// no pending requests, if the receiver expects a list.
        /// </summary>
        public AcceptFriendListAnsPacket()
            : base(PacketIdEnum.SC_AcceptFriendListAnsId)
        {

        }
    }
}
