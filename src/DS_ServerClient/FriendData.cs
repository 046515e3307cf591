/*
 * Friend list entries and records of removed friends. FriendData offers two kinds of copy. The
 * copy constructor takes a shallow copy of LeaderPet, so the new entry does not share the pet
 * object. Clone is a memberwise copy that shares the LeaderPet instance with the original.
 */
using System;

namespace DS_ServerClient
{
    public class FriendData : ICloneable
    {
        /// <summary>
        /// New entries default IsRecvPresent to true, as DeleteFriendData does.
        /// </summary>
        public FriendData()
        {
            IsRecvPresent = true;
        }

        /// <summary>
        /// rhs, rhs.Name and rhs.LeaderPet must all be non-null, since each is dereferenced; every
        /// other member is copied by value.
        /// </summary>
        public FriendData(FriendData rhs) 
        {
            UserId = rhs.UserId;
            Name = (String)rhs.Name.Clone();
            Level = rhs.Level;
            LoginTime = rhs.LoginTime;
            IsNew = rhs.IsNew;
            IsRecvPresent = rhs.IsRecvPresent;
            CharId = rhs.CharId;
            EndCoolTime = rhs.EndCoolTime;
            PrimaryItemId = rhs.PrimaryItemId;
            LeaderPet = (PetInfo)rhs.LeaderPet.ShallowCopy();
            PowerRank = rhs.PowerRank;
        }

        public Object Clone()
        {
            return this.MemberwiseClone();
        }

        public Int64 UserId { get; set; }
        public String Name { get; set; }
        public Int32 Level { get; set; }
        public DateTime LoginTime { get; set; }

        public PetInfo LeaderPet { get; set; }          
        public Boolean IsNew { get; set; }
        public Boolean IsRecvPresent { get; set; }

        public Int32 CharId { get; set; }
        public DateTime EndCoolTime { get; set; }

        public Int32 PrimaryItemId { get; set; }
        public PowerRank PowerRank { get; set; }        
    }

    public class DeleteFriendData
    {
        public DeleteFriendData()
        {
            IsRecvPresent = true;
        }
        public Int64 UserUID { get; set; }
        public Boolean IsRecvPresent { get; set; }
        public DateTime DeleteTime { get; set; }
        public DateTime EndCoolTime { get; set; }
    }
}
