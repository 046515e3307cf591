/*
 * Server packet under SC_DeleteAllItemId with only an error code.
 */
namespace DS_ServerClient.SCPacket
{
    public class DeleteAllItemPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public DeleteAllItemPacket()
            : base(PacketIdEnum.SC_DeleteAllItemId)
        { }
    }
}
