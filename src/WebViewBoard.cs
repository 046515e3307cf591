/*
 * OnCloseButtonClicked has an empty body, so a close message is accepted and nothing happens.
 */
using UnityEngine;

using UnityEngine.iOS;
using GALRALIX;

public class WebViewBoard : MonoBehaviour
{
	public WebViewBoard ()
	{
	}
	
	void OnCloseButtonClicked()
	{
	}
}
