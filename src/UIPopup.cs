/*
 * Sets UIPage.isPopup while this object is enabled, and hides the object when Escape is released.
 */
using UnityEngine;

public class UIPopup : MonoBehaviour {

	void OnEnable()
	{
		UIPage.isPopup = true;
	}
	
	void OnDisable()
	{
		UIPage.isPopup = false;
	}
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			gameObject.SetActive(false);
		}
	}
}
