/*
 * Static facade over three singletons: DSSceneManager for page navigation, UISystemPage for
 * dialogs, popups and the connecting indicator, and DSUIRoot for broadcasts. The public static
 * flags m_backbuttonenabled and m_buttonsenabled are shared gates. IsButtonActive combines them
 * with DSSceneManager.IsTransition, and PopPage, CheckBackButton and the other guards read these
 * gates before acting. Dialog helpers activate the dialog object and set its UIPanel depth, 400
 * unless given. They then either start the dialog's Show coroutine themselves or return it for the
 * caller to drive, with the answer delivered through an Action<bool>.
 */
using System.Collections;
using GALRALIX;
using UnityEngine;
using DS_ServerClient;

namespace GALRALIX
{
	public class UI
	{
		/// <summary>
		/// Set to false by PopPage and PopPage2, and never set back to true in this class. Until
		/// other code resets it, back navigation, ClearAndPushPage and both back-button checks all
		/// refuse.
		/// </summary>
		public static bool m_backbuttonenabled = true;
		public static bool m_buttonsenabled = true;
		
		/// <summary>
		/// Read only through IsSkipInfo, which also requires that no tutorial is running.
		/// </summary>
		public static bool m_skipinfo = false;

		/// <summary>
		/// DontRequireReceiver means no error is raised when no component on the scene manager
		/// handles msg.
		/// </summary>
		public static void SendMessage(string msg, object param)
		{
			DSSceneManager.Instance.SendMessage(msg, param, SendMessageOptions.DontRequireReceiver);
		}

		public static void SendMessage(string msg)
		{
			DSSceneManager.Instance.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
		}

		public static void ChangePage(string pageName)
		{
			DSSceneManager.Instance.ChangePage(pageName);	//Load a new scene
		}

		public static void PushPage(string pageName)
		{
			DSSceneManager.Instance.PushPage(pageName);		//Load a new scene and keep track in stack. 
		}

		public static void ShowAdditivePage(string pageName, bool show)
		{
			UIPage page = DSSceneManager.Instance.GetPage(pageName);
			// An unknown page name is silently ignored.
			if(page != null)
				page.gameObject.SetActive(show);
		}

		public static bool IsAdditivePageEnabled(string pageName)
		{
			UIPage page = DSSceneManager.Instance.GetPage(pageName);
			// Uses the Unity object's bool conversion, so a missing or destroyed page reports
			// false. activeInHierarchy is also false when a parent is inactive, even if the page's
			// own flag is on.
			return page ? page.gameObject.activeInHierarchy : false;
		}

		public static void PopPage()		//Go back to last visited scene
		{
			if(!IsButtonActive)
				return;
			
			// Clearing the flag before popping blocks a second press during the same transition.
			m_backbuttonenabled = false;
			DSSceneManager.Instance.PopPage();
		}

		/// <summary>
		/// Pops two pages behind a single gate check, so the button lock is taken only once.
		/// </summary>
		public static void PopPage2()		//Go back to last visited scene
		{
			if(!IsButtonActive)
				return;
			
			m_backbuttonenabled = false;
			DSSceneManager.Instance.PopPage();
			DSSceneManager.Instance.PopPage();
		}
		
		public static void ClearAndPushPage(string pageName)
		{
			// Checks only the back flag and the transition state, not m_buttonsenabled, so this
			// still works while buttons are disabled.
			if(!m_backbuttonenabled)
				return;
			
			if( DSSceneManager.Instance.IsTransition )
				return;
			
			DSSceneManager.Instance.ClearAndPushPage(pageName);
		}

		public static int GetPageStackCount()
		{
			return DSSceneManager.Instance.GetPageStackCount();
		}

		public static string GetCurrentPage()
		{
			return DSSceneManager.Instance.GetCurrentPage();
		}


		public static bool IsShowDialog()
		{
			return UISystemPage.Instance.dialog.gameObject.activeSelf || UISystemPage.Instance.dialogvar.gameObject.activeSelf;
		}

		public static bool IsShowMailDialog()
		{
			return UISystemPage.Instance.maildialog.gameObject.activeSelf;
		}


		public static bool IsShowPopupMessage()
		{
			return UISystemPage.Instance.popup.gameObject.activeSelf;
		}

		public static bool IsShowDailayDialog()
		{
			return UISystemPage.Instance.DialogBanner.gameObject.activeSelf;
		}

		public static bool IsShowLoginEventPopup()
		{
			return UILoginEvent.IsLoginEvent;
		}

		public static bool IsShowAnyDialog()
		{
			// True if any one of the five overlays is up. The last one reads a static flag from
			// UILoginEvent instead of an object's active state.
			return IsShowDialog() || IsShowMailDialog() || IsShowPopupMessage() || IsShowDailayDialog() || IsShowLoginEventPopup();
		}

		/// <summary>
		/// Hides only dialog and dialogvar. The mail dialog, popup and banner stay as they are.
		/// </summary>
		public static void HideAllDialog()
		{
			UISystemPage.Instance.dialog.gameObject.SetActive(false);
			UISystemPage.Instance.dialogvar.gameObject.SetActive(false);
		}

		/// <summary>
		/// It just prints a message with OK button without call back functions.
		/// </summary>
		/// <param name="text"></param>
		public static void ShowSimpleDialog(string text)
		{
			UI.ShowDialog(UIDialog.Type.OK, text, true, null);
		}

