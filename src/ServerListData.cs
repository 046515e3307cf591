// One ServerList_Data row of ServerList.xml (TableDataMgr.ReadServerList): a server's name, address and port.
public class ServerListData
{
    public int ID;
    public string NAME;
    public string SERVERPATH;
    public int PORT;
}
