/*
 * Reply under SC_UseItemAnsId carrying only an error code.
 */
namespace DS_ServerClient.SCPacket
{
    public class UseItemAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public UseItemAnsPacket()
            : base(PacketIdEnum.SC_UseItemAnsId)
        {

        }
    }
}
