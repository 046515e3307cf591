/*
 * Roots of the packet hierarchy: PacketBase stores a PacketIdEnum fixed at construction, and
 * ReturnPacket adds the id of the reply a request expects. ChatPacketBase and RaidPacketBase do
 * not derive from PacketBase, and each keeps its id in its own enum type.
 */
namespace DS_ServerClient
{
    public class PacketBase
    {
        public PacketIdEnum PacketId;
        public PacketBase(PacketIdEnum packetId)
        {
            PacketId = packetId;
        }
    }

    public class ReturnPacket : PacketBase
    {
        public PacketIdEnum ReceivePacketId;
        public ReturnPacket(PacketIdEnum packetId, PacketIdEnum receivePacketId)
            :base(packetId)
        {
            ReceivePacketId = receivePacketId;
        }
    }

    public class ChatPacketBase
    {
        public ChatPacketIdEnum PacketId;
        public ChatPacketBase(ChatPacketIdEnum packetId)
        {
            PacketId = packetId;
        }
    }

	public class RaidPacketBase
	{
		public RaidPacketIdEnum PacketId;
		public RaidPacketBase(RaidPacketIdEnum packetId)
		{
			PacketId = packetId;
		}
	}
}
