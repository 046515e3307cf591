/*
 * Pooled fixed-size byte buffer whose HeadIndex and TailIndex go back to zero both when it leaves
 * a pool and when it returns to one; the array is allocated once in the constructor and reused.
 */
using System;
using System.Threading;

namespace DS_Client_Network.Memory
{
  public class SocketBuffer : PoolObject
  {
    public byte[] ByteBuffer;

    public SocketBuffer (int bufferSize)
    {
      HeadIndex = 0;
      TailIndex = 0;
      BufferSize = bufferSize;

      Alloc ();
    }

    public override void Dispose ()
    {
      // Only the first Dispose after each Pop pushes the buffer back to
      // Network.Session.SocketBufferPool; later calls are ignored until OnPop resets the flag.
      if (Interlocked.CompareExchange (ref mDisposeFlag, 1, 0) == 0)
      {
        GC.SuppressFinalize (this);

        Network.Session.SocketBufferPool.Push (this);
      }
    }

    public override void Init ()
    {
      HeadIndex = 0;
      TailIndex = 0;
    }

    public override void Clear ()
    {
      HeadIndex = 0;
      TailIndex = 0;
    }

    public int BufferSize { get; private set; }
    public int HeadIndex { get; internal set; }
    public int TailIndex { get; internal set; }

    public void Alloc ()
    {
      ByteBuffer = new byte[BufferSize];
    }

    public int Length
    {
      // Matches BufferSize once Alloc has run.
      get { return ByteBuffer.Length; }
    }


  }
}
