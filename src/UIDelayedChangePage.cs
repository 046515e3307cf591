/*
 * Waits a set number of seconds after each enable, then performs one page navigation through
 * GALRALIX.UI: change, clear-and-push, push or pop. OnNextPageEvent does the same navigation at
 * once.
 */
using UnityEngine;
using System.Collections;

public class UIDelayedChangePage : MonoBehaviour
{
	public enum ChangeMethod
	{
		CHANGE,
		CLEAR_AND_PUSH,
		PUSH,
		POP
	}
	
	public ChangeMethod method;
	
	public string targetPage;
	public float duration = 1.0f;
	
	void OnEnable()
	{
		// Stopping first means re-enabling restarts the timer instead of running two waits.
		StopAllCoroutines();
		StartCoroutine(Run());
	}
	
	IEnumerator Run()
	{
		yield return new WaitForSeconds(duration);
		
		switch(method)
		{
		case ChangeMethod.CHANGE:
			// Every method except POP needs a target page, and an empty name skips the navigation.
			if(!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.ChangePage(targetPage);
			}
			break;
			
		case ChangeMethod.CLEAR_AND_PUSH:
			if(!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.ClearAndPushPage(targetPage);
			}
			break;
			
		case ChangeMethod.PUSH:
			if(!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.PushPage(targetPage);
			}
			break;
			
		case ChangeMethod.POP:
			GALRALIX.UI.PopPage();
			break;
		}
	}
	
	/// <summary>
	/// The timed run is not stopped here, so it still navigates when its wait ends.
	/// </summary>
	void OnNextPageEvent(GameObject source)
	{
		switch(method)
		{
		case ChangeMethod.CHANGE:
			if(!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.ChangePage(targetPage);
			}
			break;
			
		case ChangeMethod.CLEAR_AND_PUSH:
			if(!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.ClearAndPushPage(targetPage);
			}
			break;
			
		case ChangeMethod.PUSH:
			if(!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.PushPage(targetPage);
			}
			break;
			
		case ChangeMethod.POP:
			GALRALIX.UI.PopPage();
			break;
		}
	}
}
