/*
 * Sale id with end time, listed in OpenSaleCashDataListAnsPacket.
 */
using System;

namespace DS_ServerClient
{
    public class OpenSaleCashData
    {
        public int Id;
        public DateTime EndTime;
    }
}
