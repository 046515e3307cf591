/*
 * A dialog with one or two buttons and an optional modal background. Init fills the label and lays
 * out the buttons by Type. A button handler then records the choice in result, invokes the
 * callback and hides the dialog. Awake must run before Init, because Init uses the child
 * references that Awake caches.
 */
using System;
using System.Collections;
using UnityEngine;

public class DSDialog : MonoBehaviour
{
	public enum Type
	{
		OK,
		OK_CANCEL,
	};

	public delegate void Callback(DSDialog dialog);

	public Boolean result;

	String text;
	Callback cb;
	Type type;
	Boolean modal;

	UILabel label;
	GameObject buttonOk;
	GameObject buttonCancel;
	GameObject bgModal;

	void Awake()
	{
		this.label = DSUtil.FindChild<UILabel>(this.gameObject, "Text");
		this.buttonOk = DSUtil.FindChild(this.gameObject, "ButtonOk");
		this.buttonCancel = DSUtil.FindChild(this.gameObject, "ButtonCancel");
		this.bgModal = DSUtil.FindChild(this.gameObject, "BGModal");
	}

	/// <summary>
	/// Delegates to UIManager.ShowDialogAndWait and returns its enumerator, so the caller yields on
	/// it.
	/// </summary>
	public static IEnumerator Show(Type type, String text, Boolean modal, Action<Boolean> result)
	{
		return UIManager.Instance.ShowDialogAndWait(type, text, modal, result);
	}

	public void Init(Type _type, String _text, Callback _cb, Boolean _modal)
	{
		this.text = _text;
		this.type = _type;
		this.cb = _cb;
		this.modal = _modal;

		label.text = text;

		// OK alone is centred at x 0; when Cancel is shown, OK moves to x -120 to make room.
		if (type == DSDialog.Type.OK)
		{
			buttonCancel.SetActive(false);
			Vector3 pos = buttonOk.transform.localPosition;
			pos.x = 0f;
			buttonOk.transform.localPosition = pos;
		}
		else if (type == DSDialog.Type.OK_CANCEL)
		{
			buttonCancel.SetActive(true);
			Vector3 pos = buttonOk.transform.localPosition;
			pos.x = -120f;
			buttonOk.transform.localPosition = pos;
		}

		bgModal.SetActive(modal);
	}

	void OnOk()
	{
		// result is set before the callback, so the callback can read the choice from the dialog
		// it receives.
		this.result = true;

		if (cb != null)
		{
			cb(this);
		}
		
		gameObject.SetActive(false);
	}

	void OnCancel()
	{
		this.result = false;

		if (cb != null)
		{
			cb(this);
		}
		
		gameObject.SetActive(false);
	}
}
