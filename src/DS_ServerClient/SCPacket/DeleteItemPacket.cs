/*
 * Server packet naming one item by unique id.
 */
namespace DS_ServerClient.SCPacket
{
	public class DeleteItemPacket  : PacketBase
	{
		public int ItemUniqueId;

		public DeleteItemPacket() : base(PacketIdEnum.SC_DeleteItemId)
		{ }
	}
}
