/*
 * Plain raid records with no behavior: a found boss with its finder, time window, level, HP and
 * result; user rankings; support members; timeline entries; and reward lines. The user records
 * repeat one summary of id, name, level, character id and primary item id.
 */
using System;

namespace DS_ServerClient
{
    public class RaidBossData
    {
        public string UniqueString;
        public long FindUserId;
        public int FindUserLevel;
        public string UserName;
        public DateTime FindTime;
        public DateTime EndTime;
        public int BossLevel;
        public int BossHp;
        public int BossMaxHp;
        public int DamageUserCount;
        public bool IsNew;
        public RaidBossResult Result;
        public bool IsRewardAvailable;
    }

    public class UserRankData
    {
        public long UserId;
        public string UserName;
        public int UserLevel;
        public int CharId;
        public int PrimaryItemId;
        public int RaidPoint;
        public int Ranking;
    }

    public class RaidSupportMemberData
    {
        public long UserId;
        public string UserName;
        public int UserLevel;
        public int CharId;
        public int PrimaryItemId;
        public DateTime SupportTime;
    }

    /// <summary>
    /// Each timeline entry records one user's damage at a time, with that user's PowerRank and a
    /// boss result.
    /// </summary>
    public class RaidTimeLineData
    {
        public long UserId;
        public string UserName;
        public int UserLv;
        public int CharId;
        public int PrimaryItemId;
        public PowerRank PowerRank;
        public int Damage;
        public DateTime Time;
        public RaidBossResult Result;
    }

    /// <summary>
    /// Each reward line pairs an award kind with an item type, table id and amount.
    /// </summary>
    public class RaidRewardInfoData
    {
        public RaidResultAward AwardKind;
        public DropItemType ItemType;
        public int ItemTableId;
        public int ItemAmount;
    }
}
