/*
 * Asks for one item by unique id; no reply id is declared.
 */
namespace DS_ServerClient.CSPacket
{
    public class RequestOneItemDataPacket : PacketBase
    {
        public int UniqueId;

        public RequestOneItemDataPacket() : base(PacketIdEnum.CS_RequestOneItemDataId)
        { }
    }
}
