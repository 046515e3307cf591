/*
 * A button that changes UI pages through GALRALIX.UI on click, using the method chosen in the
 * inspector: change, clear and push, push, or pop. POP ignores targetPage.
 */
using UnityEngine;

public class UIButtonChangePage : MonoBehaviour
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
	
	void OnClick()
	{
		switch(method)
		{
			case ChangeMethod.CHANGE:
				GALRALIX.UI.ChangePage(targetPage);
				break;
				
			case ChangeMethod.CLEAR_AND_PUSH:
				GALRALIX.UI.ClearAndPushPage(targetPage);
				break;
				
			case ChangeMethod.PUSH:
				GALRALIX.UI.PushPage(targetPage);
				break;
				
			case ChangeMethod.POP:
				GALRALIX.UI.PopPage();
				break;
		}
	}
}
