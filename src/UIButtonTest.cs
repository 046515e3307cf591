/*
 * The click handler is empty. Test shows an OK/Cancel dialog, waits for it to close and keeps the
 * answer in a local variable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIButtonTest : MonoBehaviour
{
	void OnClick()
	{
	}
	
	IEnumerator Test()
	{
		bool result = false;
		
		yield return StartCoroutine(
			DSDialog.Show(
				DSDialog.Type.OK_CANCEL, 
				"test", 
				true, 
				x => result = x));
	}
}
