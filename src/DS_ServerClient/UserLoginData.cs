/*
 * User account data sent at login, plus a full version that adds profile, invite and review
 * fields. Magic stone is kept as two separate balances, and TotalMagicStone sums them on every
 * read, so the total itself is never stored. UserFullData also offers Clear to reset a set of
 * fields and Clone for a memberwise copy.
 */
using System;
using System.Collections.Generic;

namespace DS_ServerClient
{
    public class UserLoginData
    {
        public Int64 Id;
        public String ServiceId;
        public String MachineId;
        public String Name;
        public Int32 CashMagicStone;   // 현금으로 구매한 재화
        public Int32 MagicStone;       // 이용하여 생성된 재화       
        public int TotalMagicStone { get { return CashMagicStone + MagicStone;  } }
        public Int16 Level;
        public Int32 Exp;
        public Int32 Rubit;        
        public Int16 InvenSlotCount;
        public Int16 PetSlotCount;
        public Int16 FriendSlotCount;
        public DateTime LastStaminaRegenTime;
        public UserGameState GameState;
        public Int32 CharId;
        public Int32 GambleCount;
        public Int64 TutorialProgress;
        public Int64 GivenTutorialItem;
        public Int16 StageRound;
        public CashShopType CashStoreType;
        public CashProgressState CashProgressState;
        public Int16 AbsoluteStamina;
        public Int64 CompleteTutorialFlag;
        public Int32 ResetSpotDay;
        public byte PetGroupId;
        public Int32 InviteCodeUsedCount;
        public Int32 AdventurePoint;
		public Boolean CashItemBuyFlag;
        public Int16 AdditionalStamina;
        public Int32 StaminaPoint;
        /// <summary>
        /// Starts as an empty dictionary rather than null.
        /// </summary>
        public Dictionary<Int32, Int32> GachaTokenMap = new Dictionary<int, int>();
    }

    public class UserFullData : UserLoginData, ICloneable
    {
        public DateTime LastLoginDate;
        public DateTime BirthDate;
        public String Memo;
    	public Boolean IsReviewReward;
        public String InviteCode;
        public Boolean FriendInviteCodeUsed;
        public Int32 InviteRewardRecvedCount;


        /// <summary>
        /// Resets only the fields listed here; others, such as ServiceId, CashMagicStone,
        /// GachaTokenMap, LastLoginDate and the invite fields, keep their values.
        /// </summary>
        public void Clear()
        {
            Id = 0;
            MachineId = null;
            Name = null;
            MagicStone = 0;
            Level = 0;
            Exp = 0;
            Rubit = 0;
            InvenSlotCount = 0;
            PetSlotCount = 0;
            FriendSlotCount = 0;
            StageRound = 0;
            AbsoluteStamina = 0;
            Memo = null;
			IsReviewReward = false;
            ResetSpotDay = 0;
		    CashItemBuyFlag = false;
            AdditionalStamina = 0;
        }

        /// <summary>
        /// Memberwise copy: value fields are copied, but the clone shares GachaTokenMap with the
        /// original, so a change to one object's gacha tokens shows in both.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    };
}
