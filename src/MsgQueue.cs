/*
 * Wraps a Queue, so Get on an empty queue throws; check IsExist first. The int overload fills the
 * remaining SimpleMsg arguments with null and zeros.
 */
using System.Collections.Generic;

// First-in first-out queue of battle messages.
public class MsgQueue
{
	Queue<SimpleMsg> queue = new Queue<SimpleMsg>();

	public bool IsExist
	{
		get { return queue.Count > 0; }
	}

	public void Add(SimpleMsg msg)
	{
		queue.Enqueue(msg);
	}

	public void Add(int msg, int param1, int param2)
	{
		queue.Enqueue(new SimpleMsg(msg, null, param1, param2, 0f, 0f, 0f, 0f));
	}

	public SimpleMsg Get()
	{
		return queue.Dequeue();
	}

	public void Clear()
	{
		queue.Clear();
	}
}
