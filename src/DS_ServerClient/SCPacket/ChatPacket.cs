/*
 * Chat server answers built on ChatPacketBase: login and channel changes return a
 * ChattingErrorType and an int channel id, and a message answer carries the sender and text.
 */
namespace DS_ServerClient.SCPacket
{
    public class LoginAnsPacket : ChatPacketBase
    {
        public ChattingErrorType ErrorCode;
        public int ChannelId;

        public LoginAnsPacket()
            : base(ChatPacketIdEnum.SC_LoginId)
        {

        }
    }

    public class SendMessageAnsPacket : ChatPacketBase
    {
        public string Sender;
        public string Message;

        public SendMessageAnsPacket()
            : base(ChatPacketIdEnum.SC_SendMessageId)
        {

        }
    }

    public class ChangeChannelAnsPacket : ChatPacketBase
    {
        public ChattingErrorType ErrorCode;
        public int ChannelId;

        public ChangeChannelAnsPacket()
            : base(ChatPacketIdEnum.SC_ChangeChannelId)
        {

        }
    }
}
