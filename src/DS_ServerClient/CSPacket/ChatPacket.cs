/*
 * Client requests to the chat server, built on ChatPacketBase with ChatPacketIdEnum ids rather
 * than PacketIdEnum, and naming no answer id.
 */
namespace DS_ServerClient.CSPacket
{
    public class LoginReqPacket : ChatPacketBase
    {
        public long UserId;
        public string Name;
        public ChattingLoginType Type;
        /// <summary>
        /// The channel is sent as a string here, while the SC chat answers return it as an int.
        /// </summary>
        public string ChannelId;

        public LoginReqPacket()
            : base(ChatPacketIdEnum.CS_LoginId)
        {

        }
    }

    public class SendMessageReqPacket : ChatPacketBase
    {
        public string Message;

        public SendMessageReqPacket()
            : base(ChatPacketIdEnum.CS_SendMessageId)
        {

        }
    }

    public class ChangeChannelReqPacket : ChatPacketBase
    {
        public string ChannelId;
        public ChattingLoginType Type;

        public ChangeChannelReqPacket()
            : base(ChatPacketIdEnum.CS_ChangeChannelId)
        {

        }
    }
}
