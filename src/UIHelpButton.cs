/*
 * On click, opens the URL stored in the table row for the upper-cased urlID in a web view page.
 */
using UnityEngine;

public class UIHelpButton : MonoBehaviour
{
	public  string  urlID = string.Empty;

	void OnClick()
	{
		if (string.IsNullOrEmpty(urlID))
		    return;

		var url = DSTableDB.Url.rowsByID[urlID.ToUpper()].URL;
		if (string.IsNullOrEmpty(url))
		    return;

		UIWebViewPage.Show(url);
	}
}
