/*
 * Parameterless item-list request that derives from PacketBase, so no reply id.
 */
namespace DS_ServerClient.CSPacket
{
	public class RequestFullItemListPacket : PacketBase
    {
		public RequestFullItemListPacket() : base(PacketIdEnum.CS_RequestFullItemListId)
		{ }
	}
}
