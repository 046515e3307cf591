/*
 * Instantiates a prefab, set in the inspector or loaded by resource name, as a child of this
 * object in Start, keeping the prefab's own local transform. The copy is renamed, then every
 * UIDataObserver and UIDataObserver2 under it, inactive ones included, is asked to rebind.
 */
using System;
using UnityEngine;

// 프리팹 로드 처리
public class UIDummy : MonoBehaviour
{
	public GameObject prefab;
	public string prefabByName;
	public string prefabRename;
	public bool clearChildren;

	private void Start()
	{
		// A non-empty name replaces the prefab assigned in the inspector.
		if (prefabByName.Length > 0)
		{
			prefab = Resources.Load(prefabByName) as GameObject;
		}

		if (!prefab)
		{
			string assertMessage = String.Format("UIDummy can't find prefab: prefabByName={0} gameObjectName={1}", prefabByName, gameObject.name);
			return;
		}

		if (clearChildren)
		{
            DSUtil.ClearChildren(gameObject);
		}

		GameObject go = Instantiate(prefab) as GameObject;
		if (prefabRename.Length == 0)
		{
            // With no rename given, the "(Clone)" suffix Instantiate adds is removed, so the child
            // keeps the prefab's name.
            go.name = go.name.Replace("(Clone)", string.Empty);
		}
		else
		{
			go.name = prefabRename;
		}

		// set default position & rotation & scale
        
        Vector3 pos = go.transform.localPosition;
        Quaternion rot = go.transform.localRotation;
        Vector3 scl = go.transform.localScale;
       
		// Local values are read before parenting and written back after it, since setting
		// transform.parent keeps the world position and so changes the local values.
		go.transform.parent = gameObject.transform;
       
        go.transform.localPosition = pos;
        go.transform.localRotation = rot;
        go.transform.localScale = scl;
        

		// auto binding
		UIDataObserver[] ps = go.GetComponentsInChildren<UIDataObserver>(true);
		foreach (UIDataObserver p in ps)
		{
			p.ReBindData();
		}

		// auto binding2
		UIDataObserver2[] ps2 = go.GetComponentsInChildren<UIDataObserver2>(true);
		foreach (UIDataObserver2 p in ps2)
		{
			p.ReBindData(0);
			p.ReBindData(1);
		}
	}
}
