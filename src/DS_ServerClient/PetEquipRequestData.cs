/*
 * Pet group id with its pet uids; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace DS_ServerClient
{
    public class PetEquipRequestData
    {
        public byte PetGroupId;
        public List<int> PetUidList = new List<int>();
    }
}
