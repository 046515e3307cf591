/*
 * Opens the url from the Url table's "BULLETIN" row in the shared web view page when
 * OnWebViewBoard is called.
 */
using UnityEngine;
using GALRALIX;

public class WebBoard : MonoBehaviour
{
	public WebBoard ()
	{
	}
	
	private void Update ()
	{
		if (UI.CheckBackButton())
		{
		}
	}

	private void OnWebViewBoard()
	{
		UIWebViewPage.Show (DSTableDB.Url.rowsByID["BULLETIN"].URL);
	}
}
