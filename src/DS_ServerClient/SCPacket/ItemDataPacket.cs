/*
 * Single-item reply; Item starts null, unlike AddItemPacket's preallocated ItemData.
 */
namespace DS_ServerClient.SCPacket
{
    public class ItemDataPacket : PacketBase
    {
        public SharedItemData Item;

        public ItemDataPacket()
            : base(PacketIdEnum.SC_ItemDataId)
        {
        }
    }
}
