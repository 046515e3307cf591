/*
 * Holds this page for duration seconds after each enable and then changes to resultPage; the skip
 * button changes page at once.
 */
using UnityEngine;
using System.Collections;

public class UIItemRefineMovie2 : MonoBehaviour 
{
	public string resultPage;
	public float duration = 2.0f;
	
	void OnEnable () 
	{
		StopAllCoroutines();
		StartCoroutine(GoNextLater());
	}
	
	IEnumerator GoNextLater()
	{
		yield return new WaitForSeconds(duration);
		GoNext();
	}
	
	void OnSkipButtonClicked(GameObject source)
	{
		GoNext();
	}
	
	void GoNext()
	{
		GALRALIX.UI.ChangePage(resultPage);
	}
}
