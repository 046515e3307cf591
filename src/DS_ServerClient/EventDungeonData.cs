/*
 * Event dungeon id and end time, as listed by SendEventDungeonListPacket.
 */
using System;

namespace DS_ServerClient
{
    public class EventDungeonData
    {
        public int EventId;
        public DateTime EndTime;
    }
}
