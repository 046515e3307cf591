/*
 * Runs a scripted tutorial over the dungeon screen from an XML file in which each node is a
 * command with up to three string parameters. RunScript resets the shared tutorial flags, loads
 * the script, records LABEL positions for jumps, and starts ExecuteLine, which runs commands in
 * order while m_state is Run. A command that needs time (fade, portrait, shake, timed wait) or an
 * outside event (click, swipe, skill use, object enable, tick) moves m_state off Run, which halts
 * the loop. Update advances the timed states back to Run, and the public CheckWait-style methods
 * resume on events. Permissions for skills, party, potions and buttons live on
 * UISystemPage.Instance.m_tutorial, and reaching End calls EndTutorial to hide the overlay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class UIStageChat : MonoBehaviour {

	/// <summary>
	/// Full-screen click catcher: SetCollider enables it in Full and Chat modes, a plain WAIT
	/// enables it for a click wait, and resuming any wait disables it.
	/// </summary>
	public BoxCollider m_collider;
	/// <summary>
	/// Turned on by WAITOBJ and by BLOCKINPUT ON, and off by input waits, FOCUSOBJ, RunScript and
	/// EndTutorial.
	/// </summary>
	public GameObject m_colliderwaitobj;
	/// <summary>
	/// Exactly one of these three mode roots is active after SetMode, or none in mode None.
	/// </summary>
	public GameObject m_fullmode;
	public GameObject m_chatmode;
	public GameObject m_instmode;

	/// <summary>
	/// Positioned every frame from m_fingerpos, which the latest instruction box, chat bubble or
	/// focus frame sets.
	/// </summary>
	public GameObject m_finger;
	public GameObject m_focus;
	public UITutorialArrow m_arrow;

	public GameObject m_insttext;
	public UISprite m_insttextbox;
	public UILabel m_insttext1;
	public UILabel m_insttext2;

	public UIPanel m_fade;
	public UITexture m_fadetexture;
	public UILabel m_chattitle;
	public UIGrid m_chatroot;

	public UITexture m_portrait;
	public UIPanel m_portraitpanel;
	public UILabel m_portraittext;

	/// <summary>
	/// Remaining shake seconds; the shake amplitude scales with this value, so it fades out
	/// linearly.
	/// </summary>
	float m_shaketime = 0.0f;
	float m_shakemultiplier = 1.0f;
	/// <summary>
	/// Set by SetFocus; while true and no focus object is tracked, Update rebuilds the four frame
	/// colliders around the focus sprite.
	/// </summary>
	bool m_focusenabled;

	UITutorial.Mode m_prevmode;
	public UITutorial.Mode m_curmode { get; set; }
	UITutorial.State m_state;

	/// <summary>
	/// Maps a LABEL's PARAM1 to that LABEL's index in m_script; only the first occurrence of a name
	/// is kept.
	/// </summary>
	Dictionary<string,int> m_labelindex = new Dictionary<string,int>();
	/// <summary>
	/// Duration in seconds for mode fades and portrait fades; SetMode replaces values that are not
	/// positive with 1.
	/// </summary>
	float m_fadetime = 1.0f;
	float m_curfade;
	/// <summary>
	/// Index of the next script line ExecuteLine will run.
	/// </summary>
	int m_curline;
	List<ScriptLine> m_script = new List<ScriptLine>();

	/// <summary>
	/// Tick number a WAIT TICK command waits for; CheckWaitTick compares incoming ticks against it.
	/// </summary>
	int m_waittick = 0;
	/// <summary>
	/// Most game-event waits set this true, while click, swipe, portrait, PREFAB and plain TIME
	/// waits set it false.
	/// </summary>
	public bool m_dungeonprocess { get; set; }
	float m_waittime =0;

	/// <summary>
	/// These four colliders form a frame around the focused rectangle, placed by
	/// UpdateFocusObjCollider.
	/// </summary>
	public BoxCollider m_collidertop;
	public BoxCollider m_colliderbottom;
	public BoxCollider m_colliderleft;
	public BoxCollider m_colliderright;

	/// <summary>
	/// Label to jump to once a timed or single-target skill wait ends; empty means continue at the
	/// next line.
	/// </summary>
	string m_timedskilllabel = string.Empty;

	public GameObject m_fxroot;


	// Use this for initialization
	void Awake () {
		// Hides the focus sprite and frame colliders before the first script runs.
		SetFocusObj(null);
		ClearChat();
		m_fade.alpha = 1.0f;
		m_fade.gameObject.SetActive(false);
		m_portraitpanel.alpha = 0.0f;
		m_portraittext.text = string.Empty;
		m_portrait.gameObject.SetActive(false);
		// The overlay stays inactive until Init or RunScript activates it again.
		this.gameObject.SetActive(false);

		m_chatleftprefab = Resources.Load("UI/prefab/TutorialChatLeft") as GameObject;
		m_chatrightprefab = Resources.Load("UI/prefab/TutorialChatRight") as GameObject;
	}

	// Update is called once per frame
	void Update () {

		// Applied every frame so a finger position set by any command takes effect without extra
		// calls.
		m_finger.transform.localPosition = m_fingerpos; 

		// A tracked object is followed every frame because it may move. A rectangle from a FOCUS
		// command only needs its frame colliders kept in place, and with no focus at all the frame
		// is hidden.
		if(m_focusobj != null)
		{
			UpdateFocusObj();
		}
		else
		{
			if(m_focusenabled)
			{
				UpdateFocusObjCollider();
			}
			else
			{
				m_colliderleft.gameObject.SetActive(false);
				m_colliderright.gameObject.SetActive(false);
				m_collidertop.gameObject.SetActive(false);
				m_colliderbottom.gameObject.SetActive(false);
			}
		}

		// ExecuteLine runs both before and after the timers, so a fade, shake or wait that
		// finishes this frame continues the script in the same frame instead of one frame later.
		ExecuteLine();

		// CompleteTutorial ends in EndTutorial, which sets Stop, so End is handled only once.
		if(m_state == UITutorial.State.End)
		{
			CompleteTutorial();
			return;
		}
		else if(m_state == UITutorial.State.FadeOut)
		{
			// The overlay alpha rises from 0 to 1 over m_fadetime. With m_fadetime 2, alpha is
			// 0.25 after 0.5 s; at 1 it clamps and the script resumes. The caller resets m_curfade
			// beforehand.
			m_curfade += Time.deltaTime;
			float alpha = m_curfade / m_fadetime;
			if(alpha >= 1.0f)
			{
				alpha = 1.0f;
				m_state = UITutorial.State.Run;
			}

			m_fade.alpha = alpha;
		}
		else if(m_state == UITutorial.State.FadeIn)
		{
			// The same timer in reverse: alpha falls from 1 to 0 and the script resumes at 0.
			m_curfade += Time.deltaTime;
			float alpha = 1.0f - m_curfade / m_fadetime;
			if(alpha <= 0.0f)
			{
				alpha = 0.0f;
				m_state = UITutorial.State.Run;
			}
			
			m_fade.alpha = alpha;
		}
		else if(m_state == UITutorial.State.ShowPortrait)
		{
			m_curfade += Time.deltaTime;
			float alpha = m_curfade / m_fadetime;
			if(alpha >= 1.0f)
			{
				alpha = 1.0f;
				m_state = UITutorial.State.Run;
			}
			
			m_portraitpanel.alpha = alpha;
		}
		else if(m_state == UITutorial.State.HidePortrait)
		{
			// On finishing, this also turns m_dungeonprocess back on after SetPortrait turned it
			// off.
			m_curfade += Time.deltaTime;
			float alpha = 1.0f - m_curfade / m_fadetime;
			if(alpha <= 0.0f)
			{
				alpha = 0.0f;
				m_state = UITutorial.State.Run;
				m_dungeonprocess = true;
			}
			
			m_portraitpanel.alpha = alpha;
		}
		else if(m_state == UITutorial.State.Shake)
		{
			m_shaketime -= Time.deltaTime;
			if(m_shaketime <= 0.0f)
			{
				m_shaketime = 0.0f;
				m_state = UITutorial.State.Run;
			}

			// The amplitude is remaining time × multiplier × 10, and the terrain gets one
			// hundredth of that. For example, 0.5 s left with multiplier 2 gives UI offsets in
			// 0..10 and terrain offsets in 0..0.1. On the last frame m_shaketime is already 0, so
			// all three transforms land back on their rest positions.
			float shakepos = m_shaketime * m_shakemultiplier * 10.0f;
			float shaketerrain = shakepos * 0.01f;

			this.gameObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(0.0f,shakepos),UnityEngine.Random.Range(0.0f,shakepos),-160.0f);
			UIDungeon.GetTransform.localPosition = new Vector3(UnityEngine.Random.Range(0.0f,shakepos),UnityEngine.Random.Range(0.0f,shakepos),0);
			Terrains.Instance.transform.localPosition = new Vector3(UnityEngine.Random.Range(0.0f,shaketerrain),UnityEngine.Random.Range(0.0f,shaketerrain),0.0f);
		}
		else if(m_state == UITutorial.State.WaitTime)
		{
			m_waittime -=Time.deltaTime;
			if(m_waittime<=0.0f)
			{
				m_waittime = 0.0f;
				m_state = UITutorial.State.Run;
			}
		}
		ExecuteLine();

		// Re-centres the two instruction labels every frame as well as in ShowInst, because label
		// heights can change after text is set. With heights 40 and 60, h is 50: the first label
		// sits at y 50 and the second at y 10, just below it. An empty label counts as height 0.
		int h1 = m_insttext1.text.Length > 0 ? m_insttext1.height : 0;
		int h2 = m_insttext2.text.Length > 0 ? m_insttext2.height : 0;
		int h = (h1 + h2) / 2; 

		m_insttext1.transform.localPosition = new Vector3(-m_insttext1.width/2, h,0.0f);
		m_insttext2.transform.localPosition = new Vector3(0, h - h1,0.0f);

		// Swipe waits start with m_swipeready false, and CheckWait ignores swipe completions until
		// the camera reports no direction once. That way a drag already under way when the wait
		// began cannot satisfy it.
		if(CameraController.Instance.MoveDir == InputDirection.None)
		{
			if(m_swipeready == false)
			{
				m_swipeready = true;
			}
		}
		
	}

	void ExecuteLine()
	{

		// Each command runs in turn until one of them moves m_state off Run. m_curline is still
		// incremented after that command, so resuming continues at the following line. Commands
		// with no branch here, LABEL included, are skipped.
		while(m_state == UITutorial.State.Run)
		{
			// Running past the last line ends the tutorial. An empty or failed load reaches this
			// on the first call.
			if(m_curline >= m_script.Count)
			{
				m_state = UITutorial.State.End;
				break;
			}

			if(m_script[m_curline].m_command == "MODE")
			{
				SetMode(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "TEXT")
			{
				Text(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "CHATLEFT")
			{
				AddChat(m_script[m_curline], 0);
			}
			else if(m_script[m_curline].m_command == "CHATRIGHT")
			{
				AddChat(m_script[m_curline], 1);
			}
			else if(m_script[m_curline].m_command == "PCHATLEFT")
			{
				AddPlayerChat(m_script[m_curline], 0);
			}
			else if(m_script[m_curline].m_command == "PCHATRIGHT")
			{
				AddPlayerChat(m_script[m_curline], 1);
			}
			else if(m_script[m_curline].m_command == "WAIT")
			{
				Wait(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "FOCUS")
			{
				Focus(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "SHAKE")
			{
				Shake(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "SKILL")
			{
				Skill(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "PARTY")
			{
				Party(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "POTION")
			{
				Potion(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "SWIPE")
			{
				Swipe(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "SKIP")
			{
				Skip(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "INVINCIBLE")
			{
				Invincible(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "ENEMYSKILLTEXT")
			{
				EnemySkillText(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "FOCUSOBJ")
			{
				FocusObj(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "WAITOBJ")
			{
				WaitObj(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "RETURN")
			{
				Return(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "CHAT")
			{
				ChatButton(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "DP")
			{
				DP(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "COLLIDER")
			{
				Collider(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "BGM")
			{
				Bgm(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "SOUND")
			{
				Sound(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "PORTRAIT")
			{
				Portrait(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "DUNGEON")
			{
				Dungeon(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "PREFAB")
			{
				Prefab(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "FORCECHAIN")
			{
				ForceChain(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "CHAIN100")
			{
				Chain100(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "COUNTER100")
			{
				Counter100(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "AUTO")
			{
				Auto(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "REDUCECOOLTURN")
			{
				ReduceCoolturn(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "FULLDP")
			{
				FullDP(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "GOTO")
			{
				// Goto points m_curline at the LABEL line, and the increment below then moves
				// execution to the line after it.
				Goto(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "GOTICK")
			{
				GoTick(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "UPDATEDUNGEONUI")
			{
				UpdateDungeonUI(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "BLOCKINPUT")
			{
				BlockInput(m_script[m_curline]);
			}
			else if(m_script[m_curline].m_command == "END")
			{
				m_state = UITutorial.State.End;
			}

			m_curline++;
		}

	}

	public void Init()
	{
		// Re-enables all 6 skill, 5 party and 5 potion slots and restores the default button flags
		// before a new script runs.
		for(int i=0;i<6;i++)
		{
			UISystemPage.Instance.m_tutorial.m_skillenable[i] = true;
		}

		for(int i=0;i<5;i++)
		{
			UISystemPage.Instance.m_tutorial.m_partyenable[i] = true; 
		}

		for(int i=0;i<5;i++)
		{
			UISystemPage.Instance.m_tutorial.m_potionenable[i] = true;
		}

		UISystemPage.Instance.m_tutorial.m_skipenable = true;
		UISystemPage.Instance.m_tutorial.m_swipeenable = true;
		UISystemPage.Instance.m_tutorial.m_invincible = false;
		UISystemPage.Instance.m_tutorial.m_return = true;
		UISystemPage.Instance.m_tutorial.m_dpgauge = true;
		UISystemPage.Instance.m_tutorial.m_forcechain = false;

		// Resetting both modes to None means the first MODE command sees no previous mode and
		// snaps the overlay alpha instead of fading.
		m_prevmode = m_curmode = UITutorial.Mode.None;
		m_dungeonprocess = true;
		ClearChat();
		SetFocus(false);
		SetArrow(UITutorial.State.Stop);
		HideInst();
		ClearText();
		m_fullmode.SetActive(false);
		m_chatmode.SetActive(false);
		m_instmode.SetActive(false);
		SetSkillEnable(0, true);
		SetPartyEnable(0, true);
		SetPotionEnable(0, true);
		m_finger.SetActive(false);
		// The overlay is active but transparent, and the portrait is active with panel alpha 0, so
		// later fades start from invisible.
		m_fade.alpha = 0.0f;
		m_fade.gameObject.SetActive(true);
		m_portraitpanel.alpha = 0.0f;
		m_portrait.gameObject.SetActive(true);
		m_portraittext.text = string.Empty;
		SetFocusObj(null);
		SetCollider();
		this.gameObject.SetActive(true);
	}

	public void EndTutorial()
	{
		// Hides every tutorial layer, restores the dungeon UI and status effects, and sets Stop.
		// After that IsRunning is false, and outside tutorial dungeons the Get*Enable checks
		// report every slot enabled.
		m_colliderwaitobj.SetActive(false);
		m_state = UITutorial.State.Stop;
		m_dungeonprocess = true;
		ClearChat();
		m_curmode = UITutorial.Mode.None;
		UIDungeon.ShowUI(true);
		this.gameObject.SetActive(false);
		m_fade.gameObject.SetActive(false);
		m_portrait.gameObject.SetActive(false);
		m_portraittext.text = string.Empty;

		if(DungeonManager.Instance!=null)
		{
			DungeonManager.Instance.ShowStatusFX(true);
		}
	}

	public void CompleteTutorial()
	{
		EndTutorial();
	}


	public void AbortTutorial()
	{
        // Returns early without ending anything while the PROLOGUE flag is false; only then does
        // aborting proceed to EndTutorial.
        if (PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE) == false)
        {
            return;
        }

		EndTutorial();
	}

	/// <summary>
	/// True in every state except Stop, including End and all waits.
	/// </summary>
	public bool IsRunning { 
		get
		{
			return m_state != UITutorial.State.Stop;
		}
	}

	/// <summary>
	/// Rebuilds m_script and m_labelindex from scratch. A missing asset leaves the script empty, so
	/// the tutorial ends on its first step.
	/// </summary>
	void LoadFromXml(string filename)
	{
		m_script.Clear();

		
		TextAsset asset = ResourceMgr.Instance.LoadData(filename, ResourceType.TUTORIAL_SCRIPT) as TextAsset;
		if(asset==null)
			return;
		XmlTextReader textReader = new XmlTextReader(new StringReader(asset.text));
		// A null resolver stops the reader from fetching external resources such as DTDs.
		textReader.XmlResolver = null;
		XmlDocument document = new XmlDocument();
		document.Load(textReader);
		XmlNode xmlRoot = null;
		// The XML declaration node is named "xml", so the first other top-level node is taken as
		// the script root.
		for(int i=0;i<document.ChildNodes.Count;++i)
		{
			if(document.ChildNodes[i].Name == "xml")
				continue;
			xmlRoot = document.ChildNodes[i];
			break;
		}


		m_labelindex.Clear();
		// linenumber equals the index the line gets in m_script, which is why Goto can assign it
		// directly to m_curline.
		int linenumber = 0;
		XmlNodeList nodeList = xmlRoot.ChildNodes;
		foreach(XmlNode node in nodeList)
		{
			ScriptLine line = new ScriptLine();
			line.LoadFromXml(node);

			m_script.Add(line);
			if(line.m_command == "LABEL")
			{
				if(!m_labelindex.ContainsKey(line.m_param1))
				{
					m_labelindex.Add(line.m_param1, linenumber);
				}
			}

			linenumber++;
		}

	}


	public void RunScript(string filename)
	{
		m_colliderwaitobj.SetActive(false);
		// Stop is set before Init so that no earlier wait is still in effect while the flags
		// reset.
		m_state = UITutorial.State.Stop;
		Init();

		// Init sets this true, and it is overwritten here so the script starts with the dungeon
		// held.
		m_dungeonprocess = false;

		LoadFromXml(filename);

		m_curline = 0;
		m_state = UITutorial.State.Run;

		this.gameObject.SetActive(true);

		// Calling Update directly runs the first commands now instead of on the next frame.
		Update();
	}

	IEnumerator SetDungeonUI()
	{
		// Waits two frames before refreshing the player, party, pet and item widgets, so the
		// refresh comes after the ShowUI(true) done when entering Inst mode.
		yield return null;
		yield return null;

		UIDungeon.SetPlayerUI(false, false, null,null,false);
		UIDungeon.UpdatePartyUI(false);
		UIDungeon.UpdatePetUI(false, false, false);
		UIDungeon.UpdateItemUI(true);
	}

	/// <summary>
	/// PARAM1 picks the mode. PARAM2 holds the fade time, except in CHAT mode, where PARAM2 is the
	/// title and PARAM3 the fade time. A fade time that is not positive or does not parse becomes 1
	/// s. FULL also reads PARAM3: WHITE gives a white overlay, and anything else gives black.
	/// </summary>
	void SetMode(ScriptLine line)
	{
		m_prevmode = m_curmode;

		if(line.m_param1 == "FULL")
		{
			m_curmode = UITutorial.Mode.Full;

			UIDungeon.ShowUI(false);
			ClearText();
			m_fullmode.SetActive(true);
			m_chatmode.SetActive(false);
			m_instmode.SetActive(false);

			m_fadetime = ParseFloat(line.m_param2, 0.0f);
			if(m_fadetime <= 0.0f)
				m_fadetime = 1.0f;
			if(line.m_param3 == "WHITE")
				m_fadetexture.color = Color.white;
			else
				m_fadetexture.color = Color.black;

			DungeonManager.Instance.ShowStatusFX(false);
		}
		else if(line.m_param1 == "CHAT")
		{
			m_curmode = UITutorial.Mode.Chat;

			ClearChat();
			UIDungeon.ShowUI(false);
			SetChatTitle( line.m_param2);
			m_fullmode.SetActive(false);
			m_chatmode.SetActive(true);
			m_instmode.SetActive(false);
			m_fadetime = ParseFloat(line.m_param3, 0.0f);
			if(m_fadetime <= 0.0f)
				m_fadetime = 1.0f;

			DungeonManager.Instance.ShowStatusFX(false);
		}
		else if(line.m_param1 == "INST")
		{
			m_curmode = UITutorial.Mode.Inst;

			UIDungeon.ShowUI(true);
			m_fullmode.SetActive(false);
			m_chatmode.SetActive(false);
			m_instmode.SetActive(true);

			m_fadetime = ParseFloat(line.m_param2, 0.0f);
			if(m_fadetime <= 0.0f)
				m_fadetime = 1.0f;

			DungeonManager.Instance.ShowStatusFX(true);
			
			StartCoroutine(SetDungeonUI());
		}
		else
		{
			m_curmode = UITutorial.Mode.None;

			UIDungeon.ShowUI(true);
			m_fullmode.SetActive(false);
			m_chatmode.SetActive(false);
			m_instmode.SetActive(false);
			m_fadetime = ParseFloat(line.m_param2, 0.0f);
			if(m_fadetime <= 0.0f)
				m_fadetime = 1.0f;

			DungeonManager.Instance.ShowStatusFX(true);
		}


		// Entering Full from Inst or Chat fades the overlay in (FadeOut raises alpha), while
		// entering from None or Full covers the screen at once. Leaving Full for Inst or Chat
		// fades it away, and leaving for None clears it at once. The fade states pause the script
		// until done.
		if(m_curmode == UITutorial.Mode.Full)
		{
			if(m_prevmode == UITutorial.Mode.Inst 
			   || m_prevmode == UITutorial.Mode.Chat)
			{
				m_curfade = 0.0f;
				m_state = UITutorial.State.FadeOut;
			}
			else
			{
				m_fade.alpha = 1.0f;
			}
		}
		else
		{
			if(m_prevmode == UITutorial.Mode.Full)
			{
				if(m_curmode == UITutorial.Mode.Inst 
				   || m_curmode == UITutorial.Mode.Chat)
				{
					m_curfade = 0.0f;
					m_state = UITutorial.State.FadeIn;
				}
				else
				{
					m_fade.alpha = 0.0f;
				}
			}
		}

		SetCollider();
	}	

	/// <summary>
	/// TEXT is placed according to the mode: a line of text in Full, a left chat bubble in Chat,
	/// and an instruction box in Inst. In mode None it does nothing.
	/// </summary>
	void Text(ScriptLine line)
	{
		if(m_curmode == UITutorial.Mode.Full)
		{
			AddText(line);
		}
		else if(m_curmode == UITutorial.Mode.Chat)
		{
			AddChat(line,0);
		}
		else if(m_curmode == UITutorial.Mode.Inst)
		{
			ShowInst(line);
		}

	}

	void Wait(ScriptLine line)
	{
		// These two defaults hold for every event wait; the branches below override them only
		// where input must be captured or the dungeon held.
		m_collider.enabled = false;
		m_dungeonprocess = true;
		if(line.m_param1 == "PARTY")
		{
			m_state = UITutorial.State.WaitParty;
		}
		else if(line.m_param1 == "PARTYATTACK")
		{
			m_state = UITutorial.State.WaitPartyAttack;
		}
		else if(line.m_param1 == "PLAYER")
		{
			m_state = UITutorial.State.WaitPlayer;
		}
		else if(line.m_param1 == "ENEMY")
		{
			m_state = UITutorial.State.WaitEnemy;
		}
		else if(line.m_param1 == "ENEMYATTACK")
		{
			m_state = UITutorial.State.WaitEnemyAttack;
		}
		else if(line.m_param1 == "ATTACK")
		{
			m_state = UITutorial.State.WaitAttack;
			m_colliderwaitobj.SetActive(false);
			UISystemPage.Instance.m_stagechatinputcollider.SetAttack();
		}
		else if(line.m_param1 == "AREAATTACK")
		{
			// The first matching CheckWait turns this into WaitAttack instead of resuming, so two
			// attack events are needed.
			m_state = UITutorial.State.WaitAreaAttack;
			m_colliderwaitobj.SetActive(false);
			UISystemPage.Instance.m_stagechatinputcollider.SetAttack();
		}
		else if(line.m_param1 == "SKILLREADY")
		{
			m_state = UITutorial.State.WaitSkillReady;
		}
		else if(line.m_param1 == "SKILLUSE")
		{
			m_colliderwaitobj.SetActive(false);
			m_state = UITutorial.State.WaitSkillUse;
			// Kept so that SetCancelSelectSingleTarget can jump to this label.
			m_timedskilllabel = line.m_param2;
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
		else if(line.m_param1 == "PUSHPET")
		{
			m_state = UITutorial.State.WaitPushPet;
			m_colliderwaitobj.SetActive(false);
			UISystemPage.Instance.m_stagechatinputcollider.SetSkill();
		}
		else if(line.m_param1 == "POTIONUSE")
		{
			m_state = UITutorial.State.WaitPotionUse;
			m_colliderwaitobj.SetActive(false);
			UISystemPage.Instance.m_stagechatinputcollider.SetPotion();
		}
		else if(line.m_param1 == "TRAP")
		{
			m_state = UITutorial.State.WaitTrap;
		}
		else if(line.m_param1 == "TRAPEVADE")
		{
			m_state = UITutorial.State.WaitTrapEvade;
		}
		else if(line.m_param1 == "SWIPELEFT")
		{
			m_colliderwaitobj.SetActive(false);
			m_state = UITutorial.State.WaitSwipeLeft;
			// Every swipe wait holds the dungeon, hides the input-blocking object, shows the
			// direction arrow and clears m_swipeready.
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
		else if(line.m_param1 == "SWIPERIGHT")
		{
			m_colliderwaitobj.SetActive(false);
			m_state = UITutorial.State.WaitSwipeRight;
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
		else if(line.m_param1 == "SWIPEUP")
		{
			m_colliderwaitobj.SetActive(false);
			m_state = UITutorial.State.WaitSwipeUp;
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
		else if(line.m_param1 == "SWIPEDOWN")
		{
			m_colliderwaitobj.SetActive(false);
			m_state = UITutorial.State.WaitSwipeDown;
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
		else if(line.m_param1 == "TICK")
		{
			m_state = UITutorial.State.WaitTick;
			// A PARAM2 that does not parse waits for tick 0.
			m_waittick = ParseInt(line.m_param2, 0);
		}
		else if(line.m_param1 == "CHEST")
		{
			m_state = UITutorial.State.WaitChest;
		}
		else if(line.m_param1 == "CHESTOPEN")
		{
			m_state = UITutorial.State.WaitChestOpen;
		}
		else if(line.m_param1 == "ALLGOLDTAKEN")
		{
			m_state = UITutorial.State.WaitAllGoldTaken;
		}
		else if(line.m_param1 == "ENCOUNTER")
		{
			m_state = UITutorial.State.WaitEncounter;
		}
		else if(line.m_param1 == "TURNSTART")
		{
			m_state = UITutorial.State.WaitTurnStart;
		}
		else if(line.m_param1 == "DUNGEONSTART")
		{
			m_state = UITutorial.State.WaitDungeonStart;
		}
		else if(line.m_param1 == "DUNGEONEND")
		{
			m_state = UITutorial.State.WaitDungeonEnd;
		}
		else if(line.m_param1 == "ITEMUPDATE")
		{
			m_state = UITutorial.State.WaitItemUpdate;
		}
		else if(line.m_param1 == "PETUPDATE")
		{
			m_state = UITutorial.State.WaitPetUpdate;
		}
		else if(line.m_param1 == "PETINFOPAGE2")
		{
			m_state = UITutorial.State.WaitPetInfoPage2;
		}
		else if(line.m_param1 == "INN")
		{
			m_state = UITutorial.State.WaitInn;
		}
		else if(line.m_param1 == "TIME")
		{
			m_state = UITutorial.State.WaitTime;
			m_waittime = ParseFloat(line.m_param2, 0.0f);
			// TIME holds the dungeon while it waits, whereas TIMEPROGRESS below keeps it running.
			m_dungeonprocess = false;
		}
		else if(line.m_param1 == "TIMEPROGRESS")
		{
			m_state = UITutorial.State.WaitTime;
			m_waittime = ParseFloat(line.m_param2, 0.0f);
		}
		else if(line.m_param1 == "COUNTERREADY")
		{
			m_state = UITutorial.State.WaitCounterSkillReady;
		}
		else if(line.m_param1 == "CHAINREADY")
		{
			m_state = UITutorial.State.WaitChainSkillReady;
		}
		else if(line.m_param1 == "TIMEDSKILLUSE")
		{
			m_colliderwaitobj.SetActive(false);
			m_state = UITutorial.State.WaitTimedSkillUse;
			m_timedskilllabel = line.m_param2;
			UISystemPage.Instance.m_stagechatinputcollider.SetSkill();
		}
		else
		{
			// Any other or empty PARAM1 becomes a click wait: the full-screen collider and the
			// finger are shown, and OnClick resumes the script.
			m_collider.enabled = true;
			m_dungeonprocess = false;
			m_state = UITutorial.State.WaitClick;
			m_finger.SetActive(true);
		}
	}

	float ParseFloat(string str, float def)
	{
		float ret = def;
		// TryParse sets ret to 0 on failure, so def has to be returned explicitly.
		if(float.TryParse(str, out ret))
			return ret;
		return def;
	}

	int ParseInt(string str, int def)
	{
		int ret = def;
		if(int.TryParse(str, out ret))
			return ret;
		return def;
	}

	void SetFocus(bool enable)
	{
		m_focusenabled = enable;
		m_focus.SetActive(enable);
	}

	/// <summary>
	/// PARAM1 and PARAM2 give the centre and PARAM3 the size, as either "w,h" or one number used
	/// for both. "300,80" gives 300×80, "200" gives 200×200, and an empty or bad value gives 150. A
	/// size that is not positive hides the focus.
	/// </summary>
	void Focus(ScriptLine line)
	{
		SetFocus(true);
		float x = ParseFloat(line.m_param1, 0.0f);
		float y = ParseFloat(line.m_param2, 0.0f);

		string[] strlist = line.m_param3.Split(',');
		int w = 150;
		int h = 150;
		if(strlist.Length==1)
		{
			w = h = ParseInt( strlist[0], 150);
		}
		else if(strlist.Length>1)
		{
			w = ParseInt(strlist[0], 150);
			h = ParseInt(strlist[1], 150);
		}
		if(w>0 && h>0)
		{
			SetFocus(true);

			m_focus.transform.localPosition = new Vector3(x, y, 0.0f);
			m_focus.GetComponent<UISprite>().width = w;
			m_focus.GetComponent<UISprite>().height = h;
		}
		else
		{
			SetFocus(false);
		}
	}

	void Shake(ScriptLine line)
	{
		// PARAM1 is the duration in seconds and PARAM2 the amplitude multiplier, which defaults to
		// 1. The script pauses until the shake ends.
		m_shaketime = ParseFloat(line.m_param1, 0.0f);
		m_shakemultiplier = ParseFloat(line.m_param2, 1.0f);
		m_state = UITutorial.State.Shake;
	}

	void Skill( ScriptLine line)
	{
		// Slot 0 addresses every slot, and 1 to 6 address single slots. Only the exact text "ON"
		// enables; any other value disables.
		int slot = ParseInt(line.m_param1, 0);
		bool enable = line.m_param2 == "ON";

		SetSkillEnable(slot, enable);
	}

	void Party( ScriptLine line)
	{
		int slot = ParseInt(line.m_param1, 0);
		bool enable = line.m_param2 == "ON";
		
		SetPartyEnable(slot, enable);
	}

	void Potion( ScriptLine line)
	{
		int slot = ParseInt(line.m_param1, 0);
		bool enable = line.m_param2 == "ON";
		
		SetPotionEnable(slot, enable);
	}

	void Skip( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_skipenable = line.m_param1 == "ON";
	}

	void Swipe( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_swipeenable = line.m_param1 == "ON";
	}

	void Invincible( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_invincible = line.m_param1 == "ON";
	}

	void Auto( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_autoenabled = line.m_param1 == "ON";
		UIDungeon.EnableAutoButton(UISystemPage.Instance.m_tutorial.m_autoenabled);
	}

	void Return( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_return = line.m_param1 == "ON";
		UIDungeon.ShowReturnButton(UISystemPage.Instance.m_tutorial.m_return);
	}

	void DP( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_dpgauge = line.m_param1 == "ON";
		UIDungeon.ShowDPButton(UISystemPage.Instance.m_tutorial.m_dpgauge);
	}

	void ForceChain( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_forcechain = line.m_param1 == "ON";
	}

	void Chain100( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_chain100 = line.m_param1 == "ON";
		// Turning this on also calls ReduceCool on the first equipped pet only.
		if( UISystemPage.Instance.m_tutorial.m_chain100 )
		{
			PlayerData.Instance.equippetlist[0].ReduceCool();
		}
	}

	void Counter100( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_counter100 = line.m_param1 == "ON";
	}

	void ChatButton( ScriptLine line)
	{
		UISystemPage.Instance.m_tutorial.m_chatbutton = line.m_param1 == "ON";
		UIDungeon.ShowChatButton(UISystemPage.Instance.m_tutorial.m_chatbutton);
	}

	/// <summary>
	/// Unknown values, including empty ones, reset the stage input collider to none.
	/// </summary>
	void Collider(ScriptLine line)
	{
		if(line.m_param1 == "ATTACK")
		{
			UISystemPage.Instance.m_stagechatinputcollider.SetAttack();
		}
		else if(line.m_param1 == "SKILL")
		{
			UISystemPage.Instance.m_stagechatinputcollider.SetSkill();
		}
		else if(line.m_param1 == "POTION")
		{
			UISystemPage.Instance.m_stagechatinputcollider.SetPotion();
		}
		else
		{
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
	}

	void Bgm(ScriptLine line)
	{
		SoundMgr.Instance.PlayBGM(line.m_param1);
	}

	void Sound(ScriptLine line)
	{
		SoundMgr.Instance.PlaySound(line.m_param1);
	}

	void Portrait(ScriptLine line)
	{
		SetPortrait(line.m_param1, line.m_param2, ParseFloat(line.m_param2,1.0f));
	}

	/// <summary>
	/// An empty name fades the portrait out. Otherwise the image is loaded into the texture, the
	/// name shown and the panel faded in over time seconds, with the dungeon held until
	/// HidePortrait finishes.
	/// </summary>
	void SetPortrait(string tex, string name, float time)
	{
		m_fadetime = time;
		m_curfade = 0;
		if(name == string.Empty)
		{
			m_state = UITutorial.State.HidePortrait;
		
		}
		else
		{
			

			m_portrait.enabled = false;
			ResourceMgr.Instance.LoadPetImage(tex, m_portrait);
			m_portraittext.text = name;
			m_state = UITutorial.State.ShowPortrait;
			m_dungeonprocess = false;
		}
	}

	void Dungeon(ScriptLine line)
	{
		m_dungeonprocess = line.m_param1 == "ON";
	}

	GameObject m_tutorialtextprefab;
	public float m_textY { get; set; }
	/// <summary>
	/// Removes every text object in full mode and restarts placement at y 200.
	/// </summary>
	void ClearText()
	{
		DSUtil.ClearChildrenImmediate(m_fullmode);
		m_textY = 200.0f;
	}

	void AddText(ScriptLine line)
	{
		if(m_tutorialtextprefab == null)
		{
			// The prefab is loaded only on first use and reused afterwards.
			m_tutorialtextprefab = Resources.Load("UI/Prefab/TutorialText") as GameObject;
		}

		if(m_tutorialtextprefab != null)
		{
			GameObject go = (GameObject)(GameObject.Instantiate(m_tutorialtextprefab));
			UITutorialText text = go.GetComponent<UITutorialText>();
			// PARAM1 is a format string that gets the player's name as {0}.
			text.SetText(string.Format(line.m_param1, PlayerData.Instance.m_name));
			text.transform.parent = m_fullmode.transform;
			text.transform.localScale = Vector3.one;
			text.transform.localPosition = new Vector3(0,m_textY,0.0f);
		}
	}

	GameObject m_chatleftprefab;
	GameObject m_chatrightprefab;

	void Prefab(ScriptLine line)
	{
		// The FX is created under m_fxroot at its origin and named after its resource path. The
		// dungeon is held whether or not the load succeeded.
		GameObject asset = ResourceMgr.Instance.LoadData(line.m_param1, ResourceType.FX) as GameObject;
		if (asset)
		{
			asset = (GameObject)Instantiate(asset);
			Transform trans = asset.transform;
			
			trans.parent = m_fxroot.transform;
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;
			
			asset.name = line.m_param1;
		}

		m_dungeonprocess = false;
	}

	void EnemySkillText(ScriptLine line)
	{
		int index = ParseInt(line.m_param1, 0);
		// An index with no enemy leaves the command without effect.
		Enemy e = EnemyLayer.Instance.GetEnemy(index);
		if(e!=null)
		{
			e.m_skilltext = line.m_param2;
		}
	}

	public Vector2 m_fingerpos { get; set; }
	public TutorialFocusObj m_focusobj { get; set; }
	void FocusObj(ScriptLine line)
	{
		// Takes the first TutorialFocusObj whose name equals PARAM1. If none matches, the state
		// stays Run and the script simply continues.
		TutorialFocusObj[] objs = DSUIRoot.Instance.gameObject.GetComponentsInChildren<TutorialFocusObj>();
		foreach(TutorialFocusObj obj in objs)
		{
			if(line.m_param1 == obj.m_name)
			{
				SetFocusObj(obj);

				// 여기서는 지금까지 생성된 오브젝트만 찾는다.
				m_state = UITutorial.State.WaitFocusObjClick;
				UISystemPage.Instance.m_stagechatinputcollider.SetNone();
				m_collider.enabled = false;
				m_dungeonprocess = true;
				break;
			}
		}

		m_colliderwaitobj.SetActive(false);
	}

	void WaitObj(ScriptLine line)
	{
		// The script waits until CheckWaitObjEnable reports an object with this name.
		m_state = UITutorial.State.WaitObjEnable;
		m_waitobj = line.m_param1;
		m_colliderwaitobj.SetActive(true);
	}



	void ReduceCoolturn(ScriptLine line)
	{
		foreach( PetData pd in PlayerData.Instance.EquipPet )
		{
			if( pd == null )
				continue;

			pd.ReduceCool();
		}
	}

	void FullDP(ScriptLine line)
	{
		PlayerData.Instance.m_dp = PlayerData.Instance.m_dpmax;
	}

	void Goto(ScriptLine line)
	{
		// An unknown label is ignored, and execution continues at the next line.
		if(m_labelindex.ContainsKey(line.m_param1))
		{
			m_curline = m_labelindex[line.m_param1];
		}
	}

	void GoTick(ScriptLine line)
	{
		// Uses int.Parse, so PARAM1 must be a valid integer or this throws.
		DungeonManager.Instance.m_currenttick = (DSInt)int.Parse(line.m_param1);
	}

	void UpdateDungeonUI(ScriptLine line)
	{
		bool activeturn = PlayerData.Instance.IsActiveTurn;
		UIDungeon.SetPlayerUI(activeturn, false, null,null,false);
		UIDungeon.UpdatePartyUI(activeturn);
		UIDungeon.UpdatePetUI(activeturn, false, false);
		UIDungeon.UpdateItemUI(true);
		UIDungeon.SetPVPEnemyUI(null);
		UIDungeon.UpdateEnemyPetUI(false, false);
	}

	void BlockInput(ScriptLine line)
	{
		m_colliderwaitobj.SetActive(line.m_param1 == "ON");
	}

	/// <summary>
	/// Clears the old frame and focus first. UpdateFocusObj then shows them again only if the new
	/// object has a BoxCollider.
	/// </summary>
	void SetFocusObj(TutorialFocusObj obj)
	{
		m_focusobj = obj;

		m_colliderleft.gameObject.SetActive(false);
		m_colliderright.gameObject.SetActive(false);
		m_collidertop.gameObject.SetActive(false);
		m_colliderbottom.gameObject.SetActive(false);
		SetFocus(false);

		UpdateFocusObj();
	}

	public TutorialFocusObj GetFocusObj()
	{
		return m_focusobj;
	}

	void UpdateFocusObj()
	{
		if(m_focusobj == null)
			return;
		BoxCollider col = m_focusobj.GetComponent<BoxCollider>();
		if(col==null)
			return;
		
		// Multiplying by worldToLocalMatrix converts the Vector3 as a direction with no
		// translation, so the dungeon UI position is subtracted first to get an offset in that
		// transform's local space.
		Vector3 center = UIDungeon.GetTransform.worldToLocalMatrix * (m_focusobj.transform.position - UIDungeon.GetTransform.position);
		center += col.center;
		
		SetFocus(true);
		m_focus.transform.localPosition = center;
		// The focus sprite is the collider size plus a 50-unit margin, so a 100×40 collider gives
		// a 150×90 sprite.
		m_focus.GetComponent<UISprite>().width = (int)(col.size.x+50);
		m_focus.GetComponent<UISprite>().height = (int)(col.size.y+50);
		UpdateFocusObjCollider();
	}

	void UpdateFocusObjCollider()
	{
		Vector3 pos = m_focus.transform.localPosition;
		// Removes the 50-unit margin again to get the inner rectangle. For a 150×90 sprite at
		// (10,20), the size is 100×40: left at x -40, right at x 60, top at y 40 and bottom at y
		// 0. The finger goes to the top-right corner (60,40).
		Vector3 size = new Vector3(m_focus.GetComponent<UISprite>().width-50, m_focus.GetComponent<UISprite>().height-50);
		m_colliderleft.gameObject.SetActive(true);
		m_colliderright.gameObject.SetActive(true);
		m_collidertop.gameObject.SetActive(true);
		m_colliderbottom.gameObject.SetActive(true);
		// Only the top and bottom bars are stretched to the rectangle width; the side bars keep
		// their scale and sit at y 0.
		m_collidertop.transform.localScale = new Vector3(size.x, 1, 1);
		m_colliderbottom.transform.localScale = new Vector3(size.x, 1, 1);
		m_colliderleft.transform.localPosition = new Vector3( pos.x-size.x/2, 0, 0);
		m_colliderright.transform.localPosition = new Vector3( pos.x+size.x/2, 0, 0);
		m_collidertop.transform.localPosition = new Vector3( pos.x, pos.y+size.y/2, 0);
		m_colliderbottom.transform.localPosition = new Vector3( pos.x, pos.y-size.y/2, 0);

		m_finger.SetActive(true);
		m_fingerpos = new Vector2(pos.x+(size.x/2),pos.y+(size.y/2));
	}

	void SetSkillEnable(int slot, bool enable)
	{
		// Slot numbers here are 1-based, with 0 meaning all, so slot 3 sets index 2. Numbers
		// outside 0..6 are ignored, while GetSkillEnable takes 0-based indices.
		if(slot < 0 || slot > 6)
			return;
		if(slot==0)
		{
			for(int i=0;i<6;i++)
			{
				UISystemPage.Instance.m_tutorial.m_skillenable[i] = enable;
			}
		}
		else
		{
			UISystemPage.Instance.m_tutorial.m_skillenable[slot-1] = enable;
		}
	}

	void SetPartyEnable(int slot, bool enable)
	{
		// Party slots use the same numbering over 5 entries: 0 means all, and 1..5 maps to index
		// slot-1.
		if(slot < 0 || slot > 5)
			return;
		if(slot==0)
		{
			for(int i=0;i<5;i++)
			{
				UISystemPage.Instance.m_tutorial.m_partyenable[i] = enable;
			}
		}
		else
		{
			UISystemPage.Instance.m_tutorial.m_partyenable[slot-1] = enable;
		}
	}

	void SetPotionEnable(int slot, bool enable)
	{
		// Potion slots use the same 0-means-all numbering as party slots.
		if(slot < 0 || slot > 5)
			return;
		if(slot==0)
		{
			for(int i=0;i<5;i++)
			{
				UISystemPage.Instance.m_tutorial.m_potionenable[i] = enable;
			}
		}
		else
		{
			UISystemPage.Instance.m_tutorial.m_potionenable[slot-1] = enable;
		}
	}


	void ShowInst(ScriptLine line)
	{
		// PARAM3 is "y,width,height", defaulting to 570×200, and the labels are 50 narrower than
		// the box. PARAM1 and PARAM2 are format strings that get the player's name as {0}.
		string[] strlist = line.m_param3.Split(',');
		float y = 0;
		float width = 570;
		float height = 200;
		
		if(strlist.Length<1)
		{
			m_insttext.SetActive(false);
		}
		else
		{
			y = ParseFloat(strlist[0], 0.0f);
			if(strlist.Length>1)
				width = ParseFloat(strlist[1], 570f);
			if(strlist.Length>2)
				height = ParseFloat(strlist[2], 200f);
	
			m_insttext1.width = (int)width-50;
			m_insttext2.width = (int)width-50;

			m_insttextbox.width = (int)width;
			m_insttextbox.height = (int)height;

			m_insttext.SetActive(true);
			m_insttext.transform.localPosition = new Vector3(0, y, 0);
			m_insttext1.text = string.Format(line.m_param1, PlayerData.Instance.m_name);
			m_insttext2.text = string.Format(line.m_param2, PlayerData.Instance.m_name);

			int h1 = m_insttext1.text.Length > 0 ? m_insttext1.height : 0;
			int h2 = m_insttext2.text.Length > 0 ? m_insttext2.height : 0;
			int h = (h1 + h2) / 2; 

			m_insttext1.transform.localPosition = new Vector3(-m_insttext1.width/2, h,0.0f);
			m_insttext2.transform.localPosition = new Vector3(0, h - h1,0.0f);

			// The finger sits near the box's lower right. With PARAM3 "100", width 570 and height
			// 200 put it at (270, 20).
			m_fingerpos = new Vector2(width/2-15, y-height+120);
		}

	}

	void HideInst()
	{
		m_insttext.SetActive(false);
	}

	float m_chaty;

	void ClearChat()
	{
		// Bubbles stack downward from y 0, so clearing restarts at the top.
		m_chaty = 0.0f;
		DSUtil.ClearChildrenImmediate(m_chatroot.gameObject);
	}

	void AddChat(ScriptLine line, int dir)
	{
		// At most five bubbles are shown; the sixth clears the stack first.
		if(m_chatroot.transform.childCount >= 5)
		{
			ClearChat();
		}

		UITutorialChat chat = null;
		if(dir == 0)
		{
			chat = ((GameObject)Instantiate(m_chatleftprefab)).GetComponent<UITutorialChat>();
		}
		else
		{
			chat = ((GameObject)Instantiate(m_chatrightprefab)).GetComponent<UITutorialChat>();
		}

		if(chat != null)
		{
			chat.SetChat(line.m_param1, line.m_param2, line.m_param3);
			// Each bubble takes 150 plus its text height, and a bubble that would pass y -800
			// clears the stack so it starts at the top. From -600 with text height 100, the bottom
			// would reach -850, so the stack clears and the bubble goes to 0, leaving m_chaty at
			// -250. The new bubble is not parented yet, so this clear keeps it.
			float chatheight = 150.0f + chat.m_text.height;
			if(m_chaty - chatheight < -800.0f)
			{
				ClearChat();
			}

			chat.transform.parent = m_chatroot.transform;
			chat.transform.localScale = Vector3.one;
			chat.transform.localPosition = new Vector3(0, m_chaty, 0.0f);
			// Named by its 1-based position among the shown bubbles.
			chat.gameObject.name = m_chatroot.transform.childCount.ToString();
			m_chaty -= chatheight;
			m_fingerpos = new Vector2(270, m_chaty + 400);
		}
	}

	void AddPlayerChat(ScriptLine line, int dir)
	{
		if(m_chatroot.transform.childCount >= 5)
		{
			ClearChat();
		}

		UITutorialChat chat = null;
		if(dir == 0)
		{
			chat = ((GameObject)Instantiate(m_chatleftprefab)).GetComponent<UITutorialChat>();
		}
		else
		{
			chat = ((GameObject)Instantiate(m_chatrightprefab)).GetComponent<UITutorialChat>();
		}

		if(chat != null)
		{
			// Gender 0 takes PARAM2 and any other value PARAM3; the speaker is passed as "PLAYER".
			string text = PlayerData.Instance.m_gender == 0 ? line.m_param2 : line.m_param3;
			chat.SetChat(line.m_param1, text, "PLAYER");
			float chatheight = 150.0f + chat.m_text.height;
			if(m_chaty - chatheight < -800.0f)
			{
				ClearChat();
			}

			chat.transform.parent = m_chatroot.transform;
			chat.transform.localScale = Vector3.one;
			chat.transform.localPosition = new Vector3(0, m_chaty, 0.0f);
			chat.gameObject.name = m_chatroot.transform.childCount.ToString();
			m_chaty -= chatheight;
			m_fingerpos = new Vector2(270, m_chaty + 400);
		}
	}


	void SetChatTitle(string text)
	{
		m_chattitle.text = string.Format(text, PlayerData.Instance.m_name);
	}

	void SetArrow(UITutorial.State state)
	{
		if(state == UITutorial.State.WaitSwipeLeft)
			m_arrow.SetArrow(InputDirection.LEFT);
		else if(state == UITutorial.State.WaitSwipeRight)
			m_arrow.SetArrow(InputDirection.RIGHT);
		else if(state == UITutorial.State.WaitSwipeUp)
			m_arrow.SetArrow(InputDirection.UP);
		else if(state == UITutorial.State.WaitSwipeDown)
			m_arrow.SetArrow(InputDirection.DOWN);
		else
			m_arrow.SetArrow(InputDirection.None);
	}

	/// <summary>
	/// Has an effect only during a click wait.
	/// </summary>
	void OnClick()
	{
		CheckWait(UITutorial.State.WaitClick);
	}

	/// <summary>
	/// Full and Chat modes capture screen clicks, while Inst and None let them through. In every
	/// mode the stage input collider is reset to none.
	/// </summary>
	void SetCollider()
	{
		if(m_curmode == UITutorial.Mode.Inst || m_curmode == UITutorial.Mode.None)
		{
			m_collider.enabled = false;
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
		else
		{
			m_collider.enabled = true;
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
		}
	}

	/// <summary>
	/// Receives the name of a clicked object. A name that differs from the focused object's is
	/// ignored; a match clears the focus and resumes a WaitFocusObjClick.
	/// </summary>
	public void CheckWait(string objname)
	{
		if(m_focusobj == null)
			return;
		if(m_focusobj.m_name != objname)
			return;
		SetFocusObj(null);
		CheckWait(UITutorial.State.WaitFocusObjClick);
	}

	string m_waitobj = string.Empty;
	public void CheckWaitObjEnable(string objname)
	{
		// Only the exact name given by WAITOBJ resumes the script, which then runs at once in this
		// call.
		if(m_state == UITutorial.State.WaitObjEnable && objname == m_waitobj)
		{
			m_state = UITutorial.State.Run;
			m_waitobj = string.Empty;
			ExecuteLine();
		}
	}

	public bool IsWaitSwipe 
	{ 
		get 
		{
			return m_state == UITutorial.State.WaitSwipeLeft 
				|| m_state == UITutorial.State.WaitSwipeRight
				|| m_state == UITutorial.State.WaitSwipeUp
				|| m_state == UITutorial.State.WaitSwipeDown;
		}
	}

	public bool IsWaitingTrap
	{
		get
		{
			return m_state == UITutorial.State.WaitTrap;
		}
	}

	bool m_swipeready = false;
	/// <summary>
	/// Events that do not match the current state are ignored. On a match the finger, focus,
	/// instruction box and arrow are hidden, input capture is cleared, and the script continues
	/// within this call.
	/// </summary>
	public void CheckWait(UITutorial.State state)
	{
		if(state == m_state)
		{
			if(state == UITutorial.State.WaitAreaAttack)
			{
				m_state = UITutorial.State.WaitAttack;
				return;
			}
			if( IsWaitSwipe)
			{
				if(m_swipeready==false)
					return;
				m_dungeonprocess = true;
			}
			// A completed timed-skill wait jumps to its stored label if that label exists, then
			// forgets the label.
			if(state == UITutorial.State.WaitTimedSkillUse)
			{
				if(m_labelindex.ContainsKey(m_timedskilllabel))
				{
					m_curline = m_labelindex[m_timedskilllabel];
				}
				m_timedskilllabel = string.Empty;
			}

			m_state = UITutorial.State.Run;
			
			m_finger.SetActive(false);
			SetFocus(false);
			HideInst();
			SetArrow(UITutorial.State.Stop);

			m_collider.enabled = false;
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
			ExecuteLine();
		}
	}

	/// <summary>
	/// On timeout the script continues at the line after the wait, without the jump.
	/// </summary>
	public void SkillTimeOut()
	{
		if(m_state == UITutorial.State.WaitTimedSkillUse)
		{
			m_state = UITutorial.State.Run;
			ExecuteLine();
		}
	}

	/// <summary>
	/// Jumps to the stored label when it exists and otherwise continues at the next line.
	/// </summary>
	public void UseTimedSkill()
	{
		if(m_state == UITutorial.State.WaitTimedSkillUse)
		{
			m_state = UITutorial.State.Run;
			UISystemPage.Instance.m_stagechatinputcollider.SetNone();
			if(m_labelindex.ContainsKey(m_timedskilllabel))
			{
				m_curline = m_labelindex[m_timedskilllabel];
			}
			ExecuteLine();
		}
	}

	public void CheckWaitTick(int tick)
	{
		// Only an exact tick match counts, and CheckWait further requires the state to be
		// WaitTick.
		if(m_waittick == tick)
		{
			CheckWait(UITutorial.State.WaitTick);
		}
	}

	public void SetWaitSingleTarget()
	{
		if(m_state == UITutorial.State.WaitSkillUse)
		{
			UISystemPage.Instance.m_stagechatinputcollider.SetAttack();
		}
	}

	/// <summary>
	/// During WaitSkillUse, cancelling a target returns input to the skill buttons. If the stored
	/// label exists, the script jumps there and resumes; otherwise it keeps waiting.
	/// </summary>
	public void SetCancelSelectSingleTarget()
	{
		if(m_state == UITutorial.State.WaitSkillUse)
		{
			UISystemPage.Instance.m_stagechatinputcollider.SetSkill();
			if(m_labelindex.ContainsKey(m_timedskilllabel))
			{
				m_curline = m_labelindex[m_timedskilllabel];
				m_state = UITutorial.State.Run;
				ExecuteLine();
			}
		}
	}

	public bool StateIs(UITutorial.State state)
	{
		return state == m_state;
	}

	/// <summary>
	/// False while the script waits for a skill, pet push, potion or timed skill; every other state
	/// allows attacks.
	/// </summary>
	public bool Attackable
	{
		get
		{
			return m_state != UITutorial.State.WaitSkillUse 
				&& m_state != UITutorial.State.WaitPushPet
				&& m_state != UITutorial.State.WaitPotionUse
				&& m_state != UITutorial.State.WaitTimedSkillUse;
		}
	}

	public bool IsWaitingAreaAttack
	{
		get
		{
			return m_state == UITutorial.State.WaitAreaAttack;
		}
	}

	public bool GetSkillEnable(int slot)
	{
		// Outside tutorial dungeons a stopped tutorial allows every slot; otherwise the 0-based
		// flag array decides.
		if(DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == UITutorial.State.Stop)
			return true;
		return UISystemPage.Instance.m_tutorial.m_skillenable[slot];
	}

	public bool GetPartyEnable(int slot)
	{
		if(DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == UITutorial.State.Stop)
			return true;
		return UISystemPage.Instance.m_tutorial.m_partyenable[slot];
	}

	public bool GetPotionEnable(int slot)
	{
		if(DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == UITutorial.State.Stop)
			return true;
		return UISystemPage.Instance.m_tutorial.m_potionenable[slot];
	}

	public bool GetFocusEnabled()
	{
		// A stopped tutorial never reports focus, whatever m_focusenabled holds.
		if(m_state == UITutorial.State.Stop)
			return false;
		return m_focusenabled;
	}

	private class ScriptLine
	{
		public string m_command;
		public string m_param1;
		public string m_param2;
		public string m_param3;
		
		/// <summary>
		/// Every node must carry all four attributes. Only COMMAND is trimmed, so parameter values
		/// keep their whitespace in comparisons such as "ON".
		/// </summary>
		public void LoadFromXml(XmlNode node)
		{
			m_command = node.Attributes["COMMAND"].Value.Trim();
			m_param1 = node.Attributes["PARAM1"].Value;
			m_param2 = node.Attributes["PARAM2"].Value;
			m_param3 = node.Attributes["PARAM3"].Value;
		}
	}
}
