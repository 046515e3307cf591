/*
 * Displays ServerMgr's service ID, copies it to the clipboard on request, and hides on Ok.
 */
using UnityEngine;

public class UIIDShowDialog : MonoBehaviour 
{
	public UILabel IDLabel;

	void OnEnable()
	{
		IDLabel.text = ServerMgr.Instance.ServiceId;
	}

	void OnOkButtonClicked()
	{
		gameObject.SetActive(false);
	}

	void OnClipboardClicked()
	{
		DSUtil.Clipboard = ServerMgr.Instance.ServiceId;
	}
}
