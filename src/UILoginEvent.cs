/*
 * Shows the monthly login-bonus calendar and plays the reveal of today's reward. It reads
 * ServerMgr.Instance.LoginBonusInfo. Awake builds the reusable item and pet result bars, then lays
 * out a 30-cell grid of reward icons and stamp marks. A coroutine then stamps today's cell and, if
 * there is a reward, fills the matching bar and opens the reward window. m_bRewardFinish gates the
 * confirm and close buttons until that sequence ends. OnDisable clears the static running flag and
 * the bonus info.
 */
using UnityEngine;
using System.Collections;

public class UILoginEvent : MonoBehaviour {

	public GameObject	m_dayMapRoot;
	public GameObject	m_rewardIconPrefab;
	public GameObject	m_dayCheckPrefab;
	public GameObject	m_rewardWindow;
	public GameObject	m_resultRoot;
	public UILabel		m_monthLabel;
	public UILabel		m_monthTextLabel;
	public UIButton		m_eventConfirmButton;
	
	private GameObject	m_itemBarGo = null;
	private GameObject	m_petBarGo = null;
	private UIItemBar	m_itemBar = null;
	private UIPetBar	m_petBar = null;
	
	/// <summary>
	/// Static, so IsLoginEvent reports whether any instance has built its calendar and not yet been
	/// disabled.
	/// </summary>
	private static	bool		m_bLoginEventRun = false;
	private GameObject[] m_dayMap = null;
	private GameObject[] m_dayMapCheck = null;
	/// <summary>
	/// Zero-based index of today's cell, which is AccumulatedDay minus one.
	/// </summary>
	private int m_nowDayCount;
	
	/// <summary>
	/// Stays false while DayCheckAnim runs; Update, EventConfirmButtonClicked and
	/// CloseButtonClicked all do nothing until it turns true.
	/// </summary>
	private bool	m_bRewardFinish;
	
	public static bool IsLoginEvent
	{
		get { return m_bLoginEventRun; }
	}

	// Use this for initialization
	void Awake () 
	{
		CreateResultPrefab();

		CreateDayMap();
	}

	void OnDisable()
	{
		m_bLoginEventRun = false;

		// Clearing the bonus info means a later CreateDayMap call returns early until the server
		// supplies new info.
		ServerMgr.Instance.LoginBonusInfo = null;
	}

	void Update()
	{
		if( m_bRewardFinish == false )
			return ;

		// The confirm button is enabled only when bonus info still exists and the reward window
		// has been closed.
		if( ServerMgr.Instance.LoginBonusInfo != null && m_rewardWindow.activeSelf == false )
			m_eventConfirmButton.isEnabled = true;
		else
			m_eventConfirmButton.isEnabled = false;
	}

	/// <summary>
	/// Both bars are parented to m_resultRoot with an identity local transform and stay hidden
	/// until CreateDayMap. Each bar hides its "Class" child and moves its "Name" child to a fixed x
	/// offset. A missing prefab leaves that bar null.
	/// </summary>
	private void CreateResultPrefab()
	{
		GameObject prefab = Resources.Load("UI/Prefab/ItemBar") as GameObject;
		if( null != prefab )
		{
			m_itemBarGo = Instantiate( prefab ) as GameObject;
			m_itemBarGo.transform.parent = m_resultRoot.transform;
			m_itemBarGo.transform.localPosition = Vector3.zero;
			m_itemBarGo.transform.localRotation = Quaternion.identity;
			m_itemBarGo.transform.localScale = Vector3.one;
			m_itemBar = m_itemBarGo.GetComponent<UIItemBar>();
			
			GameObject obj = DSUtil.FindChild( m_itemBarGo, "Class" );
			if( null != obj )
				obj.SetActive( false );

			obj = DSUtil.FindChild( m_itemBarGo, "Name" );
			if( null != obj )
				obj.transform.localPosition = new Vector3( -310f, 0f, 0f );
		}

		prefab = Resources.Load("UI/Prefab/PetBar") as GameObject;
		if( null != prefab )
		{
			m_petBarGo = Instantiate( prefab ) as GameObject;
			m_petBarGo.transform.parent = m_resultRoot.transform;
			m_petBarGo.transform.localPosition = Vector3.zero;
			m_petBarGo.transform.localRotation =  Quaternion.identity;
			m_petBarGo.transform.localScale = Vector3.one;
			m_petBar = m_petBarGo.GetComponent<UIPetBar>();

			GameObject obj = DSUtil.FindChild( m_petBarGo, "Class" );
			if( null != obj )
				obj.SetActive( false );
	
			obj = DSUtil.FindChild( m_petBarGo, "Name" );
			if( null != obj )
				obj.transform.localPosition = new Vector3( -10f, 0f, 0f );
		}
	}

