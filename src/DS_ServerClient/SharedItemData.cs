/*
 * Item record used in SharedUserData and in raid requests. DeepCopy builds a new instance with the
 * same five values, which are all value types, so the copy shares nothing with the source.
 */
using System;

namespace DS_ServerClient
{
    public class SharedItemData
    {
        public Int32 ItemUniqueId;
        public Int32 TableId;
        public Int32 Amount;
        public Int32 Exp;
        public Int16 Level;

        public SharedItemData DeepCopy()
        {
            return new DS_ServerClient.SharedItemData() { ItemUniqueId = ItemUniqueId,
                TableId = TableId,
                Amount = Amount,
                Exp = Exp,
                Level = Level };
        }
    }
}