		public static void ShowErrorDialog(ContentsErrorCode errorCode)
		{
			string errorMessage = DSUtil.OuputShareErrorString(errorCode);
			UI.ShowDialog(UIDialog.Type.OK, errorMessage, true, null);
		}

		public static void ShowDialog(UIDialog.Type type, string text, string titletext, bool modal, UIDialog.Callback cb = null)
		{
			UIDialog dialog = UISystemPage.Instance.dialog;
			dialog.gameObject.SetActive(true);
			// Depth 400 draws the dialog above NGUI panels with a lower depth.
			dialog.GetComponent<UIPanel>().depth = 400;
			// The coroutine runs on the dialog's own component, so deactivating the dialog object
			// stops it.
			dialog.StartCoroutine(dialog.Show(type, text, titletext, modal, cb, null));
		}

		public static void ShowDialogVar(UIDialog.Type type, string text, bool modal = true, UIDialog.Callback cb = null)
		{
			UIDialogVar dialogvar = UISystemPage.Instance.dialogvar;
			dialogvar.gameObject.SetActive(true);
			dialogvar.GetComponent<UIPanel>().depth = 400;
			dialogvar.StartCoroutine(dialogvar.Show(type, text, modal, cb, null));
		}

		public static void ShowDialog(UIDialog.Type type, string text, bool modal = true, UIDialog.Callback cb = null)
		{
			UI.ShowDialog(type, text, string.Empty, modal, cb);
		}
		
		public static void ShowDialog(UIDialog.Type type, string text, bool modal, int depth, UIDialog.Callback cb)
		{
			UIDialog dialog = UISystemPage.Instance.dialog;
			dialog.gameObject.SetActive(true);
			dialog.GetComponent<UIPanel>().depth = depth;

			dialog.StartCoroutine(dialog.Show(type, text, string.Empty, modal, cb, null));
		}
		

		/// <summary>
		/// Not started here: the caller must yield the returned enumerator. The answer arrives
		/// through result, since no callback is passed.
		/// </summary>
		public static IEnumerator ShowDialogAndWait(UIDialog.Type type, string text, bool modal, int depth ,System.Action<bool> result)
		{
			UIDialog dialog = UISystemPage.Instance.dialog;
			dialog.gameObject.SetActive(true);
			dialog.GetComponent<UIPanel>().depth = depth;
			return dialog.Show(type, text, string.Empty, modal, null, result);
		}

		public static IEnumerator ShowDialogAndWait(UIDialog.Type type, string text, bool modal = true, System.Action<bool> result = null)
		{
			UIDialog dialog = UISystemPage.Instance.dialog;
			dialog.gameObject.SetActive(true);
			dialog.GetComponent<UIPanel>().depth = 400;
			return dialog.Show(type, text, string.Empty, modal, null, result);
		}

		public static IEnumerator ShowMailDialogAndWait(UIMailDialog.Mode mode, System.Action<bool> result)
		{
			UIMailDialog maildialog = UISystemPage.Instance.maildialog;
			maildialog.gameObject.SetActive(true);
			// Unlike the other dialogs, no panel depth is set here.
			return maildialog.Show(mode, result);
		}

		public static IEnumerator ShowDialogVarAndWait(UIDialog.Type type, string text, bool modal = true, System.Action<bool> result = null)
		{
			UIDialogVar dialogvar = UISystemPage.Instance.dialogvar;
			dialogvar.gameObject.SetActive(true);
			dialogvar.GetComponent<UIPanel>().depth = 400;
			return dialogvar.Show(type, text, modal, null, result);
		}

		public static bool IsShowConnecting()
		{
			return UISystemPage.Instance.connecting.activeSelf;
		}

		public static void ShowConnecting(bool show = true)
		{
			UISystemPage.Instance.ShowConnecting(show);
		}

		public static  void OnUserDataChanged(UserData data)
		{
			DSUIRoot.Instance.BroadcastMessage("OnUserDataChanged", data, SendMessageOptions.DontRequireReceiver);
		}

		public static  void OnStaminaUpdated()
		{
			DSUIRoot.Instance.BroadcastMessage("OnStaminaUpdated", SendMessageOptions.DontRequireReceiver);
		}

		public static bool CheckBackButton()
		{
			if(UISystemPage.Instance.m_tutorial.IsRunning)
				return false;
			
			if(!IsButtonActive)
				return false;
			
			// GetKeyUp is true only in the frame the key is released, so this must be polled every
			// frame, for example from Update.
			return Input.GetKeyUp(KeyCode.Escape);
		}
		
		/// <summary>
		/// Skips the m_buttonsenabled check that CheckBackButton makes, so Escape can still close a
		/// dialog while page buttons are disabled.
		/// </summary>
		public static bool CheckDlgBackButton()
		{
			if(UISystemPage.Instance.m_tutorial.IsRunning)
				return false;
			
			if(!m_backbuttonenabled)
				return false;
			
			if( DSSceneManager.Instance.IsTransition )
				return false;
			
			return Input.GetKeyUp( KeyCode.Escape);
		}

		/// <summary>
		/// All three conditions must hold. For example, during a page transition it is false even
		/// when both flags are true.
		/// </summary>
		public static bool IsButtonActive
		{
			get
			{
				if (m_backbuttonenabled == false)
					return false;
				
				if (m_buttonsenabled == false)
					return false;
				
				if (DSSceneManager.Instance.IsTransition)
					return false;
				
				return true;
			}
		}
		
		public static bool IsSkipInfo {
			get{ return m_skipinfo && !DSUtil.IsTutorialRunning;} 
		}
	}

}
