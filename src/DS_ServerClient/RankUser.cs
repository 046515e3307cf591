/*
 * Row of a ranking list with a user's profile, tier, rank, ranking position, points, and battle
 * and win counts.
 */
using System;

namespace DS_ServerClient
{
    public class RankUser
    {
        public Int64 UserId;
        public String Name;
        public Int32 CharId;
        public Int16 Tier;
        public Int16 Rank;
        public Int32 Ranking;
        public Int16 Level;
        public Int32 Point;
        public Int32 BattleCount;
        public Int32 WinCount;
        public Int32 PrimaryItemId;
    }
}
