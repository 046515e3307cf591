/*
 * Shows a message dialog with a chosen button layout and waits, as a coroutine, until a click
 * handler or the back key ends it, then reports the choice. Show finds the child objects, hides
 * every button, turns on the ones the type asks for and places them, then yields once per frame
 * while isEnd stays false. The OK and cancel handlers, and Update's back-key check, set result and
 * isEnd, which the wait loop reads. Afterwards both callbacks get the same bool and the object
 * deactivates itself.
 */
using System.Collections;
using GALRALIX;
using JetBrains.Annotations;
using UnityEngine;

// ウィンドウ的なダイアログ
public class UIDialog : MonoBehaviour
{
	public enum Type
	{
		OK,
		OK_CANCEL,
		CANCEL_OK,
		YES_NO,
        NO_YES,
        EXPANDSELL,
        SELL,
	}

	/// <summary>
	/// Receives true when the OK handler ended the dialog, and false for the cancel handler or the
	/// back key.
	/// </summary>
	public delegate void Callback(bool res);

	private UILabel label;
	private GameObject buttonOk;
	private GameObject buttonCancel;
	private GameObject bgModal;

    private GameObject buttonExpand;
    private GameObject buttonGoSell;
	private GameObject m_title;
	private UILabel m_titletext;
	private GameObject buttonYes;
	private GameObject buttonNo;

	/// <summary>
	/// isEnd is the flag Show's wait loop polls; result is the answer handed to the callbacks once
	/// isEnd turns true.
	/// </summary>
	private bool isEnd;
	private bool result;

    /// <summary>
    /// Runs every frame while the object is active; the back key ends the dialog as a cancel, so
    /// the callbacks receive false.
    /// </summary>
    void Update()
    {
        if (GALRALIX.UI.CheckDlgBackButton())
        {
            this.OnCancelButtonClicked(null);
        }
    }

	/// <summary>
	/// Looks up the children by name on every Show. Show uses every reference except m_title and
	/// m_titletext with no null check, so the prefab needs each of these named children.
	/// </summary>
	void Init()
	{
		label = DSUtil.FindChild<UILabel>(gameObject, "Text");
		buttonOk = DSUtil.FindChild(gameObject, "ButtonOk");
		buttonCancel = DSUtil.FindChild(gameObject, "ButtonCancel");
		bgModal = DSUtil.FindChild(gameObject, "BGModal");
		buttonYes = DSUtil.FindChild(gameObject, "ButtonYes");
		buttonNo = DSUtil.FindChild(gameObject, "ButtonNo");

		buttonExpand = DSUtil.FindChild(gameObject, "ButtonExpand");
		buttonGoSell = DSUtil.FindChild(gameObject, "ButtonGoSell");

		m_title = DSUtil.FindChild(gameObject, "title");
		m_titletext = DSUtil.FindChild<UILabel>(gameObject, "titletext");
	}

	/// <summary>
	/// Callers start this as a coroutine. _result runs before cb, both with the same value, and
	/// either may be null; modal only switches the BGModal object on or off.
	/// </summary>
	public IEnumerator Show(Type type, string text, string titletext,  bool modal, Callback cb, System.Action<bool> _result = null)
	{
		Init();
		// Cleared before the wait so that a value left from an earlier showing does not end this
		// one at once.
		isEnd = false;

		label.text = text;

		// Every button starts hidden, so only the ones the type selects below end up visible.
		buttonYes.SetActive(false);
		buttonNo.SetActive(false);

		buttonOk.SetActive(false);
		buttonCancel.SetActive(false);

        buttonExpand.SetActive(false);
        buttonGoSell.SetActive (false);

		if (m_title != null)
		{
			// With a null or empty title the title bar hides and the text moves up to y 40; with a
			// title the text sits lower at y -10. z stays -10 in both.
			if (titletext == null || titletext.Length == 0)
			{
				m_title.SetActive(false);
				label.transform.localPosition = new Vector3(0f, 40, -10);
			}
			else
			{
				m_title.SetActive(true);
				m_titletext.text = titletext;
				label.transform.localPosition = new Vector3(0f, -10, -10);
			}
		}

		// Each case changes only x and keeps the prefab's y and z; a single button is centred at x
		// 0, and a pair sits at x 120 and -120.
		switch (type)
		{
			case Type.OK:
				buttonOk.SetActive(true);
				Vector3 pos = buttonOk.transform.localPosition;
				pos.x = 0;
				buttonOk.transform.localPosition = pos;
				break;

			case Type.OK_CANCEL:
			    {
			        buttonOk.SetActive(true);
			        buttonCancel.SetActive(true);

			        Vector3 posOK = buttonOk.transform.localPosition;
			        Vector3 posCancel = buttonCancel.transform.localPosition;

			        posOK.x = 120;
			        posCancel.x = -120;

			        buttonOk.transform.localPosition = posOK;
			        buttonCancel.transform.localPosition = posCancel;
			    }
				break;

			case Type.CANCEL_OK:
				{
					buttonOk.SetActive(true);
					buttonCancel.SetActive(true);

					Vector3 posOK = buttonOk.transform.localPosition;
					Vector3 posCancel = buttonCancel.transform.localPosition;

					posOK.x = 120;
					posCancel.x = -120;

					buttonOk.transform.localPosition = posOK;
					buttonCancel.transform.localPosition = posCancel;
				}
				break;

			case Type.YES_NO:
				{
					buttonYes.SetActive(true);
					buttonNo.SetActive(true);

					Vector3 posYes = buttonYes.transform.localPosition;
					Vector3 posNo = buttonNo.transform.localPosition;

					posYes.x = 120;
					posNo.x = -120;

					buttonYes.transform.localPosition = posYes;
					buttonNo.transform.localPosition = posNo;
				}
				break;

			case Type.NO_YES:
				{
					buttonYes.SetActive(true);
					buttonNo.SetActive(true);

					Vector3 posYes = buttonYes.transform.localPosition;
					Vector3 posNo = buttonNo.transform.localPosition;

					posYes.x = 120;
					posNo.x = -120;

					buttonYes.transform.localPosition = posYes;
					buttonNo.transform.localPosition = posNo;
				}
				break;

			case Type.EXPANDSELL:
				{
					// Only the sell button is moved, to x 120; the expand button keeps its prefab
					// position.
					buttonExpand.SetActive(true);
					buttonGoSell.SetActive(true);
					
					Vector3 posSell = buttonGoSell.transform.localPosition;
					
					posSell.x = 120;
					
					buttonGoSell.transform.localPosition = posSell;
				}
				break;

			case Type.SELL:
				{
					buttonGoSell.SetActive(true);
					
					Vector3 posSell = buttonGoSell.transform.localPosition;
					
					posSell.x = 0;
					
					buttonGoSell.transform.localPosition = posSell;				
				}
				break;
		}

		bgModal.SetActive(modal);

		// Yields one frame at a time until a handler sets isEnd.
		while (!isEnd)
		{
			yield return null;
		}

        if (_result != null)
        {
            _result(result);
        }
        
        if (cb != null)
		{
			cb(result);
		}

		// Hiding comes after the callbacks, so they run while the dialog object is still active.
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Has no direct caller in the code; UsedImplicitly keeps it from being reported as unused.
    /// </summary>
    [UsedImplicitly]
	private void OnOkButtonClicked(GameObject source)
	{
		result = true;
		isEnd = true;
	}

    [UsedImplicitly]
	private void OnCancelButtonClicked(GameObject source)
	{
		result = false;
		isEnd = true;
	}
}
