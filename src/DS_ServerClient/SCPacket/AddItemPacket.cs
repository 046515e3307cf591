/*
 * Server push of one item; ItemData starts as a new SharedItemData rather than null.
 */
namespace DS_ServerClient.SCPacket
{
    public class AddItemPacket : PacketBase
    {
        public SharedItemData ItemData = new SharedItemData();

        public AddItemPacket()
            : base(PacketIdEnum.SC_AddItemId)
        { }
    }
}
