namespace DS_ServerClient.CSPacket
{
    public class AdminCommandPacket : PacketBase
    {
        /// <summary>
        /// The line typed on the command line, as typed.
        /// </summary>
        public string Command;

        public AdminCommandPacket()
            : base(PacketIdEnum.CS_AdminCommandId)
        {

        }
    }
}
