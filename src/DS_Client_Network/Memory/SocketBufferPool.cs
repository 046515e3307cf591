/*
 * Gives ObjectPool<SocketBuffer> its own type name and passes the factory and counts straight
 * through.
 */
namespace DS_Client_Network.Memory
{
  public class SocketBufferPool : ObjectPool<SocketBuffer>
  {
    public SocketBufferPool (System.Func<SocketBuffer> objectGenerateFunc, int expandCount, int initCount)
      : base (objectGenerateFunc, expandCount, initCount)
    {
    }
  }
}
