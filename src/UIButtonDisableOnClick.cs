/*
 * Sets isEnabled to false on this object's UIButton whenever a click arrives.
 */
using UnityEngine;

public class UIButtonDisableOnClick : MonoBehaviour
{
	private UIButton button;
	
	void Awake()
	{
		button = GetComponent<UIButton>();
	}

	void OnClick()
	{
		button.isEnabled = false;
	}
}
