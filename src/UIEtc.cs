/*
 * Handles the buttons of a menu of documents plus logout. Each document button loads a text asset,
 * some through Resources and some as ResourceMgr tables, sets the static title and content of
 * UITextViewBoard, and pushes the "Etc_TextViewBoard" page, so both fields must be set before the
 * push. Logout asks for confirmation first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIEtc : MonoBehaviour 
{
	private void OnUseAgreementClicked(GameObject aGameObject)
	{
		TextAsset file = (TextAsset)Resources.Load("UI/UseAgreement");
		UITextViewBoard.TitleName	= DSStr.Get(DSStrID.OTHERS_MENU_USEAGREEMENT_BUTTON_LABEL);
		UITextViewBoard.FileContent = file.text;
		GALRALIX.UI.PushPage("Etc_TextViewBoard");
	}
	
	private void OnBusinessTransactionLawClicked(GameObject aGameObject)
	{
		TextAsset file = (TextAsset)ResourceMgr.Instance.LoadData("BusinessTransactionLaw", ResourceType.TABLE);
		UITextViewBoard.TitleName	= DSStr.Get(DSStrID.OTHERS_MENU_BUSINESSTRANSACTIONLAW_BUTTON_LABEL);
		UITextViewBoard.FileContent = file.text;
		GALRALIX.UI.PushPage("Etc_TextViewBoard");
	}
	
	private void OnJuvenileProtectoinActClicked(GameObject aGameObject)
	{
		TextAsset file = (TextAsset)Resources.Load("UI/JuvenileProtectoinAct");
		UITextViewBoard.TitleName	= DSStr.Get(DSStrID.OTHERS_MENU_JUVENILEPROTECTIONACT_BUTTON_LABEL);
		UITextViewBoard.FileContent = file.text;
		GALRALIX.UI.PushPage("Etc_TextViewBoard");
	}
	
	private void OnBusinessSettlementFundActClicked(GameObject aGameObject)
	{
		TextAsset file = (TextAsset)ResourceMgr.Instance.LoadData("BusinessSettlementFundAct", ResourceType.TABLE);
		UITextViewBoard.FileContent = file.text;
		UITextViewBoard.TitleName	= DSStr.Get(DSStrID.OTHERS_MENU_BUSINESSSETTLEMENTFUNDACT_BUTTON_LABEL);
		GALRALIX.UI.PushPage("Etc_TextViewBoard");
	}
	
	private void OnPrivacyPolicyClicked(GameObject aGameObject)
	{
		TextAsset file = (TextAsset) ResourceMgr.Instance.LoadData("PrivacyPolicy", ResourceType.TABLE);
		UITextViewBoard.FileContent = file.text;
		UITextViewBoard.TitleName	= DSStr.Get(DSStrID.OTHERS_MENU_PRIVACYPOLICY_BUTTON_LABEL);
		GALRALIX.UI.PushPage("Etc_TextViewBoard");
	}

	private void OnClickLogout(GameObject source)
	{
		StartCoroutine(AskLogOut());
	}

	/// <summary>
	/// res stays false unless OK is chosen. On OK the page stack is cleared down to the title page
	/// and background music stops.
	/// </summary>
	private IEnumerator AskLogOut()
	{
		string text = DSUtil.OutputString("LOGOUT_MSG", StringTableType.UI);
		bool res = false;

		yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, text, true, (x)=>{ res = x; }));

		if (res)
		{
			GALRALIX.UI.ClearAndPushPage("Common_Title");
			SoundMgr.Instance.StopBGM();
		}
	}
}
