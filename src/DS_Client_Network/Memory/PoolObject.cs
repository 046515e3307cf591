/*
 * Thread-safe object pool: ObjectPool<T> keeps idle PoolObject instances in a locked queue and
 * creates more through the supplied factory whenever Pop finds the queue empty. Push runs the
 * object's OnPush (Clear, then state IN_POOL) before enqueuing it, and Pop runs OnPop (rearm the
 * dispose flag, state USING, Init) after dequeuing it. Subclasses therefore put their reset logic
 * in Init and Clear. mDisposeFlag is left for subclasses, such as a Dispose that hands the object
 * back to its pool.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace DS_Client_Network.Memory
{
  public class PoolObject : IDisposable
  {
    public enum PoolObjectState
    {
      JUST_CREATED, //새로 만들어진것
      IN_POOL, //풀속에 박혀 있는중
      USING //쓰는중
    }

    protected int mDisposeFlag;

    public PoolObject ()
    {
      mDisposeFlag = 0;
      State = PoolObjectState.JUST_CREATED;
    }

    public virtual void Dispose ()
    {
    }

    public void OnPop ()
    {
      // Rearms the flag, so a subclass Dispose guarded by it can act once in each checkout.
      Interlocked.Exchange (ref mDisposeFlag, 0);
      State = PoolObjectState.USING;
      Init ();
    }

    public void OnPush ()
    {
      Clear ();
      State = PoolObjectState.IN_POOL;
    }

    public virtual void Init ()
    {
    }

    public virtual void Clear ()
    {
    }

    public PoolObjectState State { get; private set; }
  }

  public class ObjectPool<T> where T : PoolObject
  {
    private readonly object mLock;
    private readonly Func<T> mObjectGenerateFunc;
    private readonly Queue<object> mObjectPool;

    public ObjectPool (Func<T> objectGenerateFunc, int expandCount, int initCount)
    {
      mLock = new object ();
      mObjectPool = new Queue<object> ();
      mObjectGenerateFunc = objectGenerateFunc;

      ExpandCount = expandCount;

      ExpandPool (initCount);
    }

    private void ExpandPool (int count)
    {
      for (var i = 0; i < count; ++i)
        Push (mObjectGenerateFunc ());
    }

    public void Push (T item)
    {
      if (item == null)
        return;

      // OnPush, and so the subclass Clear, runs before mLock is taken.
      item.OnPush ();

      lock (mLock)
      {
        mObjectPool.Enqueue (item);
      }
    }

    public T Pop ()
    {
      lock (mLock)
      {
        // ExpandPool calls Push, which takes mLock again; C# lock is reentrant on the same thread,
        // so this does not block. ExpandCount must be at least 1 for an empty pool to refill and
        // the loop to end.
        while (mObjectPool.Count == 0)
          ExpandPool (ExpandCount);

        try
        {
          var item = mObjectPool.Dequeue () as T;
          item.OnPop ();
          return item;
        }
        catch
        {
          // Any failure while dequeuing or initialising is passed on to the caller; the item is
          // not returned to the pool.
          throw;
        }
      }
    }

    public int ExpandCount { get; set; }
  }
}
