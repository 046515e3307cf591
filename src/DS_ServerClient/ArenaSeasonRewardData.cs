/*
 * Describes one arena season reward tier: the items given to rankings between MinRanking and
 * MaxRanking.
 */
using System.Collections.Generic;

namespace DS_ServerClient
{
    public class ArenaSeasonRewardData
    {
        public List<DropItemExDesc> ItemList = new List<DropItemExDesc>();
        public int MinRanking;
        public int MaxRanking;
    }
}
