/*
 * One client request for the full user data, answered under SC_UserFullDataEndId;
 * PlayerData.ResetAll sends it with Reason NORMAL.
 */
namespace DS_ServerClient.CSPacket
{
    public class RequestUserFullDataPacket : ReturnPacket
    {
        public FullDataReason Reason;
        public bool IsLogin;
        public byte DataErrorType;

        public RequestUserFullDataPacket()
            : base(PacketIdEnum.CS_RequestUserFullDataId, PacketIdEnum.SC_UserFullDataEndId)
        {

        }
    }
}
