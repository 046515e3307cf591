/*
 * Shared stage structures: encounter monster groups, single tick events of a stage run, a battle
 * log summary with a comma-separated text form, and dropped item descriptions. StageTickEvent
 * objects are what StageTickListParse writes to and reads from text, and EncounterMonsterInfo
 * supplies the mob data that this text carries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ClientCommon;

namespace DS_ServerClient
{
    public class EncounterMonsterInfo
    {
        public enum MonsterGroupIndex
        {
            GROUP_1,
            GROUP_2,
        }
        public MonsterGroupIndex GroupIndex { get; set; }
        /// <summary>
        /// Each entry packs two 32-bit values into one Int64, a high half and a low half, which the
        /// stage text format writes separately.
        /// </summary>
        public List<Int64> MobList = new List<Int64>();   

        public Int32 StringId { get; set; }
    }

    public class StageTickEvent
    {
        public Int16 Tick { get; set; }
        public DungeonEventType EventType { get; set; }
        /// <summary>
        /// Left null for events without monster data.
        /// </summary>
        public EncounterMonsterInfo EncounterMonsterInfo;
        public Int32 Value { get; set; }
        public Boolean IsNamedEvent;        
    }

    public class StageBattleLog
    {
        public Int32 LastClearTick { get; set; }
        public Int32 TotalGainRubit { get; set; }        
        public Int32 KickCount { get; set; }
        public Int32 KillMonsterCount { get; set; }

        /// <summary>
        /// For LastClearTick 120, TotalGainRubit 500, KickCount 2 and KillMonsterCount 30, this
        /// returns '120,500,2,30,' with a trailing comma.
        /// </summary>
        public string StageBattleLogToString()
        {
            StringBuilder m_sb = new StringBuilder();
            SaveLog(ref m_sb);
            return m_sb.ToString();
        }

        /// <summary>
        /// Splitting that text at ',' gives five parts; LoadLog reads the first four and ignores
        /// the empty last one. Fewer than four numbers, or a part that is not a number, throws.
        /// </summary>
        public void StringToStageBattleLog(string p_StageBattleLogString)
        {
            Int32 m_current = 0;
            string[] m_readString = p_StageBattleLogString.Split(',');
            LoadLog(ref m_readString, ref m_current);
        }

        /// <summary>
        /// Appends to a caller's builder, so several logs can be written into one string; LoadLog
        /// must read the values back in the same order.
        /// </summary>
        public void SaveLog(ref StringBuilder p_SaveLog)
        {
            p_SaveLog.AppendFormat("{0},", LastClearTick.ToString());
            p_SaveLog.AppendFormat("{0},", TotalGainRubit.ToString());
            p_SaveLog.AppendFormat("{0},", KickCount.ToString());
            p_SaveLog.AppendFormat("{0},", KillMonsterCount.ToString());            
        }

        /// <summary>
        /// Reads four values starting at p_StringIndex and leaves the index advanced by 4, so the
        /// caller can go on parsing the next record from the same array.
        /// </summary>
        public void LoadLog(ref string[] p_LoadLog, ref Int32 p_StringIndex)
        {
            LastClearTick = int.Parse(p_LoadLog[p_StringIndex++]);
            TotalGainRubit = int.Parse(p_LoadLog[p_StringIndex++]);
            KickCount = int.Parse(p_LoadLog[p_StringIndex++]);
            KillMonsterCount = int.Parse(p_LoadLog[p_StringIndex++]);
        }        
    }

    public class DropItem
    {
        public DropItemType Type;
        public int Id;
        public int Amount;
    }

    /// <summary>
    /// Adds an item level to DropItem.
    /// </summary>
    public class DropItemEx : DropItem
    {
        public short Level;
    }

    /// <summary>
    /// Adds a description text to DropItem; ArenaSeasonRewardData lists its rewards with this type.
    /// </summary>
    public class DropItemExDesc : DropItem
    {
        public string Desc;
    }
}
