/*
 * Server notices and single-field answers: text messages, error codes for admin commands and
 * machine change, the server IP registration, a return-to-main order with its reason, a machine
 * change password and the monthly login bonus. Each derives PacketBase and passes only its own SC
 * id.
 */
namespace DS_ServerClient.SCPacket
{
    public class NotifyMessage : PacketBase
    {
        public string Message;

        public NotifyMessage()
            : base(PacketIdEnum.SC_NotifyMessageId)
        {

        }
    }

    /// <summary>
    /// Shares NotifyMessage's shape, one message string, under a different id.
    /// </summary>
    public class SimpleTextPacket : PacketBase
    {
        public string Message;

        public SimpleTextPacket()
            : base(PacketIdEnum.SC_SimpleMessageId)
        {

        }
    }

    public class AdminCommandErrorPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public AdminCommandErrorPacket()
            : base(PacketIdEnum.SC_AdminCommandErrorId)
        {

        }
    }

    public class RegisterServerIpPacket : PacketBase
    {
        /// <summary>
        /// The server IP arrives as an int, not a string.
        /// </summary>
        public int ServerIP;

        public RegisterServerIpPacket()
            : base(PacketIdEnum.SC_RegisterServerIpId)
        {

        }
    }

    public class ReturnToMainPacket : PacketBase
    {
        public ReturnToMainReason Reason;

        public ReturnToMainPacket()
            : base(PacketIdEnum.SC_ReturnToMainId)
        {

        }
    }

    /// <summary>
    /// Carries a password back to the client; the RegisterMachineChangeInfoPacket request also
    /// sends one.
    /// </summary>
    public class MachineChangePasswordPacket : PacketBase
    {
        public string Password;

        public MachineChangePasswordPacket()
            : base(PacketIdEnum.SC_MachineChangePasswordId)
        {

        }
    }

    public class RegisterMachineChangeInfoAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public RegisterMachineChangeInfoAnsPacket()
            : base(PacketIdEnum.SC_RegisterMachineChangeInfoAnsId)
        {

        }
    }

    public class ChangeMachineAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public ChangeMachineAnsPacket()
            : base(PacketIdEnum.SC_ChangeMachineAnsId)
        {

        }
    }

    /// <summary>
    /// Reports the month, the days accumulated and one DropItemEx reward.
    /// </summary>
    public class LoginBonusPacket : PacketBase
    {
        public int Month;
        public int AccumulatedDay;
        public DropItemEx Reward;

        public LoginBonusPacket()
            : base(PacketIdEnum.SC_LoginBonusId)
        {

        }
    }
}
