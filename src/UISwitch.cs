/*
 * Cycles through this object's children by fading one of them in and the rest out. The shown child
 * changes every 1.5 seconds of real time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISwitch : MonoBehaviour 
{
	public float alphaDuration = 0.2f;

	/// <summary>
	/// Filled once in Awake, so children added later are never part of the cycle.
	/// </summary>
	List<GameObject> children = new List<GameObject>();
	
	int lastActive = -1;

	void Awake()
	{
		for (int i=0;i<this.transform.childCount;++i)
		{
			GameObject child = this.transform.GetChild(i).gameObject;
			children.Add(child);
		}
	}
	
	void Update()
	{
		// The index moves every 1.5 real seconds, unaffected by timeScale. For example, at t = 4.0
		// it is 2 and at t = 4.5 with three children it wraps to 0. At least one child is needed,
		// as an integer modulo by zero throws.
		int curActive = (int)(Time.realtimeSinceStartup * 2.0f / 3.0f) % children.Count;
		// Tweens start only when the index changes, not every frame.
		if (lastActive != curActive)
		{
			int i = 0;
			foreach(GameObject child in children)
			{
				bool active = (i == curActive);
				float val = (active) ? 1.0f : 0f;
				TweenAlphaChildren tween = TweenAlphaChildren.Begin(child, alphaDuration, val);
				tween.ResetToBeginning();
				i += 1;
			}
			
			lastActive = curActive;
		}
	}
	
	IEnumerator DelayedActive(GameObject go, bool active, float duration)
	{
		yield return new WaitForSeconds(duration);
		go.SetActive(active);
		yield break;
	}
}