	private void CreateDayMap()
	{
		// Does nothing if the grid is already built or there is no bonus info. So the grid is
		// built at most once per instance.
		if( m_dayMap != null || ServerMgr.Instance.LoginBonusInfo == null )
		    return;

		m_monthLabel.text = ServerMgr.Instance.LoginBonusInfo.Month.ToString();

		m_dayMap = new GameObject[30];
		m_dayMapCheck = new GameObject[30];

		// The month's table row supplies per-day reward data to every icon.
		Login_Bonus_Data data = DSTableDB.Login_Bonus.rowsByMONTH[ ServerMgr.Instance.LoginBonusInfo.Month ];

		if( null == m_dayMap || null == m_dayMapCheck )
			return ;

		// The check prefab is enabled only while it is cloned, so every copy starts active; it is
		// disabled again after the loop.
		m_dayCheckPrefab.SetActive( true );

		m_rewardWindow.SetActive( false );
		m_itemBar.gameObject.SetActive( false );
		m_petBar.gameObject.SetActive( false );

		int count = 0;

		m_bRewardFinish = false;
		m_nowDayCount = ServerMgr.Instance.LoginBonusInfo.AccumulatedDay - 1;

		// Cell index is count = i*5 + j, at x = j*98 and y = -i*98. For example, count 7 has i=1
		// and j=2, so it sits at (196, -98).
		for( int i = 0; i < 6; ++i )	// 행
		{
			for( int j = 0; j < 5; ++j )	// 열
			{
				if( count > 30 )
					continue;
				
				float x = j * 98;
				float y = i * -98;

				// Only today's cell keeps its tween at the beginning. Every other cell is forced
				// to the tween's end state.
				m_dayMapCheck[count] = CreateDayMapCheck(x, y, ( (count == m_nowDayCount) ? true : false  ) );

				string rewardicon = data.REWARD_ICON_[count];
				if( "0" == rewardicon )
					rewardicon = null;

				// Past days keep a visible stamp; today and later days are hidden. For example,
				// AccumulatedDay 3 gives index 2, so cells 0 and 1 show stamps. Cell 2 is revealed
				// by DayCheckAnim.
				if( count > m_nowDayCount || count == m_nowDayCount )
					m_dayMapCheck[count].SetActive( false );

				m_dayMap[count] = CreateRewardIcon( x, y, data, count );
				++count;
			}
		}

		m_dayCheckPrefab.SetActive( false );

		m_bLoginEventRun = true;

		// Stopping any running coroutine first prevents two reveal sequences from overlapping.
		StopAllCoroutines();
		StartCoroutine( DayCheckAnim() );
	}

	/// <summary>
	/// Expects m_nowDayCount to be within 0–29. With a reward, the window opens 1.5 s after start
	/// and the buttons unlock 0.3 s later.
	/// </summary>
	IEnumerator DayCheckAnim()
	{
		// 코드 처리가 다 끝나길 잠깐 기다리자
		yield return new WaitForSeconds( 0.5f );

		m_dayMapCheck[m_nowDayCount].SetActive( true );

		yield return new WaitForSeconds( 0.3f );
		
		SoundMgr.Instance.PlaySound( "Sound/UIEffect/B05-SE_UI_Refining_Boom" );
		
		AddEffect( "FX/FX_ICON_B_01", m_dayMap[m_nowDayCount] );

		yield return new WaitForSeconds( 0.7f );

		// With no reward, the buttons unlock right after the stamp effect and the reward window
		// never opens.
		if( null == ServerMgr.Instance.LoginBonusInfo.Reward)
		{
			m_bRewardFinish = true;
			yield break;
		}
		
		// Only one of the two bars is shown, matching the reward's drop type.
		if( ServerMgr.Instance.LoginBonusInfo.Reward.Type == DS_ServerClient.DropItemType.ITEM )
		{
			ItemData data = CreateRewardItemData( ServerMgr.Instance.LoginBonusInfo.Reward );
			
			m_petBar.gameObject.SetActive( false );
			m_itemBar.gameObject.SetActive( true );
			m_itemBar.SetItemData( data, true );
		}
		else if( ServerMgr.Instance.LoginBonusInfo.Reward.Type == DS_ServerClient.DropItemType.PET )
		{
			PetData data = PetData.Create( ServerMgr.Instance.LoginBonusInfo.Reward.Id );

			m_itemBar.gameObject.SetActive( false );
			m_petBar.gameObject.SetActive( true );
			m_petBar.SetPetData( data );			

			m_petBar.m_nameroot.SetActive( true );
		}

		SoundMgr.Instance.PlaySound( "Sound/UIEffect/B14-SE_UI_EnterStage" );

		m_rewardWindow.SetActive( true );
		
		DSUtil.AddEffect( gameObject, "Chest/FX_CHEST_02"  );

		yield return new WaitForSeconds( 0.3f );

		m_bRewardFinish = true;
	}

