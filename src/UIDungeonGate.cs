/*
 * Drives the dungeon world map page: it builds a zoomable, pannable map for the player's current
 * round from table data, places a button for each opened spot with a line to the spot it requires,
 * and opens the spot popup or party popup when a spot or stage is chosen. OnEnable decides what to
 * rebuild from the static m_update flag, which other pages and OnStartStage set and which OnEnable
 * resets to Update at its end. OnPress and OnDrag collect touches by touch ID, and Update turns
 * them each frame into pan speed and pinch zoom. Update eases m_currentpos and m_zoom toward their
 * targets and clamps them through AdjustPosZoom before moving m_controlanchor. Spot info, event
 * lists and raid state come from coroutines that update the popups and buttons when they return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

public class UIDungeonGate : MonoBehaviour
{
    public Transform	m_controlanchor;
	public Transform	m_pageroot;
	public Transform	m_cloudroot;
    private UITexture	m_map;
    
    
	/// <summary>
	/// Static, so the selection survives the page being disabled; SetSelectSpot keeps it in step
	/// with the m_spotselect marker and DungeonManager.LastSpotName.
	/// </summary>
	public static UISpotButton	m_selectedbutton = null;
    public float		        m_height { get; set; }
    public float		        m_width { get; set; }
    public GameObject	        m_spotselect;
    public bool			        m_newstage { get; set; }
    private bool		        m_openspot;

    /// <summary>
    /// Read by OnEnable to choose between reopening the spot popup (StageClear, RestoreSpotPopup),
    /// rebuilding the page (any other value but NoUpdate) or leaving the map as it is; OnEnable
    /// sets it back to Update when done.
    /// </summary>
    public static WorldmapUpdate 	m_update = WorldmapUpdate.Update;
    public static int				m_SelectedStageID = 0;

    private GameObject		        m_spotline;
    private GameObject		        m_spotbutton;
    public UIPartyPopup		        m_partypopup;
    public GameObject		        m_eventbutton;
	public GameObject				m_roundbutton;
	public GameObject				m_raidbutton;
	private GameObject				m_secondspot;
	public GameObject				m_raidend;
	public GameObject				m_newchapter;

	private static UIDungeonGate 	instance;
	public static UIDungeonGate 	Instance { get { return instance; } }

    /// <summary>
    /// Three positions in map units: m_targetpos is where the view is heading, m_currentpos eases
    /// toward it each frame, and m_center is m_currentpos clamped so the visible area stays inside
    /// the map.
    /// </summary>
    private Vector2	m_center = Vector2.zero;
    private Vector2	m_currentpos = Vector2.zero;
    private Vector2	m_targetpos = Vector2.zero;
    private Vector2	m_speed = Vector2.zero;
    /// <summary>
    /// Scale applied to m_controlanchor; Update moves it a seventh of the way toward m_targetzoom
    /// each frame, and AdjustPosZoom bounds both values.
    /// </summary>
    private float	m_zoom = 2.0f;
    private float	m_targetzoom = 2.0f;

    private List<UISpotButton>	    m_spotbuttonlist = new List<UISpotButton>();
    /// <summary>
    /// Set in Awake from the screen size so GetLocalPos can map screen pixels into a 640x960 layout
    /// whose origin is the screen centre.
    /// </summary>
    private Vector2			        m_inputoffset;
    private float			        m_inputscale;
    /// <summary>
    /// A tenth of the screen's limiting dimension; on a 1080x1920 screen, 1080/640 = 1.6875 is
    /// below 1920/960 = 2, so width limits and this becomes 108.
    /// </summary>
    public static float		        m_slicelength;

    /// <summary>
    /// Grows by the frame time in Update and is set to 0 when a spot popup opens.
    /// </summary>
    private float				    m_dblclicktimer = 999;


    /// <summary>
    /// One entry per touch that is currently pressed, keyed by UICamera touch ID; OnPress adds and
    /// removes entries, OnDrag fills them, and Update reads the deltas and zeroes them after each
    /// frame.
    /// </summary>
    private Dictionary<int, TouchInfo> m_touchlist = new Dictionary<int, TouchInfo>();
    public UIDungeonSpotPopup	    m_spotpopup;
    public GameObject			    m_roundroot;

    /// <summary>
    /// Per-touch state in layout units: pos is the latest position, delta the movement since Update
    /// last consumed it, and drag whether OnDrag has fired since then.
    /// </summary>
    private class TouchInfo
    {
        public Vector2	pos;
        public Vector2 delta;
        public bool drag;
    }



    private void Awake()
    {
        // Set before anything else so the static Instance property is usable as soon as the page
        // object wakes.
        instance = this;

        if(m_spotbutton == null)
        {
            // Prefabs are loaded only when no reference was assigned in the scene; AddSpotButton
            // and the line drawing clone these.
            m_spotbutton = Resources.Load("Dungeon/SpotButton") as GameObject;
        }

        if(m_spotline == null)
        {
            m_spotline = Resources.Load("Dungeon/SpotLine") as GameObject;
        }

		if( null == m_partypopup)			
		{
			GameObject obj = Resources.Load("Dungeon/PartyPopup") as GameObject;
			if( null != obj)
			{
				// The party popup is cloned under this page at z -100 so it draws in front of the
				// map, then hidden at the end of Awake until OpenPartyPopup shows it.
				m_partypopup = (Instantiate(obj) as GameObject).GetComponent<UIPartyPopup>();
				m_partypopup.transform.parent = this.transform;
				m_partypopup.transform.localPosition = new Vector3(0,0,-100);
				m_partypopup.transform.localScale = Vector3.one;
			}
		}

        // The smaller of the two ratios picks the limiting screen side, so the 640x960 layout fits
        // entirely on screen.
        m_inputscale = Mathf.Min((float)Screen.width / 640, (float)Screen.height / 960);
        m_inputoffset = new Vector2(Screen.width / 2f, Screen.height / 2f);

        m_slicelength = (((float)Screen.width / 640 > (float)Screen.height / 960) ? Screen.height : Screen.width) * 0.1f;

        m_partypopup.gameObject.SetActive(false);

		recurrTitleLabel = DSUtil.FindChild<UILabel>(this.gameObject, "titleText");

		bDungeonSpotPopup = false;
		m_selectedspot = null;
		// Starts with the spot popup hidden and no spot marked as open, so the first OnEnable does
		// not see a stale popup state.
		m_spotpopup.gameObject.SetActive(false);
	}

	/// <summary>
	/// True while the spot popup hides the round root and round button; set by DisableScreenInfo,
	/// cleared by EnableScreenInfo and by OnEnable.
	/// </summary>
	private bool bDungeonSpotPopup;
	private UISpotButton	m_selectedspot;
    private Round_Data		m_rounddata;
    /// <summary>
    /// Guards OnSpotButton against starting a second spot request while one is in flight; the
    /// OpenSpot coroutine clears it on both its success and failure paths.
    /// </summary>
    private bool			m_openingspot;
	public UIGrid						m_buttons;
	public GameObject	m_raidcountroot;
	public UILabel		m_raidcount;
	private UILabel recurrTitleLabel;

	public static string m_collectionstage = "0";

	private void OnEnable()
    {
        // Cleared on each enable so a stage start flag left over from a previous visit cannot
        // stick.
        m_starting = false;
        m_openingspot = false;
        DungeonManager.Instance.CheckDate();

		// Before the first login is complete none of the player or server state below can be used,
		// so the page stays as it is.
		if( ServerMgr.Instance == null || !ServerMgr.Instance.FirstLogin)
		{
			return;
		}

        // m_openspot still holds the value from the last visit here; when that visit opened a spot
        // and the page now returns to restore the spot popup, the tutorial check is skipped.
        if (m_openspot == false || (m_update != WorldmapUpdate.StageClear && m_update != WorldmapUpdate.RestoreSpotPopup))
        {
            PlayerData.Instance.CheckAllTutorial();
        }

        // Must come before SetPage below, which reads m_currentround after CheckRound has clamped
        // it to an unlocked round.
        CheckRound();

		if(SoundMgr.Instance != null && ServerMgr.Instance.FirstLogin)
			SoundMgr.Instance.PlayBGM("BGM_Town_01");
        UIFriendInfo.partyselect = false;
        m_touchlist.Clear();
        DungeonManager.Instance.m_dungeontype = DungeonType.Normal;
        DungeonManager.Instance.SendPetPowerUpReq();
        UIPartyFriendBar.m_showadvpoint = true;
        m_buttons.gameObject.SetActive(false);
        StartCoroutine(UpdateButtons());
        PlayerData.Instance.RequestPvpSummaryInfo();
        // Reset before the StageClear and RestoreSpotPopup branches, whose OpenSpot call sets it
        // true again only when a spot is actually selected.
        m_openspot = false;
        if (m_update == WorldmapUpdate.StageClear)
        {
            m_partypopup.gameObject.SetActive(false);
            // Reopens the popup for m_selectedspot, which is still set from the visit that started
            // the stage.
            OpenSpot();
            if (false == UISystemPage.Instance.m_tutorial.IsRunning)
            {
                m_spotpopup.ShowNewStageFX();
            }
        }
        else if (m_update == WorldmapUpdate.RestoreSpotPopup)
        {
            m_partypopup.gameObject.SetActive(false);
            OpenSpot();
        }
        else if (m_update != WorldmapUpdate.NoUpdate)
        {
            m_partypopup.gameObject.SetActive(false);
            // Cleared first so that only SetPage, through SetPageSpot, can choose the new
            // selection; the check below then snaps the view straight to it without easing.
            m_selectedbutton = null;
            m_spotselect.SetActive(false);
            if (PlayerData.Instance != null)
            {
                SetPage((int)PlayerData.Instance.m_currentround);
            }
            if (m_selectedbutton != null)
            {
                m_currentpos = m_targetpos = m_selectedbutton.transform.localPosition;
                m_spotselect.transform.localScale = new Vector3(1 / m_zoom, 1 / m_zoom, 1);
            }
            CreateClouds();
        }
        if (DungeonManager.Instance != null)
        {
            // Runs for every update mode, so the marker follows DungeonManager.LastSpotName even
            // when the page was not rebuilt.
            m_selectedbutton = FindSpotButton(DungeonManager.Instance.LastSpotName);
            SetSelectSpot(m_selectedbutton);

            if (DungeonManager.Instance.LastStage != null && !PlayerData.Instance.IsReviewReward)
            {
                // The review banner is shown right after the first clear of that stage (clear
                // count exactly 1), or on a later visit while the option flag is still set; the
                // flag is turned off so that path shows it once.
                if (DungeonManager.Instance.LastStage.NAME == "STAGE_T01_SPOT01_03" && PlayerData.Instance.GetStageClearInfo("STAGE_T01_SPOT01_03") == 1)
                {
					FoxPlugin.sendLtv(3171);
					StartCoroutine(ShowReviewBanner());
                }
                else if (PlayerData.Instance.GetStageClearInfo("STAGE_T01_SPOT01_03") >= 1 && OptionData.Instance.ShowReview)
                {
					OptionData.Instance.ShowReview = false;
					StartCoroutine(ShowReviewBanner());
                }
            }
            // Cleared so the review check above runs only for the stage just returned from.
            DungeonManager.Instance.LastStage = null;
        }

        // Places the anchor at once from the new position and zoom instead of waiting for the
        // first Update.
        AdjustPosZoom();
        m_controlanchor.localPosition = new Vector3(-m_center.x * m_zoom, -100 - m_center.y * m_zoom, 0);
        m_controlanchor.localScale = new Vector3(m_zoom, m_zoom, 1);

        UIBotButtons.UpdateNewIcon_Item();

        // A flag left by a failed dungeon run opens the failure web page once and is then cleared.
        if (DungeonManager.Instance.m_dungeonfailed)
        {
            UIWebViewPage.Show(DSTableDB.Url.rowsByID["DUNGEONFAILED"].URL);
            DungeonManager.Instance.m_dungeonfailed = false;
        }

		// All three pages are reset together, because OnStartStage sets all three to
		// RestoreSpotPopup together.
		m_update = WorldmapUpdate.Update;
		UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
		UIRaidSpotList.m_update = WorldmapUpdate.Update;
		m_collectionstage = "0";
		// If the page was left while the spot popup was up, the round root is shown again and the
		// popup hidden, unless the branches above have just reopened it.
		if( bDungeonSpotPopup)
		{
			m_roundroot.SetActive(true);
			m_spotpopup.gameObject.SetActive(false);
			bDungeonSpotPopup = false;
		}
		this.GetComponent<UIPage>().isReady = true;

    }


	IEnumerator ShowReviewBanner()
	{
		// No review banner is fetched while connected to the test server.
		if(ServerMgr.Instance.IsTestServer)
		{
			yield break;
		}
	    
		// The banner image is fetched from the patcher location joined with the file path from the
		// URL table's REVIEWBANNER row; a download error ends the coroutine with no dialog.
		string BannerFilePath = string.Format("{0}/{1}", UIBanner.PatcherPathURL, DSTableDB.Url.rowsByID["REVIEWBANNER"].URL);
		var BannerFileWWW = new WWW(BannerFilePath);
		yield return BannerFileWWW;
		if(BannerFileWWW.error != null)
		{
			yield break;
		}

		
		UISystemPage.Instance.DialogBanner.ShowDialog(BannerFileWWW.texture, UIDialog_Banner.Type.REVIEW_EVNET, -1);
    }


    /// <summary>
    /// True if any held touch has moved since the last frame; Update uses this to switch from
    /// inertial scrolling to following the fingers.
    /// </summary>
    private bool GetDrag()
    {
        foreach (KeyValuePair<int, TouchInfo> k in m_touchlist)
        {
            if (k.Value.drag)
            {
                return true;
            }
        }
        return false;
    }


	void Update()
	{
		m_dblclicktimer += Time.deltaTime;
		// The frame timer still advances, but panning and zooming freeze while a dialog or the
		// connecting indicator is showing.
		if(GALRALIX.UI.IsShowDialog() || GALRALIX.UI.IsShowConnecting())
		{
			return;
		}

        if (m_touchlist.Count > 0)
        {
            if (GetDrag())
            {
                // While a finger is dragging, the old inertial speed is dropped and rebuilt below
                // from this frame's deltas.
                m_speed = Vector2.zero;
            }
            int n = 0;
            // t1 refers to the same object as the first entry, whose delta is zeroed at the end of
            // the first pass, so delta1 keeps a copy for the pinch calculation on the second pass.
            TouchInfo t1 = new TouchInfo();
            TouchInfo t2;
            Vector2 delta1 = Vector2.zero;
            foreach (KeyValuePair<int, TouchInfo> i in m_touchlist)
            {
                n++;
                if (n == 1)
                {
                    t1 = i.Value;
                    delta1 = i.Value.delta;
                }
                if (GetDrag())
                {
                    // The pan speed is the average delta of all held touches, so two fingers
                    // moving together pan as fast as one.
                    m_speed += i.Value.delta / m_touchlist.Count;
                }
                if (n == 2)
                {
                    t2 = i.Value;
                    // dist1 is the current distance between the first two touches and dist2 their
                    // distance before this frame's movement; fingers that moved from 100 apart to
                    // 150 apart multiply the target zoom by 1.5.
                    Vector2 dist1 = t1.pos - t2.pos;
                    Vector2 dist2 = (t1.pos - delta1) - (t2.pos - t2.delta);
                    if (dist1.magnitude > 0 && dist2.magnitude > 0)
                    {
                        m_targetzoom *= dist1.magnitude / dist2.magnitude;
                    }
                }
                // Deltas and drag flags are consumed here, so each OnDrag movement is applied in
                // one frame only.
                i.Value.delta = Vector2.zero;
                i.Value.drag = false;
            }
        }

        if (m_speed.sqrMagnitude > 0.1f)
        {
            // Dividing by zoom turns screen-scale movement into map units, and the minus makes the
            // map follow the finger; the view centre is held 320/zoom from the sides and 380/zoom
            // from the bottom, 434/zoom from the top.
            m_currentpos -= m_speed / m_zoom;
            m_currentpos.x = Mathf.Clamp(m_currentpos.x, 320 / m_zoom, m_width - 320 / m_zoom);
            m_currentpos.y = Mathf.Clamp(m_currentpos.y, 380 / m_zoom, m_height - 434 / m_zoom);
            m_targetpos = m_currentpos;
            // Friction that scales with frame time: at 60 fps each frame removes a tenth of the
            // speed, and the motion stops once the squared speed falls to 0.1 or below.
            m_speed = m_speed - m_speed / 10 * Time.deltaTime * 60;
        }
        else
        {
            m_speed = Vector2.zero;
        }

        // During these two tutorial steps the view is pulled toward the tagged tutorial spot every
        // frame, overriding any pan.
        if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.SPOTOPEN && m_secondspot != null)
        {
            m_targetpos = m_secondspot.transform.localPosition;
        }
        if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.SPOTREWARD && m_secondspot != null)
        {
            m_targetpos = m_secondspot.transform.localPosition;
        }

        Vector2 moveto = m_targetpos - m_currentpos;
        // Eases a fifth of the remaining distance each frame; at a distance of 100 the view moves
        // 20, then 16, and so on.
        m_currentpos += moveto / 5;
        m_zoom += (m_targetzoom - m_zoom) / 7;

        AdjustPosZoom();

        if (m_selectedbutton != null)
        {
            // The marker is scaled by the inverse zoom so it keeps the same size on screen at any
            // zoom.
            m_spotselect.transform.localScale = new Vector3(1 / m_zoom, 1 / m_zoom, 1);
        }

        // The anchor is moved opposite to the centre, scaled by zoom, so m_center appears in the
        // middle of the view; the -100 shifts the whole map down by a fixed amount.
        m_controlanchor.localPosition = new Vector3(-m_center.x * m_zoom, -100 - m_center.y * m_zoom, 0);
        m_controlanchor.localScale = new Vector3(m_zoom, m_zoom, 1);

        if (m_selectedbutton != null)
        {
            Vector3 pos = m_selectedbutton.transform.position - DSUIRoot.Instance.transform.position;
            pos = DSUIRoot.Instance.transform.worldToLocalMatrix.MultiplyVector(pos);
        }
    }

    private void AdjustPosZoom()
    {
        // Skipped until SetPage has loaded a map, because the minimum zoom below divides by the
        // map size.
        if (m_width > 0 && m_height > 0 && m_zoom > 0)
        {
            // Zoom is kept within 1 to 2, but never so low that the map is narrower than 640 or
            // shorter than 750 units on screen; for a map 320 wide the floor is 2, and for one 250
            // wide it is 2.56, above the usual cap.
            m_targetzoom = Mathf.Max(Mathf.Max(Mathf.Clamp(m_targetzoom, 1, 2), 640 / m_width), 750 / m_height);
            m_zoom = Mathf.Max(Mathf.Max(Mathf.Clamp(m_zoom, 1, 2), 640 / m_width), 750 / m_height);
            // The fixed bounds of 160 and 190/217 are the view edges at zoom 2; m_center is then
            // clamped again with the bounds for the current zoom.
            m_targetpos.x = Mathf.Clamp(m_targetpos.x, 160, m_width - 160);
            m_targetpos.y = Mathf.Clamp(m_targetpos.y, 190, m_height - 217);
            m_currentpos.x = Mathf.Clamp(m_currentpos.x, 160, m_width - 160);
            m_currentpos.y = Mathf.Clamp(m_currentpos.y, 190, m_height - 217);
            m_center.x = Mathf.Clamp(m_currentpos.x, 320 / m_zoom, m_width - 320 / m_zoom);
            m_center.y = Mathf.Clamp(m_currentpos.y, 380 / m_zoom, m_height - 434 / m_zoom);
        }
    }

    public void SetCenter(Vector2 pos)
    {
        m_center = pos;
    }

    public void SetZoom(float zoom)
    {
        m_zoom = zoom;
    }

    public void SetPage(int round)
    {
		// Falls back to round 1 and writes that back into PlayerData when the requested round has
		// no table row; if round 1 is missing too, the page is left untouched.
		DSTableDB.Round.rowsByID.TryGetValue(round, out m_rounddata);
        if (m_rounddata == null)
        {
			DSTableDB.Round.rowsByID.TryGetValue(1, out m_rounddata);
            PlayerData.Instance.m_currentround = round = 1;
        }
        if (m_rounddata == null)
        {
            return;
        }

        // The page root holds the map and every spot button and line, so it is emptied before the
        // new round is built.
        DSUtil.ClearChildrenImmediate(m_pageroot.gameObject);
        m_map = NGUITools.AddWidget<UITexture>(m_pageroot.gameObject);
        m_map.name = "WorldMap";
		m_map.mainTexture = Resources.Load("Dungeon/worldmap/" + m_rounddata.WORLDMAP, typeof(Texture2D)) as Texture2D;
        // A bottom-left pivot at the local origin makes map coordinates run from (0,0) to
        // (m_width, m_height), the range that every clamp in this class uses.
        m_map.pivot = UIWidget.Pivot.BottomLeft;
        m_map.depth = -6;
        m_map.MakePixelPerfect();
        m_map.transform.localPosition = new Vector3(0, 0, 2);

        m_width = m_map.width;
        m_height = m_map.height;

        SetPageSpot(round);
    }

    private void SetPageSpot(int round)
    {
		// The title key is built from the current round as two digits, so round 3 reads
		// STR_TITLE_PLAY_TURN_03.
		string titleString = string.Format("STR_TITLE_PLAY_TURN_{0:D2}", (int)PlayerData.Instance.m_currentround);

		if( null != recurrTitleLabel)
		{
			recurrTitleLabel.text = DSUtil.OutputString( titleString, StringTableType.NORMAL);
		}

		// A fresh list replaces the old one, whose button objects were destroyed with the page
		// root in SetPage.
		m_spotbuttonlist = new List<UISpotButton>();

        if (DSTableDB.Spot.rowsByNAME.Count > 0)
        {
            Spot_Data startspot = null;

			foreach (KeyValuePair<string, Spot_Data> i in DSTableDB.Spot.rowsByNAME)
            {
				Spot_Data sd = i.Value;


				if( sd.ROUND != round)
					continue;

				UISpotButton b = AddSpotButton(sd);
                if (b != null)
                {
                    m_spotbuttonlist.Add(b);
                    // Remembers the player's last played spot as the default selection if it has a
                    // button on this round.
                    if (PlayerData.Instance.LastPlaySpot == sd)
                    {
                        startspot = sd;
                    }
                }

            }

            // A button tagged as the first tutorial spot overrides that default and is also
            // written into LastSpotName.
            TutorialFocusObj[] fobjectlist = m_pageroot.GetComponentsInChildren<TutorialFocusObj>();

            if (fobjectlist.Length > 0)
            {
                foreach (TutorialFocusObj fobject in fobjectlist)
                {
                    if (fobject.m_name == "FIRSTSPOT")
                    {
                        startspot = fobject.GetComponent<UISpotButton>().m_spotdata;
                        DungeonManager.Instance.LastSpotName = startspot.NAME;
                        break;
                    }
                }
            }

            // With no remembered spot, the last played spot is chosen, or failing that the spot
            // holding the round's start stage.
            if (DungeonManager.Instance.LastSpotName == string.Empty)
            {
                if (startspot != null)
                {
                    DungeonManager.Instance.LastSpotName = startspot.NAME;
                }
                else
                {
                    Spot_Data reqspot = GetRequireSpot(m_rounddata.START_STAGE);
                    if (reqspot != null)
                    {
                        DungeonManager.Instance.LastSpotName = reqspot.NAME;
                    }
                }
            }

            m_selectedbutton = FindSpotButton(DungeonManager.Instance.LastSpotName);
            SetSelectSpot(m_selectedbutton);
            if (m_selectedbutton != null)
            {
                // Only the target is set here, so the view eases to the selection in Update unless
                // the caller snaps m_currentpos itself.
                m_targetpos = m_selectedbutton.transform.localPosition;
            }
            AdjustPosZoom();
        }
    }

    private bool SpotContainsStage(Spot_Data spotdata, string stagename)
    {
        // True when the stage name appears in the spot's STAGE array.
        return System.Array.Exists(spotdata.STAGE,
          (x) =>
          {
              return (x == stagename);
          }
        );
    }

    /// <summary>
    /// Returns the first spot in the table whose stages include the given stage, across every
    /// round, or null when no spot has it.
    /// </summary>
    private Spot_Data GetRequireSpot(string requirestage)
    {
		foreach (KeyValuePair<string, Spot_Data> i in DSTableDB.Spot.rowsByNAME)
        {
			Spot_Data sd = i.Value;
            if (SpotContainsStage(sd, requirestage))
            {
                return sd;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches only the buttons built for the current page, so spots of other rounds or unopened
    /// spots give null.
    /// </summary>
    private UISpotButton FindSpotButton(string spotname)
    {
        foreach (UISpotButton i in m_spotbuttonlist)
        {
            if (i.m_spotdata.NAME == spotname)
            {
                return i;
            }
        }
        return null;
    }

	private UISpotButton AddSpotButton( Spot_Data spotdata)
    {
		// Spots at (0,0) have no map position and get no button.
		if( spotdata.COORDINATE_X == 0 && spotdata.COORDINATE_Y == 0)
            return null;

        // Only spots the player has opened get a button; others return null and are not added to
        // the page list.
        bool opened = PlayerData.Instance.IsOpenedSpot((int)spotdata.ID);
        if (opened)
        {
            // A line is drawn from the required spot only when this spot has a requirement other
            // than "0", is not the round's start spot, and the required spot is itself opened and
            // placed on the map.
            if (spotdata.REQUIRE_STAGE != "0" && !SpotContainsStage(spotdata, m_rounddata.START_STAGE))
            {
                Spot_Data reqspot = GetRequireSpot(spotdata.REQUIRE_STAGE);
                if (reqspot != null && PlayerData.Instance.IsOpenedSpot((int)reqspot.ID))
                {                    
					if( reqspot.COORDINATE_X != 0 || reqspot.COORDINATE_Y != 0)
					{
						// 선 연결
						GameObject line = Instantiate(m_spotline) as GameObject;
						if (line != null)
						{
							line.transform.parent = m_pageroot;
							line.GetComponent<UISpotLine>().SetSpotData(reqspot, spotdata);
						}
					}
                }
            }

            GameObject spotObj = Instantiate(m_spotbutton) as GameObject;
            if (spotObj != null)
            {
                spotObj.transform.parent = m_pageroot;
                UISpotButton spotbutton = spotObj.GetComponent<UISpotButton>();
                spotbutton.SetSpotData(spotdata);
                // Specific spots are tagged as tutorial focus targets; the second and sixth
                // tutorial spots both become m_secondspot, the one added later winning, which
                // Update then keeps the view on in those tutorial steps.
                if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.STAGE_ENTER && spotdata.NAME == "T01_SPOT_01")
                {
                    TutorialFocusObj to = spotbutton.gameObject.AddComponent<TutorialFocusObj>();
                    to.m_name = "FIRSTSPOT";
                    UISystemPage.Instance.m_tutorial.CheckWaitObjEnable("FIRSTSPOT");
                }
                else if (spotdata.NAME == "T01_SPOT_02")
                {
                    TutorialFocusObj to = spotbutton.gameObject.AddComponent<TutorialFocusObj>();
                    to.m_name = "SECONDSPOT";
                    UISystemPage.Instance.m_tutorial.CheckWaitObjEnable("SECONDSPOT");
                    m_secondspot = spotbutton.gameObject;
                }
                else if (spotdata.NAME == "T01_SPOT_06")
                {
                    TutorialFocusObj to = spotbutton.gameObject.AddComponent<TutorialFocusObj>();
                    to.m_name = "SPOT6";
                    UISystemPage.Instance.m_tutorial.CheckWaitObjEnable("SPOT6");
                    m_secondspot = spotbutton.gameObject;
                }
                return spotbutton;
            }
        }
        return null;
    }

    private void SetSelectSpot(UISpotButton selected)
    {
        m_selectedbutton = selected;
        if (m_selectedbutton != null)
        {
            // The marker sits 20 units above the button, and the choice is stored in LastSpotName
            // so later rebuilds select the same spot.
            m_spotselect.transform.localPosition = m_selectedbutton.transform.localPosition + new Vector3(0, 20, 0);
            m_spotselect.SetActive(true);
            DungeonManager.Instance.LastSpotName = selected.m_spotdata.NAME;
        }
        else
        {
            m_spotselect.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the error string for any result but SUCCESS and returns whether the caller should go
    /// on.
    /// </summary>
    private bool CheckPacketResult(ContentsErrorCode aResult)
    {
        if (aResult != ContentsErrorCode.SUCCESS)
        {
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OuputShareErrorString(aResult), true);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Hides the round controls while the spot popup is open; the grid is repositioned because a
    /// child changed visibility.
    /// </summary>
    private void DisableScreenInfo()
    {
        m_roundroot.SetActive(false);
        m_roundbutton.SetActive(false);
        m_buttons.Reposition();
		bDungeonSpotPopup = true;
	}

	private void UpdateNewChapter()
	{
		// Looks through rounds 1 to StageRound; the new chapter mark shows if any of them has a
		// start stage not yet cleared, and rounds missing from the table are skipped.
		for( int i = 0; i < PlayerData.Instance.StageRound; ++i)
		{
			Round_Data roundData = null;
			if( DSTableDB.Round.rowsByID.TryGetValue( i + 1, out roundData))
			{
	            if (PlayerData.Instance.GetStageClearInfo(roundData.START_STAGE) <= 0)
		        {
			        m_newchapter.SetActive(true);
					return;
				}
			}
		}

        m_newchapter.SetActive(false);
	}

	private void EnableScreenInfo()
    {
        m_roundroot.SetActive(true);
		// The round button appears only once more than one round is unlocked.
		m_roundbutton.SetActive( PlayerData.Instance.StageRound > 1);

		UpdateNewChapter();
		bDungeonSpotPopup = false;
    }

    public void OnSpotButton(UISpotButton selected)
    {
        // Taps are ignored while a dialog or the connecting indicator is up, or while another spot
        // request is still in flight.
        if (GALRALIX.UI.IsShowAnyDialog() || GALRALIX.UI.IsShowConnecting())
        {
            return;
        }

        if (m_openingspot)
        {
            return;
        }
        m_openingspot = true;

		m_selectedspot = selected;
		OpenSpot();
	}

	private void OpenSpot()
	{
		if( m_selectedspot == null)
			return;

		if( m_selectedspot.m_spotdata == null)
			return;

		m_openspot = true;
		StartCoroutine(OpenSpot((int)m_selectedspot.m_spotdata.ID));
	}

	/// <summary>
	/// Waits for the server's spot info, then drops the result if none came back or if it is for a
	/// spot other than spotid; only a matching reply selects the spot and opens the popup.
	/// </summary>
	private IEnumerator OpenSpot( int spotid)
	{
		SpotInfo spotinfo = new SpotInfo();

		yield return StartCoroutine(DungeonManager.Instance.GetSpotInfo((int)m_selectedspot.m_spotdata.ID,
			(x) =>
			{
				spotinfo = x;
			}
		));

		if( spotinfo == null || spotinfo.SpotId != spotid)
		{
			m_openingspot = false;
			yield break;
		}

        DungeonManager.Instance.LastStage = null;
        SetSelectSpot(m_selectedspot);
        m_spotpopup.DestroyStageClearPath();
        m_spotpopup.SetSpotData(m_selectedspot.m_spotdata, spotinfo);
        m_spotpopup.gameObject.SetActive(true);
        UISystemPage.Instance.BotButtons.SetActive(false);
        DisableScreenInfo();
        m_dblclicktimer = 0f;
        // The tutorial check runs again only when no tutorial is currently active.
        if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
        {
            PlayerData.Instance.CheckAllTutorial();
        }
        m_openingspot = false;
    }

    /// <summary>
    /// Converts screen pixels into the centred 640x960 layout; with a 1080x1920 screen the scale is
    /// 1.6875 and the offset (540, 960), so a touch at (1080, 960) becomes (320, 0).
    /// </summary>
    public Vector2 GetLocalPos(Vector2 pos)
    {
        return (pos - m_inputoffset) / m_inputscale;
    }

    public Vector2 GetLocalDelta(Vector2 delta)
    {
        return delta / m_inputscale;
    }

    void OnPress(bool down)
    {
        if (down)
        {
            TouchInfo ti = new TouchInfo();
            ti.pos = GetLocalPos(UICamera.currentTouch.pos);
            ti.delta = GetLocalDelta(UICamera.currentTouch.delta);
            // Each press must be paired with a release; Dictionary.Add requires the touch ID not
            // to be present already.
            m_touchlist.Add(UICamera.currentTouchID, ti);
        }
        else
        {
            m_touchlist.Remove(UICamera.currentTouchID);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (GALRALIX.UI.IsShowAnyDialog() || GALRALIX.UI.IsShowConnecting())
        {
            return;
        }

        // While the tutorial waits for a tap on a focus object, drags are ignored so the map
        // cannot be moved away from it.
        if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.WaitFocusObjClick))
        {
            return;
        }

        TouchInfo ti;
        // Movements from touches that were never registered by OnPress are ignored.
        if (m_touchlist.TryGetValue(UICamera.currentTouchID, out ti))
        {
            ti.pos = GetLocalPos(UICamera.currentTouch.pos);
            ti.delta = GetLocalDelta(UICamera.currentTouch.delta);
            ti.drag = true;
        }
    }

    void OnScroll(float delta)
    {
        if (GALRALIX.UI.IsShowAnyDialog() || GALRALIX.UI.IsShowConnecting())
        {
            return;
        }

        if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.WaitFocusObjClick))
        {
            return;
        }
        // Each wheel step moves the target zoom by 0.2 in its direction; AdjustPosZoom keeps the
        // result within bounds.
        m_targetzoom += (delta >= 0 ? 0.2f : -0.2f);
    }

    void OnClick()
    {
        if (GALRALIX.UI.IsShowAnyDialog() || GALRALIX.UI.IsShowConnecting())
        {
            return;
        }

        // A click with no touch still held, as after a release has already removed its entry,
        // clears the selection and hides the marker.
        if (m_touchlist.Count == 0)
        {
            m_selectedbutton = null;
            m_spotselect.SetActive(false);
        }
    }

    public void OpenPartyPopup(Stage_Data stagedata)
    {

        m_spotpopup.gameObject.SetActive(false);
        m_partypopup.SetStage(stagedata);
        m_partypopup.gameObject.SetActive(true);
    }

    public void ClosePartyPopup()
    {
        m_spotpopup.gameObject.SetActive(true);
        // Going back to the spot popup keeps the bottom buttons hidden, as they are while the spot
        // popup is open.
        UISystemPage.Instance.BotButtons.SetActive(false);
        m_partypopup.gameObject.SetActive(false);
    }

    public void CheckRound()
    {
		// StageRound is held between 1 and 20 and the current round between 1 and StageRound; with
		// StageRound 0 and current round 5, both become 1.
		PlayerData.Instance.StageRound = (short)Mathf.Clamp(PlayerData.Instance.StageRound, 1, 20);
        PlayerData.Instance.m_currentround = (DSInt)Mathf.Clamp((int)PlayerData.Instance.m_currentround, 1, PlayerData.Instance.StageRound);
    }
	public void UpdateRaidCount( int count)
	{
		// The raid end mark shows while the raid is closed, and the count area only when count is
		// above zero.
		m_raidend.SetActive( ! DungeonManager.IsRaidOpen);

		m_raidcountroot.SetActive( count > 0);
		UILabelFormat.Format( m_raidcount, count);
	}
    IEnumerator UpdateButtons()
    {
        // Buttons stay hidden until the event list returns; then the event button shows only if
        // there are event dungeons, and the raid count starts at 0.
        yield return StartCoroutine(DungeonManager.Instance.RequestEventList());
		m_eventbutton.SetActive(DungeonManager.Instance.m_eventdungeonmap.Count > 0);
		m_roundbutton.SetActive( PlayerData.Instance.StageRound > 1);
		UpdateNewChapter();

		m_raidbutton.SetActive( true);
		DungeonManager.UpdateRaidInfo();
		UpdateRaidCount( 0);
		if( DungeonManager.IsRaidOpen)
		{
			// The world map entry request is sent only while the raid is open and with no reply
			// handler here.
			EnterWorldMapReqPacket req = new EnterWorldMapReqPacket();
			GALRALIX.Server.Send( req, null);
		}

		// The grid is shown and laid out last, after every button has its final visibility.
		m_buttons.gameObject.SetActive(true);
        m_buttons.Reposition();   
    }
    
    IEnumerator OpenEvent()
    {
        yield return StartCoroutine(DungeonManager.Instance.RequestEventList());
        // With no events left, the button is removed and a notice shown instead of opening the
        // event page.
        if (DungeonManager.Instance.m_eventdungeonmap.Count > 0)
        {
            UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
            GALRALIX.UI.PushPage("DungeonGate_Event");
        }
        else
        {
            m_eventbutton.SetActive(false);
            m_buttons.Reposition();
			GALRALIX.UI.ShowDialog( UIDialog.Type.OK, DSUtil.OutputString( "STR_UI_CAUTION_EVENTSPOTEMPTY", StringTableType.UI), true);
        }
    }

    IEnumerator OpenRaid()
    {
        yield return StartCoroutine(DungeonManager.Instance.RequestEventList());
        // Without a raid connection, this call only starts connecting, unless a connection is
        // already showing as in progress, and opens no page; with one, it opens the raid page
        // while the raid is open and the ranking page otherwise.
        if(ServerMgr_Raid.Instance.IsConnected)
        {
            if(DungeonManager.IsRaidOpen)
            {
                GALRALIX.UI.PushPage("Raid");
            }
            else
            {
                UIRaidRanking.m_update = true;
                GALRALIX.UI.PushPage("Raid_Ranking");
            }
        }
        else
        {            
            if(GALRALIX.UI.IsShowConnecting() == false)
            {
                ServerMgr_Raid.Instance.Connection();
            }
        }
    }

    void OnClickEvent()
    {
        StartCoroutine(OpenEvent());
    }
    void OnClickRaid()
    {
        StartCoroutine(OpenRaid());
    }

    private void CreateClouds()
    {
        // Old clouds are removed first so each rebuild leaves exactly ten; none are made if the
        // prefab fails to load.
        DSUtil.ClearChildrenImmediate(m_cloudroot.gameObject);
        GameObject original = Resources.Load("Dungeon/cloud") as GameObject;

        for (int i = 0; i < 10; ++i)
        {
            if (original != null)
            {
                UICloud cloud = (Instantiate(original) as GameObject).GetComponent<UICloud>();
                cloud.transform.parent = m_cloudroot.transform;
                cloud.transform.localScale = Vector3.one;
                cloud.SetCloud();
            }
        }
    }

	private void OnSpotPopupClose()
	{
		// Reverses OpenSpot: hides the popup, brings back the bottom buttons and the round
		// controls, and rechecks the new chapter mark.
		m_spotpopup.OnClose();
		m_spotpopup.gameObject.SetActive(false);
		UISystemPage.Instance.BotButtons.SetActive(true);
		EnableScreenInfo();
	}

	/// <summary>
	/// Static flag that every exit path of OnStartStage clears, and that OnEnable also clears.
	/// </summary>
	public static bool m_starting = false;
	private void OnStartStage()
    {
        if (UIDungeonSpotPopup.m_currentStageData == null)
        {
            m_starting = false;
            return;
        }

        // Too little stamina starts the recovery flow instead of the stage.
        if (UIDungeonSpotPopup.m_currentStageData.STAMINA_COST > PlayerData.Instance.m_Stamina)
        {
            StartCoroutine(PlayerData.RecoveryStamina());
            m_starting = false;
            return;
        }

        // All three pages are set to RestoreSpotPopup while the inventory checks run, so if either
        // check stops the start, the flags stay set and the next OnEnable reopens the spot popup.
        m_update = WorldmapUpdate.RestoreSpotPopup;
        UIDungeonGateEvent.m_update = WorldmapUpdate.RestoreSpotPopup;
		UIRaidSpotList.m_update = WorldmapUpdate.RestoreSpotPopup;
		if (PlayerData.Instance.ItemInventoryExpansionCommon() == false)
        {
            m_starting = false;
            return;
        }
        if (PlayerData.Instance.PetInventoryExpansionCommon() == false)
        {
            m_starting = false;
            return;
        }

        // Both checks passed, so the flags go back to Update before the party popup opens for the
        // chosen stage.
        m_update = WorldmapUpdate.Update;
        UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
		UIRaidSpotList.m_update = WorldmapUpdate.Update;
		
        OpenPartyPopup(UIDungeonSpotPopup.m_currentStageData);
        m_starting = false;
    }
}
