/*
 * A linked list keeps entries from most to least recent and a dictionary maps keys to nodes, so
 * hits move to the front without searching; Trim evicts from the tail.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps at most capacity entries; adding past it, or lowering the capacity, evicts the least
/// recently used entry first. Get and Add count as a use.
/// </summary>
public class LRUCache<K, V>
{
	int capacity;
	LinkedList<KeyValuePair<K, V>> order = new LinkedList<KeyValuePair<K, V>>();
	Dictionary<K, LinkedListNode<KeyValuePair<K, V>>> nodes = new Dictionary<K, LinkedListNode<KeyValuePair<K, V>>>();

	public LRUCache(int capacity)
	{
		this.capacity = capacity;
	}

	public int GetCapacity()
	{
		return capacity;
	}

	public void SetCapacity(int capacity)
	{
		this.capacity = capacity;
		Trim();
	}

	public V Get(K key)
	{
		LinkedListNode<KeyValuePair<K, V>> node;
		if (!nodes.TryGetValue(key, out node))
		{
			OnCacheMiss(key);
			// A miss returns default(V), which looks the same as a stored default.
			return default(V);
		}

		order.Remove(node);
		order.AddFirst(node);
		OnCacheHit(key, node.Value.Value);
		return node.Value.Value;
	}

	public void Add(K key, V val)
	{
		LinkedListNode<KeyValuePair<K, V>> node;
		// Re-adding a key unlinks the old node without OnCacheOut. With capacity 2, adding a and
		// b, getting a, then adding c evicts b; with capacity 0 the new entry is evicted at once.
		if (nodes.TryGetValue(key, out node))
		{
			order.Remove(node);
			nodes.Remove(key);
		}

		nodes.Add(key, order.AddFirst(new KeyValuePair<K, V>(key, val)));
		OnCacheIn(key, val);
		Trim();
	}

	void Trim()
	{
		while (order.Count > capacity)
		{
			KeyValuePair<K, V> last = order.Last.Value;
			order.RemoveLast();
			nodes.Remove(last.Key);
			OnCacheOut(last.Key, last.Value);
		}
	}

	protected virtual void OnCacheHit(K key, V val) { }
	protected virtual void OnCacheMiss(K key) { }
	protected virtual void OnCacheIn(K key, V val) { }
	protected virtual void OnCacheOut(K key, V val) { }
}
