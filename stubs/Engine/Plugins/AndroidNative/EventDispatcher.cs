// Stands in for the native plug-in's event dispatcher: listeners by event name; an event reaches them on the next frame, as a native callback would.
using System.Collections.Generic;
using UnityEngine;

public delegate void DataEventHandlerFunction(CEvent e);

public class CEvent
{
	public string name;
	public object data;

	public CEvent(string name, object data)
	{
		this.name = name;
		this.data = data;
	}
}

public class EventDispatcher : MonoBehaviour
{
	Dictionary<string, DataEventHandlerFunction> listeners = new Dictionary<string, DataEventHandlerFunction>();
	List<CEvent> pending = new List<CEvent>();

	public void addEventListener(string eventName, DataEventHandlerFunction handler)
	{
		DataEventHandlerFunction current;
		listeners.TryGetValue(eventName, out current);
		listeners[eventName] = current + handler;
	}

	public void removeEventListener(string eventName, DataEventHandlerFunction handler)
	{
		DataEventHandlerFunction current;
		if (listeners.TryGetValue(eventName, out current))
		{
			listeners[eventName] = current - handler;
		}
	}

	protected void dispatch(string eventName, object data)
	{
		pending.Add(new CEvent(eventName, data));
	}

	void Update()
	{
		if (pending.Count == 0)
		{
			return;
		}
		CEvent[] events = pending.ToArray();
		pending.Clear();
		foreach (CEvent e in events)
		{
			DataEventHandlerFunction handler;
			if (listeners.TryGetValue(e.name, out handler) && handler != null)
			{
				handler(e);
			}
		}
	}
}

public class Singletone<T> : EventDispatcher where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType(typeof(T)) as T;
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}
