/*
 * Works like the page-change button, except that the target is held in targetScene. Each method
 * still calls the GALRALIX.UI page functions, and POP ignores the target.
 */
using UnityEngine;

public class UIButtonChangeScene : MonoBehaviour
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
	
	void OnClick()
	{
		switch(method)
		{
			case ChangeMethod.CHANGE:
				GALRALIX.UI.ChangePage(targetScene);
				break;
				
			case ChangeMethod.CLEAR_AND_PUSH:
				GALRALIX.UI.ClearAndPushPage(targetScene);
				break;
				
			case ChangeMethod.PUSH:
				GALRALIX.UI.PushPage(targetScene);
				break;
				
			case ChangeMethod.POP:
				GALRALIX.UI.PopPage();
				break;
		}
	}
}
