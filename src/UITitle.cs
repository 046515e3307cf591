/*
 * Runs the title screen. Enabling it shows the login web page, and a tap starts a standard login.
 * A shared 5-second cooldown blocks repeat logins and reloads, and the back button asks whether to
 * quit. Reload asks for confirmation first and frees the cooldown at once if the player declines.
 */
using UnityEngine;
using System.Collections;

public class UITitle : MonoBehaviour 
{
	/// <summary>
	/// Cooldown in seconds shared by the title tap and the reload; any value of 0 or below lets the
	/// next press through.
	/// </summary>
	public static float m_buttonenable = 0;

    public GameObject TouchText;
    public BoxCollider TouchCollider;

	void Awake()
	{
        TouchText.SetActive(true);
        TouchCollider.enabled = true;
    }

    void OnEnable()
	{
		m_buttonenable = 0;

        UIWebViewPage.Show(DSTableDB.Url.rowsByID["LOGIN"].URL);
    }

	void Update()
	{
		// It keeps counting below zero, which still counts as ready.
		m_buttonenable -= Time.deltaTime;

		// The back button is ignored while the web view or a popup message is showing.
		if( UIWebViewPage.GetVisible() || GALRALIX.UI.IsShowPopupMessage() )
			return;

		if( GALRALIX.UI.CheckBackButton() ){
			StartCoroutine( AskQuit() );
		}
	}

	IEnumerator AskQuit()
	{
		string text = DSUtil.OutputString("BACK_GAME_EXIT_MSG", StringTableType.UI);

		bool res = false;
		yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, text, true, (x)=>{res = x;}));
		if(res)
			Application.Quit();

		yield break;
	}

	void OnClickedTitle()
	{
		// Taps are ignored while the connecting indicator is up.
		if( GALRALIX.UI.IsShowConnecting() )
			return;

		if( m_buttonenable > 0 )
			return;

		// After a tap, further taps and reloads are refused until 5 seconds of scaled time have
		// passed.
		m_buttonenable = 5.0f;
		LoginManager.instance.UserLogin( DS_ServerClient.LoginType.STANDARD_LOGIN );
	}

	void OnClickReload()
	{
		if( m_buttonenable > 0 )
			return ;

		m_buttonenable = 5f;
		StartCoroutine( CheckReload() );
	}

	IEnumerator CheckReload()
	{
		bool result = false;

		yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.NO_YES, DSUtil.OutputString("STR_UI_RELOADPATCH_CONFIRM", StringTableType.UI), true, (x)=>{result = x;}));
		if (!result)
		{
			// Declining frees the cooldown at once instead of waiting 5 seconds.
			m_buttonenable = 0;
			yield break;
		}

		// UILoading.instance is cleared before the patch reload starts.
		UILoading.instance = null;
		GameController.Instance.ReloadPatch();
	}
}