	private GameObject CreateRewardIcon( float x, float y, Login_Bonus_Data data, int count )
	{
		GameObject obj = (Instantiate( m_rewardIconPrefab ) as GameObject);
		
		obj.transform.parent = m_dayMapRoot.transform;
		obj.transform.localPosition = new Vector3( x, y );
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		
		UIRewardIcon icon = obj.GetComponent<UIRewardIcon>();
		if( null != icon )
			icon.SetData( data, count );

		return obj;
	}

	/// <summary>
	/// Resetting the tween puts it at its start. When bReset is false, tweenFactor 1 snaps it to
	/// the end pose instead.
	/// </summary>
	private GameObject CreateDayMapCheck( float x, float y, bool bReset )
	{
		GameObject obj = (Instantiate( m_dayCheckPrefab ) as GameObject);
		
		obj.transform.parent = m_dayMapRoot.transform;
		obj.transform.localPosition = new Vector3( x, y );
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;

		UITweener tw = obj.GetComponent<UITweener>();
		if( null != tw )
		{
			tw.ResetToBeginning();
			if( false == bReset )
				tw.tweenFactor = 1f;
		}

		return obj;
	}	

	private ItemData CreateRewardItemData( DS_ServerClient.DropItemEx aDropItem )
	{
		// The reward's Amount is passed as the last argument. Consumable items then have their
		// refine level forced to 0.
		ItemData clsData = ItemData.CreateItem( aDropItem.Id, 0, 1, 0, aDropItem.Amount );
		if( clsData.IsConsumeItem == true )
			clsData.RefineLevel = 0;
				
		return clsData;
	}

	void EventConfirmButtonClicked()
	{
		if( false == m_bRewardFinish )
			return ;

		if( ServerMgr.Instance.LoginBonusInfo != null && m_rewardWindow.activeSelf == false )
		{
			// Opens the web page for the current month's REWARD_URL, under the same conditions
			// that enable the button in Update.
			UIWebViewPage.Show( DSTableDB.Login_Bonus.rowsByMONTH[ ServerMgr.Instance.LoginBonusInfo.Month ].REWARD_URL ); 
		}
	}

	void CloseButtonClicked( GameObject aGameObject )
	{
		if( false == m_bRewardFinish )
			return ;

		// The action is chosen by the clicked object's name. Close hides this whole panel only
		// once the reward window is gone.
		if( "ButtonClose" == aGameObject.name )
		{
			if( m_rewardWindow.activeSelf == false )
			    gameObject.SetActive( false );
		}


		else if( "ButtonOk" == aGameObject.name )
		{ 
			// After the reward is dismissed, the bottom buttons refresh their item and pet
			// new-icons.
			m_rewardWindow.SetActive( false );
			UIBotButtons.UpdateNewIcon_Item();
			UIBotButtons.UpdateNewIcon_Pet();
		}
	}

	/// <summary>
	/// Does nothing if the resource fails to load. Otherwise the effect is centred on the parent at
	/// unit scale.
	/// </summary>
	private void AddEffect( string aFileName, GameObject aParentObject )
	{
		GameObject effect = Resources.Load( aFileName ) as GameObject;

		if( effect != null )
		{
			effect = Instantiate( effect ) as GameObject;
			effect.transform.Rotate( 0f, 0f, 0f );
			effect.transform.parent = aParentObject.transform;
			effect.transform.localScale = Vector3.one;
			effect.transform.localPosition = Vector3.zero;
		}
	}
		
	public void CheckStampAnimaionFinishCallBack()
	{
	}
}
