/*
 * When the UI event fires, sets target's active state to state.
 */
using UnityEngine;

public class UIEvent2Activate : UIEventHandler {
	public GameObject target;
	public bool state;
	
	protected override void HandleUIEvent()
	{
		target.SetActive(state);
	}
}
