/*
 * Mailbox entry exchanged between server and client, ordered by mail id.
 */
using System;

namespace DS_ServerClient
{
    /// <summary>
    /// 우편함 정보 구조체
    /// </summary>
    public class MailInfo : IComparable<MailInfo>
    {
        public Int32 MailUID { get; set; }
        public Int32 SenderUID { get; set; }
        public String SenderName { get; set; }
        public String Content { get; set; }
        public DropItemType ItemType { get; set; }
        public Int32 ItemId { get; set; }
        public Int32 ItemAmount { get; set; }
        public Boolean NewMail { get; set; }
        public DateTime SendTime { get; set; }
        public Boolean IsPresent { get; set; }
        public Int32 CharId { get; set; }
        public DateTime ExpireTime { get; set; }

        /// <summary>
        /// Orders by MailUID descending: a mail with UID 10 compares before one with UID 7, so
        /// List.Sort puts the highest UID first. mail must be non-null, because its MailUID is read
        /// without a check.
        /// </summary>
        public int CompareTo(MailInfo mail)
        {
            if (MailUID < mail.MailUID)
            {
                return 1;
            }
            if (MailUID > mail.MailUID)
            {
                return -1;
            }

            return 0;
        }
    }
}
