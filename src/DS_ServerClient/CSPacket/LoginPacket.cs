/*
 * Login request carrying machine, device, push and version data; the answer is expected under
 * SC_UserLoginDataId, the id UserLoginDataPacket uses.
 */
using System;

namespace DS_ServerClient.CSPacket
{
    public class LoginPacket : ReturnPacket
    {
        public string MachineId;
        public LoginType LoginType;
        public int ServerIP;
        public string Version;

        public string DeviceId;
        public bool IsPushOn;
        public bool IsIos;
        public LoginPacket()
            : base(PacketIdEnum.CS_LoginId, PacketIdEnum.SC_UserLoginDataId)
        {
        }
    }
}
