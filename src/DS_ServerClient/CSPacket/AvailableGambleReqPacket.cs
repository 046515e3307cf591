/*
 * Parameterless client request whose reply arrives under SC_AvailableGambleId.
 */
namespace DS_ServerClient.CSPacket
{
    public class AvailableGambleReqPacket : ReturnPacket
    {
        public AvailableGambleReqPacket()
            : base(PacketIdEnum.CS_AvailableGambleReqId, PacketIdEnum.SC_AvailableGambleId)
        {

        }
    }
}
