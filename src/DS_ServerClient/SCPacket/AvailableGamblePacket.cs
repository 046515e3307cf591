/*
 * Reply to AvailableGambleReqPacket; GambleList starts empty rather than null.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class AvailableGamblePacket : PacketBase
    {
        public List<OpenGambleData> GambleList = new List<OpenGambleData>();

        public AvailableGamblePacket()
            : base(PacketIdEnum.SC_AvailableGambleId)
        {

        }
    }
}
