/*
 * Server mail replies and the incoming-mail push. Every reply except SendMailRetPacket sets its
 * Result to SUCCESS in the constructor, so any failure must be written over it; SendMailRetPacket
 * instead uses an ErrorCode field with no default. DeleteMailRetPacket and ReadAllMailRetPacket
 * carry the same mail UID fields as their requests.
 */
using System;
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class SendMailRetPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public Int16 PresentPoint;

        public SendMailRetPacket()
            : base(PacketIdEnum.SC_SendMailRetId)
        {

        }
    }

    public class RecvMailPacket : PacketBase
    {
        public int SenderUserUID;
        public string Content;
        public int PresentItemId;

        public RecvMailPacket()
            : base(PacketIdEnum.SC_RecvMailId)
        {
            // Explicitly starts at 0 unless the sender assigns a present item id.
            PresentItemId = 0;
        }
    }

    public class OpenPresentRetPacket : PacketBase
    {
        public ContentsErrorCode Result;
        public string SenderName;
        public DropItemType Type;
        public int ItemTableId;
        public int Amount;

        public OpenPresentRetPacket()
            : base(PacketIdEnum.SC_OpenPresentRetId)
        {
            Result = ContentsErrorCode.SUCCESS;
        }
    }

    public class GetMailListRetPacket : PacketBase
    {
        public ContentsErrorCode Result;
        /// <summary>
        /// An Int16 total kept apart from the list, which starts empty; nothing here derives it
        /// from MailList.Count.
        /// </summary>
        public Int16 TotalCount;
        public List<MailInfo> MailList = new List<MailInfo>();

        public GetMailListRetPacket()
            : base(PacketIdEnum.SC_GetMailListRetId)
        {
            Result = ContentsErrorCode.SUCCESS;
        }
    }

    public class GetMyRelationRetPacket : PacketBase
    {
        public ContentsErrorCode Result;
        /// <summary>
        /// The user comes back as a long UID, while the request named the user by string.
        /// </summary>
        public long UserUID;
        public UserRelation Relation;

        public GetMyRelationRetPacket()
            : base(PacketIdEnum.SC_GetMyRelationRetId)
        {
            Result = ContentsErrorCode.SUCCESS;
        }
    }

    public class DeleteMailRetPacket : PacketBase
    {
        public ContentsErrorCode Result;
        public int MailUID;

        public DeleteMailRetPacket()
            : base(PacketIdEnum.SC_DeleteMailRetId)
        {
            Result = ContentsErrorCode.SUCCESS;
        }
    }

    public class ReadAllMailRetPacket : PacketBase
    {
        public ContentsErrorCode Result;
        public int BeginMailUID;
        public int EndMailUID;
        public bool IsSystemMailBox;

        public ReadAllMailRetPacket() : base(PacketIdEnum.SC_ReadAllMailId) { Result = ContentsErrorCode.SUCCESS; }
    }
}
