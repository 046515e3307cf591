/*
 * Holds a party member's kind and id; its default value is NONE with id 0.
 */
namespace DS_ServerClient
{
    using System;

    public struct PartyMemberData
    {
        public PartyMemberType Type;
        public long Id;
    }
}
