/*
 * One entry of PvP history, holding a user's profile, the finish time, a win flag and the PvP
 * type.
 */
using System;

namespace DS_ServerClient
{
    public class PvpHistoryUser
    {
        public long UserId { get; set; }
        public short Level { get; set; }
        public string Name { get; set; }
        public int CharId { get; set; }
        public DateTime FinishTime { get; set; }
        public bool Win { get; set; }
        public PvpType PvpType { get; set; }
        public Int32 PrimaryItemId { get; set; }
    }
}
