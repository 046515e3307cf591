/*
 * Singleton store for UIData, found on the GameObject named UIDataRoot. Its transform tree holds
 * the data: each slash-separated path segment is a child name, and the last node carries a UIData
 * component. GetData creates any missing nodes, so binding, reading or writing a path never finds
 * it absent. Bind and UnBind add or remove an observer on the resolved node.
 */
using UnityEngine;
using System;

// 테이블 참조 리스트.
[ExecuteInEditMode]
public class UIDataManager : MonoBehaviour
{
	[NonSerialized]
	private static UIDataManager	instance;

	public static UIDataManager Instance
	{
		get
		{
			if(instance == null)
			{
				// The root is found by GameObject name on first access and then cached.
				instance	= GameObject.Find("UIDataRoot").GetComponent<UIDataManager>();
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// data 전체 삭제.
	/// </summary>
	public void ClearUIDatas()
	{
		// Destroys every data node immediately, dropping stored values and observer lists. Later
		// lookups recreate empty nodes.
		DSUtil.ClearChildrenImmediate(gameObject);
	}

	//--------------------------------------------
	// Bind / UnBind
	//--------------------------------------------

	// observer 를 dataPath 의 값에 Bind 시킨다.
	public UIData Bind(GameObject observer, string dataPath)
	{
		if(dataPath.Length == 0)
		{
			string error = string.Format("UI observer({0})'s UIData-path is empty.", observer.name);
		}
		
		// The path need not have been written before: binding creates the node, so the observer
		// sees later sets.
		UIData uidata = GetData(dataPath);
		uidata.AddObserver(observer);
		
		return uidata;
	}
	
	// observer 를 dataPath 의 값에서 UnBind 시킨다.
	public UIData UnBind(GameObject observer, string dataPath)
	{
		if(dataPath.Length == 0)
		{
			string error = string.Format("UI observer({0})'s UIData-path is empty.", observer.name);
		}

		UIData uidata = GetData(dataPath);
		uidata.RemoveObserver(observer);
		
		return uidata;
	}
	
	//--------------------------------------------
	// Get Data
	//--------------------------------------------

	// 가져온다.
	public UIData GetData(string path)
	{
		return GetData(path, null);
	}
	
	// 가져온다.
	public UIData GetData(string path, GameObject root)
	{
		if(root == null)
		{
			root = gameObject;
		}
		
		// "Player/Gold" finds or creates a child "Player" under the root, then a child "Gold"
		// under that, and adds a UIData there if it has none.
		string[] treePath = path.Split(new char[]{'/'});
		Transform tr = root.transform;
		
		foreach(string nodeName in treePath)
		{
			Transform trChild = tr.transform.Find(nodeName);
			
			if(trChild)
			{
				tr = trChild;
				continue;
			}
			else
			{
				GameObject goChild = new GameObject(nodeName);
				goChild.transform.parent = tr;
				tr = goChild.transform;
			}
		}
		
		UIData uiData = tr.GetComponent<UIData>();
		if(uiData == null)
		{
			uiData = tr.gameObject.AddComponent<UIData>();
		}
		
		return uiData;
	}
}
