/*
 * Server packet under SC_BlockingMessageId carrying a blocking message string.
 */
namespace DS_ServerClient.SCPacket
{
    public class UserBlockingPacket : PacketBase
    {
        public string BlockingMessage;
        
        public UserBlockingPacket()
                : base(PacketIdEnum.SC_BlockingMessageId)
        { }
    }
}
