/*
 * Waits a set number of seconds after each enable, then changes, clear-pushes, pushes or pops a
 * scene through UIManager. The target scene is passed on without an empty check.
 */
using UnityEngine;
using System.Collections;

public class UIDelayedChangeScene : MonoBehaviour
{
	public enum ChangeMethod
	{
		CHANGE,
		CLEAR_AND_PUSH,
		PUSH,
		POP
	}
	
	public ChangeMethod method;
	
	public string targetScene;
	public float duration = 1.0f;
	
	void OnEnable()
	{
		// Stopping first means re-enabling restarts the wait rather than adding a second one.
		StopAllCoroutines();
		StartCoroutine(Run());
	}
	
	IEnumerator Run()
	{
		yield return new WaitForSeconds(duration);
		
		switch(method)
		{
		case ChangeMethod.CHANGE:
			UIManager.Instance.ChangeScene(targetScene);
			break;
			
		case ChangeMethod.CLEAR_AND_PUSH:
			UIManager.Instance.ClearAndPushScene(targetScene);
			break;
			
		case ChangeMethod.PUSH:
			UIManager.Instance.PushScene(targetScene);
			break;
			
		case ChangeMethod.POP:
			UIManager.Instance.PopScene();
			break;
		}
	}
}
