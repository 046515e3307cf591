/*
 * A message dialog like UIDialog but with no title or sell buttons, whose background grows to fit
 * the text. Show resets prevheight, finds the children, enables the buttons the type picks and
 * then waits each frame for isEnd. Update ends the dialog on the back key and, whenever the label
 * height differs from prevheight, resizes the background and moves the button row. The click
 * handlers set result and isEnd, after which both callbacks receive result and the object
 * deactivates.
 */
using System.Collections;
using GALRALIX;
using JetBrains.Annotations;
using UnityEngine;

public class UIDialogVar : MonoBehaviour
{
	private UILabel label;
    private UISprite bg;
	private GameObject bgModal;

    private GameObject buttonroot;
	private GameObject buttonOk;
	private GameObject buttonCancel;
	private GameObject buttonYes;
	private GameObject buttonNo;

	private bool isEnd;
	private bool result;
    /// <summary>
    /// Last label height the layout was fitted to; Update compares against it so the resize runs
    /// only on frames where the height changed.
    /// </summary>
    private int prevheight;

	void Update()
	{
        if (GALRALIX.UI.CheckDlgBackButton())
        {
            this.OnCancelButtonClicked(null);
        }

        // label stays null until Init runs, so this part is skipped before the first Show.
        // Example: a label 100 high gives a background 290 high and puts the buttons at y -25 - 50
        // = -75.
        if (label != null && prevheight != label.height)
        {
            bg.height = label.height+190;
            // The division is in float, so an odd height such as 101 puts the buttons at y -75.5.
            buttonroot.transform.localPosition = new Vector3(0, -25-label.height/2f, 0);
            prevheight = label.height;
        }
	}
	
	void Init()
	{
        bg = DSUtil.FindChild<UISprite>(gameObject, "BG");
        buttonroot = DSUtil.FindChild(gameObject, "buttons");

		label = DSUtil.FindChild<UILabel>(gameObject, "Text");
		buttonOk = DSUtil.FindChild(gameObject, "ButtonOk");
		buttonCancel = DSUtil.FindChild(gameObject, "ButtonCancel");
		bgModal = DSUtil.FindChild(gameObject, "BGModal");
		buttonYes = DSUtil.FindChild(gameObject, "ButtonYes");
		buttonNo = DSUtil.FindChild(gameObject, "ButtonNo");
    }

	public IEnumerator Show(UIDialog.Type type, string text, bool modal, UIDialog.Callback cb, System.Action<bool> _result = null)
	{
        // Reset to 0 so Update fits the layout to the new text even when it has the same height as
        // the last text.
        prevheight = 0;
		Init();
		isEnd = false;
		
		label.text = text;
		
		buttonYes.SetActive(false);
		buttonNo.SetActive(false);
		
		buttonOk.SetActive(false);
		buttonCancel.SetActive(false);
		
		// EXPANDSELL and SELL have no case here, so those types leave every button hidden.
		switch (type)
		{
		case UIDialog.Type.OK:
			buttonOk.SetActive(true);
			Vector3 pos = buttonOk.transform.localPosition;
			pos.x = 0;
			buttonOk.transform.localPosition = pos;
			break;
			
		case UIDialog.Type.OK_CANCEL:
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
			
		case UIDialog.Type.CANCEL_OK:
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
			
		case UIDialog.Type.YES_NO:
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
			
		case UIDialog.Type.NO_YES:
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
		}
		
		bgModal.SetActive(modal);
		
		// Same wait as in UIDialog: one yield per frame until a handler sets isEnd, then _result
		// runs before cb.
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
		
		gameObject.SetActive(false);
	}
	
    /// <summary>
    /// Sets result true; the cancel handler below sets false and is also what the back key calls.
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
