/*
 * Outcome packet under SC_InviteCodeUseResultId carrying only an error code.
 */
namespace DS_ServerClient.SCPacket
{
    public class InviteCodeUseResultPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public InviteCodeUseResultPacket()
            : base(PacketIdEnum.SC_InviteCodeUseResultId)
        {
        }
    }
}
