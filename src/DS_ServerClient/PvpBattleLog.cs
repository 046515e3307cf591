/*
 * Summary of one PvP battle: total damage, turn count and the skill ids used, whose list stays
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace DS_ServerClient
{   
    public class PvpBattleLog
    {
        public Int32 TotalDamage { get; set; }
        public Int16 TotalTurn { get; set; }

        public List<Int32> UsedSkillIds;
    }
}
