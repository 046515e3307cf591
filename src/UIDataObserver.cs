/*
 * Base class for components that display a UIData. The data path comes from the GameObject name,
 * with "(Clone)" removed, prefixed by the full path of the nearest ancestor observer unless
 * inheritDataPath is off. Data binds lazily on first access. Enabling the component or receiving
 * OnUIDataChanged calls UpdateUI, which subclasses override.
 */
using UnityEngine;

public class UIDataObserver : MonoBehaviour
{
	[SerializeField]
	private string		dataPath;		// NGUI에서 받는 키값

	public bool inheritDataPath = true;
	
	/// <summary>
	/// With an ancestor observer named "Hero" and this object named "Level(Clone)", the result is
	/// "Hero/Level". The loop always returns on its first pass.
	/// </summary>
	public static string GetDataFullPath(UIDataObserver observer)
	{
		if(!observer.inheritDataPath)
		{
			return observer.gameObject.name.Replace("(Clone)", string.Empty);
		}

		Transform parent = observer.transform.parent;
		while(parent)
		{
			UIDataObserver parentUIDataObserver = DSUtil.FindParent<UIDataObserver>(parent.gameObject);
			if(parentUIDataObserver == null)
				return observer.gameObject.name.Replace("(Clone)", string.Empty);
			
			// The own name is appended here with "(Clone)" removed, like the other branches.
			return GetDataFullPath(parentUIDataObserver)+"/"+observer.gameObject.name.Replace("(Clone)", string.Empty);
		}
		
		return observer.gameObject.name.Replace("(Clone)", string.Empty);
	}
	
	[SerializeField]
	private UIData		data;			// 참조 데이타
	
	/// <summary>
	/// This unbinds any previous data and recomputes dataPath, overwriting the serialized one. It
	/// then binds and messages its own GameObject so UpdateUI runs right away.
	/// </summary>
	public UIData ReBindData()
	{
		// clear
		if(data != null)
		{
			data.RemoveObserver(gameObject);
			data = null;
		}
		
		// bind
		dataPath = GetDataFullPath(this);
		if(dataPath.Length > 0)
		{
			data = UIData.Bind(gameObject, dataPath);
			
			gameObject.SendMessage("OnUIDataChanged", data, SendMessageOptions.DontRequireReceiver);
		}
		
		return data;
	}
	
	public UIData Data
	{
		get
		{
			if(this.data == null)
			{
				ReBindData();
			}
			
			return data;
		}
	}
	
	void OnEnable()
	{
		UpdateUI();
	}
	
	void OnUIDataChanged(UIData data)
	{
		UpdateUI();
	}
	
	public virtual void UpdateUI()
	{
	}
}
