/*
 * Shows the terms page, where both toggles must be checked before OK is enabled. OK switches the
 * character screen to create mode and replaces the page stack with it, while Cancel asks whether
 * to quit the application.
 */
using UnityEngine;
using System.Collections;

public class UITerms : MonoBehaviour 
{
	public UIToggle agree1;
	public UIToggle agree2;
	public UIButton buttonOk;

	void Awake()
	{
		// android buttons
		UIPage page = GetComponent<UIPage>();
		// Turning off back-on-Esc keeps the Android back key from leaving the page without
		// answering.
		page.goBackOnEsc = false;
	}

	void OnEnable()
	{
		// Both agreements are cleared every time the page is shown.
		agree1.value = false;
		agree2.value = false;
	}

	// Update is called once per frame
	void Update () 
	{
		buttonOk.isEnabled = agree1.value && agree2.value;
	}

	void OnOkButtonClicked(GameObject source)
	{
		// Checked again here, so a click is ignored unless both toggles are on.
		if (agree1.value == false || agree2.value == false)
			return;

		// The mode is set before the page is pushed, so the character page opens in Create mode.
		UIChangeCharacter.m_mode = UIChangeCharacter.Mode.Create;
		GALRALIX.UI.ClearAndPushPage("Common_ChangeCharacter");
	}

	void OnCancelButtonClicked(GameObject source)
	{
		StartCoroutine(AskQuit());
	}

	IEnumerator AskQuit()
	{
		string text = DSUtil.OutputString("BACK_GAME_EXIT_MSG", StringTableType.UI);

		bool res = false;
		// The application quits only if the dialog returns true.
		yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, text, true, (x)=>{res = x;}));
		if(res)
			Application.Quit();

		yield break;
	}
}
