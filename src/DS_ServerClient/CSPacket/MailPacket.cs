/*
 * Client mail requests, each pairing its CS_ id with the SC_ id of a reply type on the server
 * side. Mails are addressed by int MailUID, while SendMailPacket and GetMyRelationPacket name the
 * other user by string. ReadMailPacket derives from PacketBase, so unlike its siblings it declares
 * no reply id.
 */
namespace DS_ServerClient.CSPacket
{
    public class SendMailPacket : ReturnPacket
    {
        public string ReceiverName;
        public string Content;
        public bool FriendPresent;

        public SendMailPacket() : base(PacketIdEnum.CS_SendMailId, PacketIdEnum.SC_SendMailRetId) { }
    }

    public class OpenPresentPacket : ReturnPacket
    {
        public int MailUID;

        public OpenPresentPacket()
            : base(PacketIdEnum.CS_OpenPresentId, PacketIdEnum.SC_OpenPresentRetId)
        {

        }
    }

    public class GetMailListPacket : ReturnPacket
    {
        public int CurrentMailUID;

        public GetMailListPacket()
            : base(PacketIdEnum.CS_GetMailListId, PacketIdEnum.SC_GetMailListRetId)
        {
            // Set to 0 explicitly, so a caller that leaves it alone sends 0.
            CurrentMailUID = 0;
        }
    }

    public class ReadMailPacket : PacketBase
    {
        public int MailUID;

        public ReadMailPacket()
            : base(PacketIdEnum.CS_ReadMailId)
        {

        }
    }

    public class DeleteMailPacket : ReturnPacket
    {
        public int MailUID;

        public DeleteMailPacket()
            : base(PacketIdEnum.CS_DeleteMailId, PacketIdEnum.SC_DeleteMailRetId)
        {

        }
    }

    public class GetMyRelationPacket : ReturnPacket
    {
        public string UserName;

        public GetMyRelationPacket()
            : base(PacketIdEnum.CS_GetMyRelationReqId, PacketIdEnum.SC_GetMyRelationRetId)
        {

        }
    }

    public class ReadAllMailReqPacket : ReturnPacket
    {
        public int BeginMailUID;
        /// <summary>
        /// ReadAllMailRetPacket carries the same Begin/End pair plus a bool for the mailbox kind.
        /// </summary>
        public int EndMailUID;
        public bool ReadSystemMail;

        public ReadAllMailReqPacket() : base(PacketIdEnum.CS_ReadAllMailId, PacketIdEnum.SC_ReadAllMailId) { }
    }
}
