/*
 * Reply to GambleReqPacket with an error code and the gained items, in a list preallocated empty.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class GambleResultPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public List<DropItem> GainItemList = new List<DropItem>();

        public GambleResultPacket()
            : base(PacketIdEnum.SC_GambleResultId)
        {
        }
    }
}
