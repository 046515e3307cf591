/*
 * Runs start-up from first launch to the title screen on an object that persists across scenes.
 * Awake hooks error logging, reports a session start, caps the frame rate and keeps the object
 * alive. The Start coroutine then shows the terms, logo and caution pages, runs LoadAssets for the
 * bundle update, and waits for tables, XML data and scenes while it feeds the loading bar. After
 * that it connects to the server and opens the title page. ReloadPatch runs LoadAssets again after
 * a cache wipe, and both paths wait on ResourceMgr.UpdateSuccess.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GALRALIX;
using DSEnum;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

public class GameController : MonoBehaviour
{
	private static GameController instance = null;
    /// <summary>
    /// Searches the scene when the cached reference is null or points to a destroyed object,
    /// because destroyed Unity objects compare as false.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(GameController)) as GameController;
            }
            return instance;
        }
    }

    /// <summary>
    /// Registered in Awake; only Exception and Error entries reach the log file, and warnings and
    /// plain logs are dropped.
    /// </summary>
    static void HadleException( string contidion, string stackTrace, LogType type)
    {
		if (type == LogType.Exception || type == LogType.Error)
		{
			Log.WriteLog( string.Format( "type : {0}, contidion : {1} \n stackTrace: {2}",type , contidion, stackTrace ) );
		}
	}	
	
	void Awake()
	{
		Application.RegisterLogCallback( HadleException );		
		
		FoxPlugin.sendConversion("dungeon://");
		FoxPlugin.sendStartSession();		
		
        Application.targetFrameRate = 60;
		DontDestroyOnLoad(gameObject);
	}
	
	void OnApplicationPause(bool pause)
	{
		// Each resume from pause reports a new session start.
		if(!pause)
		{
			FoxPlugin.sendStartSession();
		}
	}
	
	
	void OnApplicationQuit()
	{
		instance = null;
		System.GC.Collect();
	}
	
	IEnumerator Start()
	{
		GameOption.Instance.SelectLanguage = LanguageType.JP;
		OptionData.Instance.Apply();
        
        // Blocks only when no earlier agreement is stored; the loop checks AgreeClicked once per
        // frame.
        if ( !UIFirstRegulation.IsRegulationAgree() )
        {
            GALRALIX.UI.PushPage(UIPage.Common_FirstRegulation);
            while ( !UIFirstRegulation.AgreeClicked )
            {
                yield return null;
            }
        }
        
        GALRALIX.UI.PushPage(UIPage.Common_GameOnLogo);
        yield return new WaitForSeconds(0.5f);
        UIWebViewPage.Instance.m_panel.depth = -1000;       
        UIWebViewPage.Show("about:blank");        
        yield return new WaitForSeconds(0.5f);
        UIWebViewPage.Hide();
        UIWebViewPage.Instance.m_panel.depth = 600;        
        yield return new WaitForSeconds(0.5f);


		GALRALIX.UI.PushPage(UIPage.Common_Logo);

		yield return new WaitForSeconds(2.0f);
		
		GALRALIX.UI.PushPage(UIPage.Common_Caution);
        
        // The caution screen ends on a click or after three seconds, but neither is checked until
        // UICaution.Instance exists.
        float CurrentTime = Time.time;
        while ( true )
        {
        	if ( UICaution.Instance && ( UICaution.Instance.IsClicked
        		|| CurrentTime + 3.0f < Time.time))
        	{
        		break;
        	}
            yield return null;
        }
		
		yield return StartCoroutine(LoadAssets());
		
		string LodingMsg = DSUtil.OutputString( "LOADING_TEXT", StringTableType.UI );
		StartCoroutine(DSTableDB.LoadTables());
		float Progress = 0;
		// Example: with 15 of 60 tables loaded, Progress is 0.25, the label shows 25 percent and
		// the bar sits at 0.25.
		while (!DSTableDB.isLoaded)
		{
			Progress = (float)DSTableDB.numCurrentLoaded/ (float)DSTableDB.NUM_TABLES;
			UILoading.ShowLabel(string.Format("{0}.....({1}%)", LodingMsg, (int)(Progress * 100)), Progress);
			yield return null;
		}

		// Fresh lists are made on each run; every Pet_Set row goes into the full list, rows with
		// REC_SET above 0 also go into the recommended list, and then both lists are sorted.
		UIPetSet.m_petsetdatalistrecommended = new List<Pet_Set_Data>();
		UIPetSet.m_petsetdatalistall = new List<Pet_Set_Data>();
		foreach( KeyValuePair<int,Pet_Set_Data> setdata in DSTableDB.Pet_Set.rowsByID)
		{
			UIPetSet.m_petsetdatalistall.Add( setdata.Value );
			if( 0 < (int)setdata.Value.REC_SET )
			{
				UIPetSet.m_petsetdatalistrecommended.Add( setdata.Value );
			}
		}
		UIPetSet.m_petsetdatalistall.Sort( DSUtil.CompareAllPetSet );
		UIPetSet.m_petsetdatalistrecommended.Sort( DSUtil.CompareRecommendedPetSet );

		StartCoroutine(TableDataMgr.Instance.ReadXmlData());
		while (!TableDataMgr.Instance.isLoaded)
		{
			Progress = (float)DSTableDB.numCurrentLoaded/ (float)DSTableDB.NUM_TABLES;
			UILoading.ShowLabel(string.Format("{0}.....({1}%)", LodingMsg, (int)(Progress * 100)), Progress);
			yield return null;
		}
		
		SceneManager.Instance.LoadAllScenes();
		while(SceneManager.Instance.loadProgress < 1.0f)
		{
			Progress = (float)DSTableDB.numCurrentLoaded/ (float)DSTableDB.NUM_TABLES;
			UILoading.ShowLabel(string.Format("{0}.....({1}%)", LodingMsg, (int)(Progress * 100)), Progress);
			GALRALIX.UI.PopPage();
			
			yield return null;
		}
		
		ServerMgr.Instance.FirstConnect();
		
		GALRALIX.UI.ChangePage(UIPage.Common_Title);
        SoundMgr.Instance.PlayBGM("BGM_Title_01");       
	}
	
	/// <summary>
	/// Clears UpdateSuccess before wiping the cache, so the wait loop in LoadAssets holds until a
	/// new download succeeds.
	/// </summary>
	public void ReloadPatch()
	{
		SoundMgr.Instance.StopBGM();
		ResourceMgr.Instance.UpdateSuccess = false;
		Caching.CleanCache();
		StartCoroutine( ReloadAssets());
	}
	
	IEnumerator ReloadAssets()
	{		
		yield return StartCoroutine(LoadAssets());
		GALRALIX.UI.ChangePage(UIPage.Common_Title);
        SoundMgr.Instance.PlayBGM("BGM_Title_01");       
	}
	
	IEnumerator LoadAssets()
	{
		GALRALIX.UI.ChangePage( UIPage.Common_Loading );
		while ( UILoading.instance == null )
		{
			yield return null;
		}
		ResourceMgr.Instance.ClearAllData();
		
		// A non-zero rooting check ends this coroutine before the bundle update, and the caller
		// then carries on with UpdateSuccess unchanged.
		if( Bridge_Android.Instance.CheckRooting() != 0 )
		{
			yield break;
		}
	
		UILoading.ShowLabel( "UpdateBundle", 0 );
		AssetBundleLoad.Instance.gameObject.SetActive(true);
		yield return StartCoroutine( AssetBundleLoad.Instance.VersionFile());
		AssetBundleLoad.Instance.gameObject.SetActive(false);
		
		// Loops until ResourceMgr reports success and shows the failure dialog only when no dialog
		// is open, so the dialog is not stacked every frame.
		while ( !ResourceMgr.Instance.UpdateSuccess )
		{
            if ( ! GALRALIX.UI.IsShowAnyDialog() )
            {            
			    GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("UPDATE_FILE_DOWNLOAD_FAILD", StringTableType.UI), true, DS_ServerClient.ServerCallBackFuncs.FailConnected_Dialog);
            }
			yield return null;
		}	
	}
	
	void OnTokenReceived(CEvent e)
	{
		IOSNotificationDeviceToken token = e.data as IOSNotificationDeviceToken;
		ServerMgr.Instance.IOSDeviceToken = token.tokenString;
		
		// Unsubscribes after the first token, so later token events do not call this handler
		// again.
		IOSNotificationController.instance.removeEventListener("device_token_received", OnTokenReceived);
	}	
}
