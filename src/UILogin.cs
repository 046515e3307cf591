/*
 * Login page. It fills the inputs from the saved LoginInfo and logs in by itself when a saved
 * account name exists and the static autoLogin is set. Otherwise the OK button saves the cleaned
 * inputs and logs in, and the back button asks whether to quit.
 */
using DS_ServerClient;
using System;
using System.Collections;
using UnityEngine;

public class UILogin : MonoBehaviour
{
	public UIInput accountName;

	public UIInput accountPass;

	public static bool autoLogin = true;

	private bool disableautologin;

	private void Awake()
	{
		this.accountName.label.text = string.Empty;
		this.accountPass.label.text = string.Empty;
	}

	private void OnEnable()
	{
		this.accountName.value = LoginInfo.Instance.accountName;
		this.accountPass.value = LoginInfo.Instance.accountPass;
		this.disableautologin = false;
	}

	/// <summary>
	/// Paused while a web view or popup is showing. disableautologin makes the automatic login
	/// request happen only once per enable; stopping coroutines first also cancels a pending quit
	/// prompt.
	/// </summary>
	private void Update()
	{
		if (UIWebViewPage.GetVisible() || GALRALIX.UI.IsShowPopupMessage())
		{
			return;
		}
		if (this.disableautologin)
		{
			return;
		}
		if (!string.IsNullOrEmpty(LoginInfo.Instance.accountName) && UILogin.autoLogin)
		{
			base.StopAllCoroutines();
			LoginManager.instance.UserLogin(LoginType.STANDARD_LOGIN);
			this.disableautologin = true;
		}
		if (GALRALIX.UI.CheckBackButton())
		{
			base.StartCoroutine(this.AskQuit());
		}
	}

	/// <summary>
	/// Quits only if the player confirms the OK/CANCEL dialog.
	/// </summary>
	private IEnumerator AskQuit()
	{
		string msg = DSUtil.OutputString("BACK_GAME_EXIT_MSG", StringTableType.UI);
		bool res = false;
		yield return base.StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, delegate(bool x)
		{
			res = x;
		}));
		if (res)
		{
			Application.Quit();
		}
		yield break;
	}

	/// <summary>
	/// Tabs and newlines are stripped and the values saved even when the name is empty; an empty
	/// name then shows an error instead of logging in.
	/// </summary>
	private void OnOkButtonClicked(GameObject source)
	{
		LoginInfo.Instance.accountName = this.accountName.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
		LoginInfo.Instance.accountPass = this.accountPass.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
		LoginInfo.Save();
		if (!string.IsNullOrEmpty(LoginInfo.Instance.accountName))
		{
			base.StopAllCoroutines();
			LoginManager.instance.UserLogin(LoginType.STANDARD_LOGIN);
		}
		else
		{
			GALRALIX.UI.ShowSimpleDialog(DSStr.Get(DSStrID.STR_EMPTY_ACCOUNT));
		}
	}

	/// <summary>
	/// Opens the password recovery web page in the external browser.
	/// </summary>
	private void OnForgetPasswordButtonClicked()
	{
		Application.OpenURL("http://community.example/my/m_community_passsearch.asp");
	}

	/// <summary>
	/// Saves the entered credentials before moving to the terms page.
	/// </summary>
	private void OnCreateButtonClicked(GameObject source)
	{
		LoginInfo.Instance.accountName = this.accountName.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
		LoginInfo.Instance.accountPass = this.accountPass.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
		LoginInfo.Save();
		GALRALIX.UI.PushPage("Common_Terms");
	}
}
