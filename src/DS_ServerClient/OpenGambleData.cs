/*
 * Table id with a cost item table id, cost amount and order.
 */
namespace DS_ServerClient
{
    public class OpenGambleData
    {
        public int TableId;
        public int CostItemTableId;
        public int CostAmount;
        public int Order;
    }
}
