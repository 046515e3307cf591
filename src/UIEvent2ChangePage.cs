/*
 * Maps a UI event to one page-stack operation. CHANGE, CLEAR_AND_PUSH and PUSH do nothing when
 * targetPage is null or empty; POP ignores targetPage.
 */
using UnityEngine;

public class UIEvent2ChangePage : UIEventHandler
{
	public enum ChangeMethod
	{
		CHANGE,
		CLEAR_AND_PUSH,
		PUSH,
		POP
	}
	
	
	public string targetPage;
	public ChangeMethod method = ChangeMethod.CHANGE;
	
	protected override void HandleUIEvent()
	{
		switch (method)
		{
		case ChangeMethod.CHANGE:
			if (!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.ChangePage(targetPage);
			}
			
			break;
		case ChangeMethod.CLEAR_AND_PUSH:
			if (!string.IsNullOrEmpty(targetPage))
			{
				GALRALIX.UI.ClearAndPushPage(targetPage);
			}
			
			break;
		case ChangeMethod.PUSH:
			if (!string.IsNullOrEmpty(targetPage))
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
