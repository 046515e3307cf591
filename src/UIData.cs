/*
 * Holds one untyped value at a node in the transform tree under UIDataManager. GameObjects
 * registered as observers get an OnUIDataChanged message whenever a setter stores a value. The
 * typed getters convert the stored value when it is read. The static helpers resolve a
 * slash-separated path through UIDataManager.GetData, which creates missing nodes, and then call
 * the matching instance method.
 */
using UnityEngine;
using System.Collections.Generic;

// 테이블 참조 리스트.
public class UIData : MonoBehaviour
{
	//--------------------------------------------
	// value
	//--------------------------------------------
	
	private System.Object	val;							// 값
	
	//--------------------------------------------
	// bind
	//--------------------------------------------
	
	public List<GameObject>	observers = new List<GameObject>();
	
	/// <summary>
	/// Duplicates are ignored, so each observer gets one message per change.
	/// </summary>
	public void AddObserver(GameObject observer)
	{
		if(!observers.Contains(observer))
		{
			observers.Add(observer);
		}
	}
	
	public void RemoveObserver(GameObject observer)
	{
		if(observers.Contains(observer))
		{
			observers.Remove(observer);
		}
	}
	
	/// <summary>
	/// Destroyed GameObjects compare equal to null in Unity and are pruned first. The dontNotify
	/// object, usually the source of the change, is skipped, and a null dontNotify means everyone
	/// is told.
	/// </summary>
	public void NotifyObservers(GameObject dontNotify)
	{
		observers.RemoveAll(x => x == null);
		
		foreach(GameObject observer in observers)
		{
			if(dontNotify != observer)
			{
				observer.SendMessage("OnUIDataChanged", this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	//--------------------------------------------
	// children manipulation
	//--------------------------------------------
	
	public int ChildCount()
	{
		return transform.childCount;
	}
	
	public UIData ChildByIndex(int index)
	{
		Transform child = transform.GetChild(index);
		if(child == null)
			return null;

		return child.GetComponent<UIData>();
	}
	
	/// <summary>
	/// The path is resolved relative to this node, and any missing nodes under it are created.
	/// </summary>
	public UIData Child(string path)
	{
		return UIDataManager.Instance.GetData(path, gameObject);
	}

	//--------------------------------------------
	// value manipulation
	//--------------------------------------------

	public object GetValue()
	{
		return val;
	}
	
	/// <summary>
	/// Null gives false and a bool is returned as stored. An int or float gives true when nonzero,
	/// and a string gives true when non-empty, so "0" is true. Any other object gives true.
	/// </summary>
	public bool GetValueBool()
	{
		if(val == null)		return false;
		
		if(val is bool)		return (bool)val;
		
		if(val is int)		return ((int)val == 0) ? false : true;
		if(val is float)	return ((float)val == 0.0f) ? false : true;
		if(val is string)	return ((string)val).Length > 0;
		
		return true;
	}

	/// <summary>
	/// Conversion uses Convert.ChangeType; for example, a stored 2.7f gives 3. Only
	/// InvalidCastException is caught and turned into 0, so a non-numeric string raises
	/// FormatException to the caller.
	/// </summary>
	public int GetValueInt()
	{
		if(val == null)	return 0;
		
		int ret = 0;
		try
		{
			ret = (int)System.Convert.ChangeType(val, typeof(int));
		}
		catch(System.InvalidCastException)
		{
		}
		
		return ret;
	}

	public float GetValueFloat()
	{
		if(val == null)	return 0.0f;
		
		float ret = 0;
		try
		{
			ret = (float)System.Convert.ChangeType(val, typeof(float));
		}
		catch(System.InvalidCastException)
		{
		}
		
		return ret;
	}

	/// <summary>
	/// A type that cannot be converted to string raises InvalidCastException and yields an empty
	/// string.
	/// </summary>
	public string GetValueStr()
	{
		if(val == null)	return string.Empty;
		
		string ret = string.Empty;
		try
		{
			ret = (string)System.Convert.ChangeType(val, typeof(string));
		}
		catch(System.InvalidCastException)
		{
		}
		
		return ret;
	}
	
	/// <summary>
	/// A value already of type T is returned as is. Null, or a conversion that throws
	/// InvalidCastException, gives the enum member with value 0.
	/// </summary>
	public T GetEnum<T>()
	{
		if(val == null)	return (T)System.Enum.ToObject(typeof(T), 0);
		
		try
		{
			return (T)System.Convert.ChangeType(val, typeof(T));
		}
		catch(System.InvalidCastException)
		{
		}

		return (T)System.Enum.ToObject(typeof(T), 0);
	}

	//--------------------------------------------
	// value special manipulation
	//--------------------------------------------

	public void SetValue(bool _val, GameObject dontNotify)
	{
		// Boxing _val creates a new object, so this reference comparison never finds a match.
		// Every call stores the value and notifies observers.
		if(val == null || (object)_val != val)
		{
			val = _val;
			NotifyObservers(dontNotify);
		}
	}
	
	/// <summary>
	/// Unlike the other instance setters, this overload makes dontNotify optional.
	/// </summary>
	public void SetValue(int _val, GameObject dontNotify = null)
	{
		if(val == null || (object)_val != val)
		{
			val = _val;
			NotifyObservers(dontNotify);
		}
	}
	
	public void SetValue(float _val, GameObject dontNotify)
	{
		if(val == null || (object)_val != val)
		{
			val = _val;
			NotifyObservers(dontNotify);
		}
	}
	
	/// <summary>
	/// This is a reference comparison: the same string instance is skipped, but an equal string
	/// from another instance still notifies.
	/// </summary>
	public void SetValue(string _val, GameObject dontNotify)
	{
		if(val == null || (object)_val != val)
		{
			val = _val;
			NotifyObservers(dontNotify);
		}
	}
	
	public void SetEnum(System.Object _val, GameObject dontNotify)
	{
		// The comparison is by reference, so a freshly boxed enum always counts as a change.
		if(val == null || _val !=  val)
		{
			val = _val;
			NotifyObservers(dontNotify);
		}
	}

	public void SetObject(System.Object _val, GameObject dontNotify)
	{
		if(val == null || _val !=  val)
		{
			val = _val;
			NotifyObservers(dontNotify);
		}
	}

	//--------------------------------------------
	// value special manipulation
	//--------------------------------------------

	public static UIData Get(string path)
	{
		// GetData creates missing nodes, so this never returns null for a path it can walk.
		return UIDataManager.Instance.GetData(path);
	}

	public static UIData Bind(GameObject observer, string path)
	{
		return UIDataManager.Instance.Bind(observer, path);
	}
	
	public static UIData UnBind(GameObject observer, string path)
	{
		return UIDataManager.Instance.UnBind(observer, path);
	}

	//--------------------------------------------
	// value special manipulation
	//--------------------------------------------

	public static object GetValue(string path)
	{
		// Reading an unknown path creates an empty node and returns that getter's default.
		return UIDataManager.Instance.GetData(path).GetValue();
	}

	public static bool GetValueBool(string path)
	{
		return UIDataManager.Instance.GetData(path).GetValueBool();
	}
	
	public static int GetValueInt(string path)
	{
		return UIDataManager.Instance.GetData(path).GetValueInt();
	}
	
	public static float GetValueFloat(string path)
	{
		return UIDataManager.Instance.GetData(path).GetValueFloat();
	}
	
	public static string GetValueStr(string path)
	{
		return UIDataManager.Instance.GetData(path).GetValueStr();
	}

	public static T GetEnum<T>(string path)
	{
		return UIDataManager.Instance.GetData(path).GetEnum<T>();
	}
	
	//--------------------------------------------
	// value special manipulation
	//--------------------------------------------

	public static void SetValue(string path, bool val, GameObject dontNotify = null)
	{
		// Going through GetData, setting a path that does not exist yet creates it before storing
		// the value.
		UIDataManager.Instance.GetData(path).SetValue(val, dontNotify);
	}
	
	public static void SetValue(string path, int val, GameObject dontNotify = null)
	{
		UIDataManager.Instance.GetData(path).SetValue(val, dontNotify);
	}

	public static void SetValue(string path, float val, GameObject dontNotify = null)
	{
		UIDataManager.Instance.GetData(path).SetValue(val, dontNotify);
	}
	
	public static void SetValue(string path, string val, GameObject dontNotify = null)
	{
		UIDataManager.Instance.GetData(path).SetValue(val, dontNotify);
	}

	public static void SetEnum(string path, System.Object val, GameObject dontNotify)
	{
		UIDataManager.Instance.GetData(path).SetEnum(val, dontNotify);
	}
	
	public static void SetObject(string path, System.Object val, GameObject dontNotify)
	{
		UIDataManager.Instance.GetData(path).SetObject(val, dontNotify);
	}
}
