/*
 * Two-value version of UIDataObserver. The GameObject name holds two comma-separated names, for
 * example "Exp,ExpMax", which become dataPath1 and dataPath2. They are prefixed by the nearest
 * single-value UIDataObserver ancestor's full path when inheritDataPath is on. Data1 and Data2
 * bind lazily. Enabling the component or receiving OnUIDataChanged calls UpdateUI.
 */
using UnityEngine;

public class UIDataObserver2 : MonoBehaviour
{
	[SerializeField]
	private string		dataPath1;		// NGUI에서 받는 키값
	[SerializeField]
	private string		dataPath2;		// NGUI에서 받는 키값

	public bool inheritDataPath = true;
	
	public static string GetDataFullPath(UIDataObserver2 observer, int i)
	{
		string[] nameTokens = observer.gameObject.name.Replace("(Clone)", string.Empty).Split(new char[]{','} );

		// A name that does not split into exactly two parts is used whole for both indices, so
		// both values bind to the same path.
		if(nameTokens.Length != 2)
		{
			return observer.gameObject.name.Replace("(Clone)", string.Empty);
		}
	
		if(!observer.inheritDataPath)
		{
			return nameTokens[i];
		}

		Transform parent = observer.transform.parent;
		while(parent)
		{
			// Only UIDataObserver ancestors give a prefix; under "Hero", "Exp,ExpMax" becomes
			// "Hero/Exp" and "Hero/ExpMax".
			UIDataObserver parentUIDataObserver = DSUtil.FindParent<UIDataObserver>(parent.gameObject);
			if(parentUIDataObserver == null)
				return nameTokens[i];
			
			return UIDataObserver.GetDataFullPath(parentUIDataObserver)+"/"+nameTokens[i];
		}
		
		return nameTokens[i];
	}
	
	[SerializeField]
	private UIData		data1;			// 참조 데이타
	[SerializeField]
	private UIData		data2;			// 참조 데이타
	
	/// <summary>
	/// Index 0 rebinds the first value and 1 the second. Any other index returns null and changes
	/// nothing.
	/// </summary>
	public UIData ReBindData(int index)
	{
		if(index == 0)
		{
			// clear
			if(data1 != null)
			{
				data1.RemoveObserver(gameObject);
				data1 = null;
			}
			
			// bind
			dataPath1 = GetDataFullPath(this, 0);
			if(dataPath1.Length > 0)
			{
				data1 = UIData.Bind(gameObject, dataPath1);
				
				// The message runs UpdateUI, which in UIDataDisplay2 reads Data2 and may bind the
				// second path inside this call.
				gameObject.SendMessage("OnUIDataChanged", data1, SendMessageOptions.DontRequireReceiver);
			}
			
			return data1;
		}
		else if(index == 1)
		{
			// clear
			if(data2 != null)
			{
				data2.RemoveObserver(gameObject);
				data2 = null;
			}
			
			// bind
			dataPath2 = GetDataFullPath(this, 1);
			if(dataPath2.Length > 0)
			{
				data2 = UIData.Bind(gameObject, dataPath2);

				gameObject.SendMessage("OnUIDataChanged", data2, SendMessageOptions.DontRequireReceiver);
			}
			
			return data2;
		}

		return null;
	}
	
	public UIData Data1
	{
		get
		{
			if(this.data1 == null)
			{
				ReBindData(0);
			}
			
			return data1;
		}
	}
	
	public UIData Data2
	{
		get
		{
			if(this.data2 == null)
			{
				ReBindData(1);
			}
			
			return data2;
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
