/*
 * Handles the account-creation form. It prefills the fields from the saved LoginInfo and, when OK
 * is pressed, checks that both password entries match. It then stores the name and password in
 * LoginInfo and saves them, and reports an empty account name.
 */
using UnityEngine;
using com.ti.client;
using System;

public class UICreateAccount : MonoBehaviour
{
	public UIInput accountName;
	public UIInput accountPass;
	public UIInput accountPassRe;

	//-------------------------------------------------------------------------------
	void Awake()
	{
		accountName.label.text = string.Empty;
		accountPass.label.text = string.Empty;
		accountPassRe.label.text = string.Empty;
	}

	//-------------------------------------------------------------------------------
	void OnEnable() 
	{
		// Both password fields get the stored password, so reopening the form starts with matching
		// entries.
		accountName.value = LoginInfo.Instance.accountName;
		accountPass.value = LoginInfo.Instance.accountPass;
		accountPassRe.value = LoginInfo.Instance.accountPass;
	}

	//-------------------------------------------------------------------------------
	void OnOkButtonClicked(GameObject source)
	{
		// Tabs and newlines are stripped before comparing. A mismatch shows a caution dialog and
		// returns before anything is saved.
		if (accountPass.value.Replace("\t", string.Empty).Replace("\n", string.Empty) != accountPassRe.value.Replace("\t", string.Empty).Replace("\n", string.Empty))
		{
			GALRALIX.UI.ShowSimpleDialog( DSStr.Get(DSStrID.STR_CAUTION_INVALID_PASSWORD) );
			return;
		}

		LoginInfo.Instance.accountName = accountName.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
		LoginInfo.Instance.accountPass = accountPass.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
		LoginInfo.Save();
			
		// The name and password are saved before this check, so an empty name is already stored
		// when its dialog appears.
		if (!string.IsNullOrEmpty(LoginInfo.Instance.accountName))
		{
			StopAllCoroutines();
		}
		else
		{
			GALRALIX.UI.ShowSimpleDialog( DSStr.Get(DSStrID.STR_EMPTY_ACCOUNT) );
		}
	}
}
