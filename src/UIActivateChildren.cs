/*
 * Shows or hides every direct child of this object at once, following a boolean UIData value.
 * Awake caches the children that exist at that moment, and UpdateUI applies the bool to each of
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIActivateChildren : UIDataObserver
{
	private List<GameObject> children = new List<GameObject>();
	void Awake()
	{
		for(int i = 0; i < transform.childCount; i++)
		{
			var child = transform.GetChild(i);
			children.Add(child.gameObject);
		}//for
	}//Awake()
	public override void UpdateUI ()
	{
		bool value = Data.GetValueBool();
		foreach(var go in children)
		{
			go.SetActive(value);
		}//foreach
	}//UpdateUI()
}
