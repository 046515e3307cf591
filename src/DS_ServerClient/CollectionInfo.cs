/*
 * Data holders for collection entries: CollectionInfo groups item UIDs with a drop type and
 * amount, and CollectionBitFlag keeps one byte per table id for ids 0 to 499.
 */
using System;
using System.Collections.Generic;

namespace DS_ServerClient
{
    public class CollectionInfo
    {
        public List<Int32> UIDList = new List<Int32>();
        public DropItemType Type;      
        public Int32 Amount;
    }

    public class CollectionBitFlag
    {
        public CollectionBitFlag()
        {
            BitData = new byte[500];
        }

        public byte[] BitData { get; set; }

        /// <summary>
        /// Copies the byte for tableId into repeatCount and returns true; ids of 500 or more return
        /// false and leave repeatCount as passed in.
        /// </summary>
        public bool GetCollectionFlag(int tableId, ref byte repeatCount)
        {
            if (tableId >= 500)
            { return false;  }

            repeatCount = BitData[tableId];
            return true;
        }
    }
}
