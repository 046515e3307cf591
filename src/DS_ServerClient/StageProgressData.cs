/*
 * Keeps the state of a stage run and converts its tick event list to and from a compact ASCII text
 * form. StageTickEventToString writes each event as '@' followed by type:value tokens, each ending
 * in ';', and adds a mob token for monster encounter events. StringToStageTickEvent splits those
 * bytes back into StageTickEvent objects. The token type numbers come from StageDataTokenType, so
 * the encoder and decoder must keep the same enum values for encoded data to read back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using ClientCommon;

namespace DS_ServerClient
{
    public class StageProgressData
    {
        public enum StageState
        {
            NONE,
            ON_PROGRESS,
            ON_GOLD_EXP_REWARD,
            ON_SELECT_REWARD_ITEM,
        }

        //  Stage Process Data 의 버전
        public static readonly Int16 StageDataVersion = 1;
        public Int32 StageId { get; set; }
        public DateTime EnterTime { get; set; }
        public Int16 Version { get; set; }   // 시스템의 이벤트 데이터의 버전을 표시한다
        public Int16 MaxPartyMemberLevel { get; set; }

        public StageState State;

        /// <summary>
        /// Not initialized, unlike TickList, which starts as an empty list.
        /// </summary>
        public PartyMemberData[] PartyMemberList;
        public List<StageTickEvent> TickList = new List<StageTickEvent>();
    }

    public static class StageTickListParse
    {
        public enum StageDataTokenType
        {
            None = 0,
            Tick,
            EventType,
            Value,
            IsNamed,
            EncounterMob
        }

        /// <summary>
        /// Splits a token at ':' and, if the first part parses as an integer, stores the second
        /// part in value and returns that integer cast to the token type. A non-numeric first part
        /// returns None and leaves value untouched, and the decoder treats that as invalid. The
        /// cast does not check the range, so an unknown number such as 9 also ends up in the
        /// decoder's default branch.
        /// </summary>
        static StageDataTokenType GetStageDataTokenType(string token, ref string value)
        {          
            string[] m_splitToken = token.Split(':');
            int type;
            if (int.TryParse(m_splitToken[0], out type))
            {
                value = m_splitToken[1];
                return (StageDataTokenType)type;
            }
            else
            {
                return StageDataTokenType.None;
            }
        }

        public static byte[] StageTickEventToString(StageProgressData progressData)
        {
            StringBuilder m_sb = new StringBuilder();
            foreach (var e in progressData.TickList)
            {
                m_sb.Append(string.Format("@{0}:{1};{2}:{3};{4}:{5};{6}:{7};", 
                                                        (Int16)(StageDataTokenType.Tick), 
                                                        e.Tick,
                                                        (Int16)(StageDataTokenType.EventType), 
                                                        (Int16)e.EventType,
                                                        (Int16)(StageDataTokenType.Value),
                                                        e.Value,
                                                        (Int16)(StageDataTokenType.IsNamed), 
                                                        e.IsNamedEvent == false ?0:1));
                // Mob data is written only for the two encounter event types, and only when
                // EncounterMonsterInfo is set. The mob token has no ';' terminator, so it runs to
                // the next '@' or to the end of the string.
                if(e.EventType == DungeonEventType.EncounterMonster || 
                   e.EventType == DungeonEventType.EncounterFabledMonster)
                {
                    if(e.EncounterMonsterInfo != null)
                    {
                        var m_mobInfo = e.EncounterMonsterInfo;
                        m_sb.Append(string.Format("{0}:{1}:", (Int16)(StageDataTokenType.EncounterMob), (Int16)m_mobInfo.GroupIndex));
                        foreach (var t in m_mobInfo.MobList)
                        {
                            // Each 64-bit mob entry is split into its high and low 32 bits,
                            // written as unsigned numbers: (7 << 32) | 9 becomes '$7!9'. A
                            // positive StringId is appended after every mob, as in '$7!9!4'.
                            m_sb.Append(string.Format("${0}!{1}", (t >> 32) & 0xFFFFFFFFL, (t & 0xFFFFFFFFL)));                            
                            if(m_mobInfo.StringId > 0)
                            {
                                m_sb.Append(string.Format("!{0}", m_mobInfo.StringId));
                            }
                        }
                    }
                }
            }

            return Encoding.ASCII.GetBytes(m_sb.ToString());
        }

        /// <summary>
        /// Returns null for null input and an empty list for an empty array. The leading '@' yields
        /// an empty first segment, which is skipped. Every other segment produces one event, even
        /// if none of its tokens sets a field.
        /// </summary>
        public static List<StageTickEvent> StringToStageTickEvent(byte[] source)
        {
            if (source == null)
                return null;

            List<StageTickEvent> tickList = new List<StageTickEvent>();
            string stageProgressDataString = new string(Encoding.ASCII.GetChars(source));
            var m_eventStringList = stageProgressDataString.Split('@');
            foreach (var v in m_eventStringList)
            {
                if (v == string.Empty)
                    continue;
                StageTickEvent m_tickEvent = new StageTickEvent();
                var m_eventdata = v.Split(';');
                foreach(var s in m_eventdata)
                {
                    if (s == string.Empty)
                        continue;

                    // Skips tokens that begin with a NUL character, such as zero bytes decoded
                    // after the last ';'.
                    if (s.StartsWith("\0"))
                        continue;

                    string m_value = string.Empty;
                    StageDataTokenType m_type = GetStageDataTokenType(s, ref m_value);
                    switch (m_type)
                    {
                        case StageDataTokenType.Tick: m_tickEvent.Tick = Int16.Parse(m_value); break;
                        // Enum.Parse accepts the numeric text the encoder wrote, so '3' maps to
                        // the DungeonEventType whose value is 3.
                        case StageDataTokenType.EventType: m_tickEvent.EventType = (DungeonEventType)Enum.Parse(typeof(DungeonEventType), m_value); break;
                        case StageDataTokenType.Value: m_tickEvent.Value = Int32.Parse(m_value); break;
                        case StageDataTokenType.IsNamed: m_tickEvent.IsNamedEvent = Int16.Parse(m_value) == 0 ? false : true; break;
                        // For '5:0:$7!9$8!2', the helper's value is '0', which parses as
                        // MonsterGroupIndex 0 (GROUP_1). The mob list is the text after the last
                        // ':', split at '$'.
                        case StageDataTokenType.EncounterMob:
                        {
                            m_tickEvent.EncounterMonsterInfo = new EncounterMonsterInfo();
                            m_tickEvent.EncounterMonsterInfo.GroupIndex =
                                (EncounterMonsterInfo.MonsterGroupIndex)Enum.Parse(
                                              typeof(EncounterMonsterInfo.MonsterGroupIndex), m_value);


                            var m_encounterMobList = s.Substring(s.LastIndexOf(':') + 1);
                            var m_splitMobList = m_encounterMobList.Split('$');

                            foreach (var t in m_splitMobList)
                            {
                                if (t == string.Empty)
                                    continue;

                                var m_splitMobId = t.Split('!');
                                // Rebuilds the 64-bit id as high << 32 OR low. The low half is
                                // parsed as UInt32, so a value above Int32.MaxValue does not
                                // sign-extend into the high bits. Each third part overwrites
                                // StringId, so the last one wins, which matches the encoder
                                // writing the same StringId after every mob.
                                m_tickEvent.EncounterMonsterInfo.MobList.Add((Int64.Parse(m_splitMobId[0]) << 32) | UInt32.Parse(m_splitMobId[1]));
                                if(m_splitMobId.Length > 2)
                                {
                                    m_tickEvent.EncounterMonsterInfo.StringId = Int32.Parse(m_splitMobId[2]);
                                }
                            }                            
                        }    
                        break;
                        // Any token type without a case, including None from a non-numeric prefix,
                        // aborts the whole parse.
                        default: throw new Exception("invalid tick event making.");
                    }
                }

                tickList.Add(m_tickEvent);
            }
            return tickList;
        }
    }
}
