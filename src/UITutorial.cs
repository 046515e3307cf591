/*
 * Plays scripted tutorials by reading a list of command lines from an XML asset and stepping
 * through them, driving overlay modes, chat bubbles, instruction boxes, focus highlights, fades
 * and gameplay permission flags. RunScript resets everything through Init, loads the lines and
 * labels, then parks in WaitOffer; Update and ExecuteLine run commands until one sets a waiting or
 * timed state. Timed states are advanced by Update itself, while event waits are released from
 * outside through CheckWait, CheckWaitTick, CheckWaitObjEnable, UseTimedSkill and similar calls,
 * most of which also forward to the stage chat instance on UISystemPage. Other gameplay code
 * queries the Get* methods, which fall back to permissive defaults when no script is running.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using DS_ServerClient;

public class UITutorial : MonoBehaviour
{
	/// <summary>
	/// One script step: a command word plus up to three string parameters whose meaning depends on
	/// the command.
	/// </summary>
	class ScriptLine
	{
		public string m_command;
		public string m_param1;
		public string m_param2;
		public string m_param3;

		public ScriptLine()
		{
		}

		/// <summary>
		/// Every element must carry all four attributes, or reading Value throws. Only the command
		/// is trimmed, so parameters compared against words like "ON" must match exactly.
		/// </summary>
		public void LoadFromXml(XmlNode node)
		{
			m_command = node.Attributes["COMMAND"].Value.Trim();
			m_param1 = node.Attributes["PARAM1"].Value;
			m_param2 = node.Attributes["PARAM2"].Value;
			m_param3 = node.Attributes["PARAM3"].Value;
		}
	}

	/// <summary>
	/// Which overlay is active: Full shows text over the fade panel, Chat shows bubbles, Inst shows
	/// an instruction box over the live dungeon UI, None shows no overlay.
	/// </summary>
	public enum Mode
	{
		None,
		Full,
		Chat,
		Inst
	}

	/// <summary>
	/// Run lets ExecuteLine keep consuming lines and End makes Update complete the tutorial.
	/// FadeIn, FadeOut, ShowPortrait, HidePortrait, Shake and WaitTime are counted down by Update.
	/// The other Wait states end only through the CheckWait family or the skill callbacks.
	/// </summary>
	public enum State
	{
		Stop,
		Run,
		FadeIn,
		FadeOut,
		WaitClick,
		WaitTick,
		WaitTime,
		WaitEncounter,
		WaitTurnStart,
		WaitPlayer,
		WaitEnemy,
		WaitEnemyAttack,
		WaitParty,
		WaitAttack,
		WaitAreaAttack,
		WaitPartyAttack,
		WaitSkillReady,
		WaitSkillUse,
		WaitPushPet,
		WaitPotionUse,
		WaitTrap,
		WaitTrapEvade,
		WaitSwipeLeft,
		WaitSwipeRight,
		WaitSwipeUp,
		WaitSwipeDown,
		WaitChest,
		WaitChestOpen,
		WaitAllGoldTaken,
		WaitFocusObjClick,
		WaitObjEnable,
		WaitDungeonStart,
		WaitDungeonEnd,
		WaitItemUpdate,
		WaitPetUpdate,
		WaitPetInfoPage2,
		WaitInn,
		WaitOffer,
		Shake,
		ShowPortrait,
		HidePortrait,
		WaitCounterSkillReady,
		WaitChainSkillReady,
		WaitTimedSkillUse,
		End
	}

	/// <summary>
	/// Mode before the most recent MODE command; SetMode compares it with the new mode to decide
	/// whether to fade.
	/// </summary>
	private	Mode		m_prevmode;

	public	Mode		m_curmode { get; set; }
	private	State		m_state;
	/// <summary>
	/// Tick number a WAIT TICK line waits for; CheckWaitTick compares incoming ticks against it.
	/// </summary>
	private	int			m_waittick;
	private	float		m_waittime;

	/// <summary>
	/// Full-screen click blocker; a click on it resolves a WaitClick. SetMode enables it for Full
	/// and Chat modes, and Wait disables it except for click waits.
	/// </summary>
	public	BoxCollider	m_collider;
	/// <summary>
	/// Input blocker shown by WAITOBJ and by BLOCKINPUT ON; most other waits, FOCUSOBJ, RunScript
	/// and EndTutorial hide it.
	/// </summary>
	public	GameObject	m_colliderwaitobj;

	public	GameObject	m_fullmode;
	public	GameObject	m_chatmode;
	public	GameObject	m_instmode;

	public	GameObject	m_finger;
	public	GameObject	m_focus;
	public	UITutorialArrow	m_arrow;

	public	GameObject	m_insttext;
	public	UISprite	m_insttextbox;
	public	UILabel		m_insttext1;
	public	UILabel		m_insttext2;

	public	UIPanel		m_fade;
	public	UITexture	m_fadetexture;
	public	UILabel		m_chattitle;
	public	UIGrid		m_chatroot;

	public	UITexture	m_portrait;
	public	UIPanel		m_portraitpanel;
	public	UILabel		m_portraittext;
	private	float		m_shaketime;
	/// <summary>
	/// Scales the shake amplitude; SHAKE sets it from its second parameter, defaulting to 1.
	/// </summary>
	private	float		m_shakemultiplier	= 1.0f;

	/// <summary>
	/// Per-slot permissions, indexed from zero here. Script lines number slots from 1, and slot 0
	/// means every slot.
	/// </summary>
	public	bool[]		m_skillenable		= new bool[6];
	public	bool[]		m_partyenable		= new bool[5];
	public	bool[]		m_potionenable 		= new bool[5];
			/// <summary>
			/// True while the focus highlight is shown; Update then rebuilds the four blocking
			/// colliders around it every frame.
			/// </summary>
			bool		m_focusenabled;
	public	bool		m_dungeonprocess;
	public	bool		m_skipenable;
	public	bool		m_swipeenable;
	public	bool		m_invincible;
	public bool			m_autoenabled 		= true;

	public	bool		m_return;
	public  bool		m_chatbutton;
	public	bool		m_dpgauge;
	public	bool		m_forcechain;
	public	bool		m_chain100;
	public	bool		m_counter100;

	public	bool PrologueCompleted {
		get { return m_prologuecompleted; }
		set { m_prologuecompleted = value; }
	}

	private	bool		m_prologuecompleted;

	/// <summary>
	/// Name of the focus target, kept so UpdateFocusObj can find the object again if the reference
	/// is lost or points at a differently named object.
	/// </summary>
	private	string		m_focusobjname;

	public	BoxCollider	m_collidertop;
	public	BoxCollider	m_colliderbottom;
	public	BoxCollider	m_colliderleft;
	public	BoxCollider	m_colliderright;
	public	TutorialFocusObj	m_focusobj { get; set; }
	public	UITexture[]	m_collidertexture;
	public Vector2 m_fingerpos { get; set; }

	/// <summary>
	/// Maps each LABEL's first parameter to its line index. Only the first occurrence of a name is
	/// kept.
	/// </summary>
	private	Dictionary<string, int> m_labelindex = new Dictionary<string, int>();
	private	List<ScriptLine> m_script = new List<ScriptLine>();

	/// <summary>
	/// Object name that CheckWaitObjEnable must receive to end a WaitObjEnable.
	/// </summary>
	private	string	m_waitobj	= string.Empty;

	/// <summary>
	/// Duration in seconds of the current fade or portrait transition; SetMode replaces
	/// non-positive values with 1.
	/// </summary>
	private	float	m_fadetime	= 1.0f;

	/// <summary>
	/// Label to jump to when a skill-use wait resolves; empty or unknown labels mean no jump.
	/// </summary>
	private	string	m_timedskilllabel;


	public GameObject		m_fxroot;
	private	GameObject		m_chatleftprefab;
	private	GameObject		m_chatrightprefab;

	/// <summary>
	/// Seconds accumulated by the fade and portrait states; alpha is derived as this divided by
	/// m_fadetime.
	/// </summary>
	private float m_curfade;

	public GameObject m_waitingoffer;
	/// <summary>
	/// Countdown in seconds while in WaitOffer; when it drops below zero the start packet is sent
	/// again.
	/// </summary>
	private float m_waitingoffertimer;

	/// <summary>
	/// Index of the next script line; ExecuteLine increments it after each command, including
	/// jumps.
	/// </summary>
	private int m_curline;
	/// <summary>
	/// Cleared when a swipe wait starts and set again once the camera reports no movement, so
	/// CheckWait ignores a swipe that was already in progress when the wait began.
	/// </summary>
	private bool m_swipeready;

	/// <summary>
	/// Sets first-load defaults and hides every overlay. Unlike Init, it leaves the return and DP
	/// buttons off, and it caches the left and right chat bubble prefabs that AddChat and
	/// AddPlayerChat instantiate.
	/// </summary>
	void Awake()
	{
		for (int i = 0; i < 6; i++)
			m_skillenable[i] = true;
		for (int i = 0; i < 5; i++)
			m_partyenable[i] = true;
		for (int i = 0; i < 5; i++)
			m_potionenable[i] = true;

		m_skipenable = true;
		m_swipeenable = true;
		m_dungeonprocess = true;
		m_invincible = false;
		m_autoenabled = true;
		m_return = false;
		m_dpgauge = false;
		m_forcechain = false;
		m_chain100 = false;
		m_counter100 = false;

		SetFocusObj(null);

		ClearChat();

		m_fade.alpha = 1.0f;
		m_fade.gameObject.SetActive(false);

		m_portraitpanel.alpha = 0.0f;
		m_portraittext.text = string.Empty;
		m_portrait.gameObject.SetActive(false);

		// Deactivating the object stops Update until Init or RunScript turns it on again.
		gameObject.SetActive(false);

		m_chatleftprefab = Resources.Load("UI/prefab/TutorialChatLeft") as GameObject;
		m_chatrightprefab = Resources.Load("UI/prefab/TutorialChatRight") as GameObject;
	}

	/// <summary>
	/// Per-frame driver. It keeps the offer indicator and packet retry up to date, places the
	/// finger, tracks the focus object, runs pending lines, advances any timed state, then runs
	/// lines again. The second pass lets a fade or timer that finished this frame continue the
	/// script without losing a frame.
	/// </summary>
	void Update()
	{
		if (m_waitingoffer != null) {
			m_waitingoffer.SetActive(m_state == State.WaitOffer);
		}

		if (m_state == State.WaitOffer) {
			m_waitingoffertimer -= Time.deltaTime;
			// The retry applies only to tutorial types after RevivePotion in enum order. Each send
			// rearms the timer to 5 seconds, so the request repeats every 5 seconds while the
			// offer wait lasts.
			if (m_type > TutorialType.RevivePotion && m_waitingoffertimer < 0) {
				SendStartTutorialPacket(m_type);
			}
		}

		m_finger.transform.localPosition = m_fingerpos;

		UpdateFocusObj();

		if (m_focusenabled)
		{
			UpdateFocusObjCollider();
		}
		else if (m_focusobj == null)
		{
			m_colliderleft.gameObject.SetActive(false);
			m_colliderright.gameObject.SetActive(false);
			m_collidertop.gameObject.SetActive(false);
			m_colliderbottom.gameObject.SetActive(false);
		}

		ExecuteLine();

		// Completion happens here rather than inside ExecuteLine, and the early return skips the
		// text layout below for this frame.
		if (m_state == State.End)
		{
			CompleteTutorial();
			return;
		}
		else if (m_state == State.FadeOut)
		{
			// The fade panel becomes opaque over m_fadetime; for example, with a fade time of 2
			// and 0.5 seconds elapsed, alpha is 0.25.
			m_curfade += Time.deltaTime;
			float alpha = m_curfade / m_fadetime;
			if (alpha >= 1.0f)
			{
				alpha = 1.0f;
				m_state = State.Run;
			}
			m_fade.alpha = alpha;
		}
		else if (m_state == State.FadeIn)
		{
			m_curfade += Time.deltaTime;
			// Mirror of the fade out: with a fade time of 2 and 1.5 seconds elapsed, alpha is
			// 0.25.
			float alpha = 1.0f - (m_curfade / m_fadetime);
			if(alpha <= 0.0f)
			{
				alpha = 0.0f;
				m_state = State.Run;
			}
			m_fade.alpha = alpha;
		}
		else if (m_state == State.ShowPortrait)
		{
			m_curfade += Time.deltaTime;
			float alpha = m_curfade / m_fadetime;
			if (alpha >= 1.0f)
			{
				alpha = 1.0f;
				m_state = State.Run;
			}
			m_portraitpanel.alpha = alpha;
		}
		else if (m_state == State.HidePortrait)
		{
			m_curfade += Time.deltaTime;
			float alpha = 1.0f - (m_curfade / m_fadetime);
			if (alpha <= 0.0f)
			{
				alpha = 0.0f;
				m_state = State.Run;
				// Finishing the portrait hide is what resumes dungeon processing, which
				// SetPortrait paused when the portrait was shown.
				m_dungeonprocess = true;
			}
			m_portraitpanel.alpha = alpha;
		}
		else if (m_state == State.Shake)
		{
			m_shaketime -= Time.deltaTime;
			if (m_shaketime <= 0.0f)
			{
				m_shaketime = 0.0f;
				m_state = State.Run;
			}
			// The amplitude shrinks linearly as the shake time runs out. With 0.5 seconds left and
			// multiplier 1, UI offsets fall in [0, 5] and terrain offsets in [0, 0.05].
			float offsetX = m_shaketime * m_shakemultiplier * 10.0f;
			float terrainoffsetX = offsetX * 0.01f;
			// The z value of -160 is restored on every shake frame.
			transform.localPosition = new Vector3(UnityEngine.Random.Range(0, offsetX), UnityEngine.Random.Range(0, offsetX), -160.0f);
			UIDungeon.GetTransform.localPosition = new Vector3(UnityEngine.Random.Range(0, offsetX), UnityEngine.Random.Range(0, offsetX), 0.0f);
			Terrains.Instance.transform.localPosition = new Vector3(UnityEngine.Random.Range(0, terrainoffsetX), UnityEngine.Random.Range(0, terrainoffsetX), 0.0f);
		}
		else if (m_state == State.WaitTime)
		{
			m_waittime -= Time.deltaTime;
			if (m_waittime <= 0.0f)
			{
				m_waittime = 0.0f;
				m_state = State.Run;
			}
		}

		// Second pass, so a timed state that just returned to Run continues in the same frame.
		ExecuteLine();

		// Centres the two instruction labels vertically. With heights 40 and 30, ypos is 35: the
		// first label sits at 35 and the second at -5. An empty label contributes no height.
		int h0 = m_insttext1.text.Length > 0 ? m_insttext1.height : 0;
		int h1 = m_insttext2.text.Length > 0 ? m_insttext2.height : 0;
		int ypos = (h0 + h1) / 2;
		m_insttext1.transform.localPosition = new Vector3(-m_insttext1.width/2, ypos, 0);
		m_insttext2.transform.localPosition = new Vector3(0, ypos - h0, 0);

		// Arms swipe detection once no camera swipe is in progress.
		if (CameraController.Instance.MoveDir == InputDirection.None && !m_swipeready) {
			m_swipeready = true;
		}
	}

	public TutorialType m_type { get; set; }
	/// <summary>
	/// True only when both this tutorial and the stage chat allow dungeon processing; the setter
	/// writes the same value to both.
	/// </summary>
	public bool DungeonProcess
	{
		get { return m_dungeonprocess && UISystemPage.Instance.m_stagechat.m_dungeonprocess; }
		set { m_dungeonprocess = UISystemPage.Instance.m_stagechat.m_dungeonprocess = value; }
	}

	/// <summary>
	/// Dispatches lines while the state is Run. A command that starts a wait, fade, shake or
	/// portrait changes the state, so the loop stops after the increment and m_curline already
	/// points past that command. Unrecognised commands, including LABEL, do nothing and fall
	/// through to the next line.
	/// </summary>
	void ExecuteLine()
	{
		while(m_state == State.Run)
		{
			// Running off the end of the script behaves like END.
			if (m_curline >= m_script.Count)
			{
				m_state = State.End;
				break;
			}
			else if (m_script[m_curline].m_command == "MODE")
			{
				SetMode(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "TEXT")
			{
				Text(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "CHATLEFT")
			{
				AddChat(m_script[m_curline], 0);
			}
			else if (m_script[m_curline].m_command == "CHATRIGHT")
			{
				AddChat(m_script[m_curline], 1);
			}
			else if (m_script[m_curline].m_command == "PCHATLEFT")
			{
				AddPlayerChat(m_script[m_curline], 0);
			}
			else if (m_script[m_curline].m_command == "PCHATRIGHT")
			{
				AddPlayerChat(m_script[m_curline], 1);
			}
			else if (m_script[m_curline].m_command == "WAIT")
			{
				Wait(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "FOCUS")
			{
				Focus(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "SHAKE")
			{
				Shake(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "SKILL")
			{
				Skill(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "PARTY")
			{
				Party(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "POTION")
			{
				Potion(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "SWIPE")
			{
				Swipe(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "SKIP")
			{
				Skip(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "INVINCIBLE")
			{
				Invincible(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "ENEMYSKILLTEXT")
			{
				EnemySkillText(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "FOCUSOBJ")
			{
				FocusObj(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "WAITOBJ")
			{
				WaitObj(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "RETURN")
			{
				Return(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "CHAT")
			{
				ChatButton(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "DP")
			{
				DP(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "COLLIDER")
			{
				Collider(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "BGM")
			{
				Bgm(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "SOUND")
			{
				Sound(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "PORTRAIT")
			{
				Portrait(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "DUNGEON")
			{
				Dungeon(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "PREFAB")
			{
				Prefab(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "FORCECHAIN")
			{
				ForceChain(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "CHAIN100")
			{
				Chain100(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "COUNTER100")
			{
				Counter100(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "AUTO")
			{
				Auto(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "SHOWOFFER")
			{
				ShowOffer(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "REDUCECOOLTURN")
			{
				ReduceCoolturn(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "FULLDP")
			{
				FullDP(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "GOTO")
			{
				// Goto sets m_curline to the LABEL line itself; the increment below then continues
				// with the line after that label.
				Goto(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "GOTICK")
			{
				GoTick(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "UPDATEDUNGEONUI") {
				UpdateDungeonUI(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "BLOCKINPUT") {
				BlockInput(m_script[m_curline]);
			}
			else if (m_script[m_curline].m_command == "END")
			{
				m_state = State.End;
			}
			m_curline++;
		}
	}

	/// <summary>
	/// Restores every permission and overlay to its start-of-script default. The return button and
	/// DP gauge start enabled here, and m_type is cleared. The fade panel is activated but fully
	/// transparent, so SetMode decides what it shows.
	/// </summary>
	public void Init()
	{
		// Clears any offer list left over from a previous run.
		UISystemPage.Instance.m_offerdlg.m_offerlist = null;

		m_type = TutorialType.None;

		for (int i = 0; i < 6; i++)
			m_skillenable[i] = true;
		for (int i = 0; i < 5; i++)
			m_partyenable[i] = true;
		for (int i = 0; i < 5; i++)
			m_potionenable[i] = true;
		m_skipenable = true;
		m_swipeenable = true;
		m_invincible = false;
		m_autoenabled = true;
		m_return = true;
		m_dpgauge = true;
		m_forcechain = false;
		m_chain100 = false;
		m_counter100 = false;

		m_prevmode = m_curmode = Mode.None;
		m_dungeonprocess = true;

		ClearChat();

		SetFocus(false);

		SetArrow(State.Stop);

		HideInst();
		ClearText();

		SetSkillEnable(0, true);
		SetPartyEnable(0, true);
		SetPotionEnable(0, true);

		m_finger.SetActive(false);

		m_fade.alpha = 0.0f;
		m_fade.gameObject.SetActive(true);

		m_portraitpanel.alpha = 0.0f;
		m_portrait.gameObject.SetActive(true);
		m_portraittext.text = string.Empty;

		SetFocusObj(null);

		SetCollider();

		gameObject.SetActive(true);

	}

	/// <summary>
	/// Stops the script and restores normal dungeon UI and status effects. Hiding the tutorial
	/// object stops Update from running it.
	/// </summary>
	private void EndTutorial()
	{
		m_colliderwaitobj.SetActive(false);
		m_state = State.Stop;
		m_dungeonprocess = true;
		m_autoenabled = true;

		ClearChat();

		m_curmode = Mode.None;

		UIDungeon.ShowUI(true);

		gameObject.SetActive(false);
		m_fade.gameObject.SetActive(false);
		m_portrait.gameObject.SetActive(false);
		m_portraittext.text = string.Empty;

		m_type = TutorialType.None;

		if (DungeonManager.Instance != null) {
			DungeonManager.Instance.ShowStatusFX(true);
		}
	}

	/// <summary>
	/// Completion is reported only when a table-driven type was set; scripts started by file name
	/// alone leave m_type at None.
	/// </summary>
	public void CompleteTutorial()
	{
		if (m_type != TutorialType.None) {
			PlayerData.Instance.TutorialComplete(m_type);
		}

		EndTutorial();
	}

	/// <summary>
	/// Ends the tutorial only if the prologue tutorial flag is set; otherwise the call does nothing
	/// and the script keeps running.
	/// </summary>
	public void AbortTutorial()
	{
		if (PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE)) {
			EndTutorial();
		}
	}

	/// <summary>
	/// End still counts as running until the next Update turns it into Stop.
	/// </summary>
	public bool IsRunning
	{
		get { return m_state != State.Stop; }
	}

	/// <summary>
	/// Clears the previous script first, so a failed load leaves no stale lines. The root is the
	/// first top-level node not named "xml", which skips the declaration. Every child of the root
	/// becomes one line at its position index, and resolvers are nulled so external entities are
	/// not fetched.
	/// </summary>
	private bool LoadFromXml(string filename)
	{
		m_script.Clear();
		TextAsset asset = ResourceMgr.Instance.LoadData(filename, ResourceType.TUTORIAL_SCRIPT) as TextAsset;
		if (asset == null)
		{
			return false;
		}
		XmlTextReader xmlreader = new XmlTextReader(new StringReader(asset.text));
		xmlreader.XmlResolver = null;
		XmlDocument xmldata = new XmlDocument();
		xmldata.XmlResolver = null;
		xmldata.Load(xmlreader);
		XmlNode root = null;
		for (int i = 0; i < xmldata.ChildNodes.Count; i++)
		{
			if (xmldata.ChildNodes[i].Name != "xml")
			{
				root = xmldata.ChildNodes[i];
				break;
			}
		}

		m_labelindex.Clear();
		int count = 0;
		XmlNodeList list = root.ChildNodes;
		foreach (XmlNode node in list)
		{
			ScriptLine line = new ScriptLine();
			line.LoadFromXml(node);
			m_script.Add(line);
			if (line.m_command == "LABEL" && !m_labelindex.ContainsKey(line.m_param1))
			{
				m_labelindex.Add(line.m_param1, count);
			}
			count++;
		}
		return true;
	}

	/// <summary>
	/// Y position for the next chat bubble; starts at 0 and moves down by each bubble's height.
	/// </summary>
	float m_chaty;

	/// <summary>
	/// Asks the server to start the given tutorial and arms the 5-second retry that Update uses
	/// while waiting for the offer.
	/// </summary>
	public void SendStartTutorialPacket(TutorialType type)
	{
		CSPacket.StartTutorialReqPacket pkt = new CSPacket.StartTutorialReqPacket();
		pkt.TutorialId = (int)type;

		GALRALIX.Server.Send(pkt);

		m_waitingoffertimer = 5f;
	}


	/// <summary>
	/// Entry point by tutorial id. It first forces the world-map pages to refresh, closes party and
	/// spot popups on the dungeon gate pages, and shows the bottom buttons. It then looks up the
	/// table row and runs its script file. m_type is assigned only after the file run, because Init
	/// inside it clears m_type.
	/// </summary>
	public bool RunScript(TutorialType type)
	{
		m_colliderwaitobj.SetActive(false);
		UIDungeonGate.m_update = WorldmapUpdate.Update;
		UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
		UIRaidSpotList.m_update = WorldmapUpdate.Update;
		if (GALRALIX.UI.GetCurrentPage() == "DungeonGate") {
			if (UIDungeonGate.Instance.m_partypopup != null) {
				UIDungeonGate.Instance.m_partypopup.gameObject.SetActive(false);
			}
			if (UIDungeonGate.Instance.m_spotpopup != null) {
				UIDungeonGate.Instance.m_spotpopup.gameObject.SetActive(false);
			}

			UISystemPage.Instance.BotButtons.SetActive(true);
		} else if (GALRALIX.UI.GetCurrentPage() == "DungeonGate_Event") {
			if (UIDungeonGateEvent.Instance.m_partypopup != null) {
				UIDungeonGateEvent.Instance.m_partypopup.gameObject.SetActive(false);
			}
			if (UIDungeonGateEvent.Instance.m_spotpopup != null) {
				UIDungeonGateEvent.Instance.m_spotpopup.gameObject.SetActive(false);
			}

			UISystemPage.Instance.BotButtons.SetActive(true);
		}

		m_collider.enabled = true;
		Tutorial_Data row;
		if (DSTableDB.Tutorial.rowsByID.TryGetValue((int)type, out row))
		{
			if (!RunScript(row.SCRIPT))
			{
				m_collider.enabled = false;
				return false;
			}	
			SendStartTutorialPacket(type);
			m_type = type;
			DungeonManager.Instance.m_tutorialid = (int)type;
			return true;
		}
		m_collider.enabled = false;
		return false;
	}

	public bool RunScript(string filename)
	{
		m_state = State.Stop;
		Init();
		if (!LoadFromXml(filename))
		{
			return false;
		}
		m_dungeonprocess = false;
		m_curline = 0;
		m_state = State.WaitOffer;
		GALRALIX.UI.ShowConnecting(true);
		gameObject.SetActive(true);
		Update();
		return true;
	}

	/// <summary>
	/// Switches overlays. The second parameter is the fade time for every mode, and for CHAT it is
	/// also the title text, so a non-numeric title gives a 1-second fade. Entering Full from Inst
	/// or Chat fades out, while entering it from None or Full snaps the panel opaque. Leaving Full
	/// for Inst or Chat fades in, while leaving it for None snaps the panel clear.
	/// </summary>
	private void SetMode(ScriptLine line)
	{
		m_prevmode = m_curmode;
		if (line.m_param1 == "FULL")
		{
			m_curmode = Mode.Full;
			UIDungeon.ShowUI(false);
			ClearText();

			m_fullmode.SetActive(true);
			m_chatmode.SetActive(false);
			m_instmode.SetActive(false);
			m_fadetime = ParseFloat(line.m_param2, 0.0f);
			if(m_fadetime <= 0.0f)
			{
				m_fadetime = 1.0f;
			}
			// Only the exact word WHITE selects a white fade; anything else, including empty,
			// gives black.
			if(line.m_param3 == "WHITE")
			{
				m_fadetexture.color = Color.white;
			}
			else
			{
				m_fadetexture.color = Color.black;
			}
			DungeonManager.Instance.ShowStatusFX(false);
		}
		else if(line.m_param1 == "CHAT")
		{
			m_curmode = Mode.Chat;
			ClearChat();
			UIDungeon.ShowUI(false);
			SetChatTitle(line.m_param2);
			m_fullmode.SetActive(false);
			m_chatmode.SetActive(true);
			m_instmode.SetActive(false);
			m_fadetime = ParseFloat(line.m_param2, 0.0f);
			if(m_fadetime <= 0.0f)
			{
				m_fadetime = 1.0f;
			}

			DungeonManager.Instance.ShowStatusFX(false);
		}
		else if(line.m_param1 == "INST")
		{
			m_curmode = Mode.Inst;
			UIDungeon.ShowUI(true);
			m_fullmode.SetActive(false);
			m_chatmode.SetActive(false);
			m_instmode.SetActive(true);
			m_fadetime = ParseFloat(line.m_param2, 0.0f);
			if (m_fadetime <= 0.0f)
			{
				m_fadetime = 1.0f;
			}

			DungeonManager.Instance.ShowStatusFX(true);
		}
		else
		{
			m_curmode = Mode.None;
			UIDungeon.ShowUI(true);
			m_fullmode.SetActive(false);
			m_chatmode.SetActive(false);
			m_instmode.SetActive(false);
			m_fadetime = ParseFloat(line.m_param2, 0.0f);
			if (m_fadetime <= 0.0f)
			{
				m_fadetime = 1.0f;
			}

			DungeonManager.Instance.ShowStatusFX(true);
		}
		if(m_curmode == Mode.Full)
		{
			if(m_prevmode == Mode.Inst || m_prevmode == Mode.Chat)
			{
				m_state = State.FadeOut;
			}
			else
			{
				m_fade.alpha = 1.0f;
			}
		}
		else
		{
			if(m_prevmode == Mode.Full)
			{
				if (m_curmode == Mode.Inst || m_curmode == Mode.Chat)
				{
					m_state = State.FadeIn;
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
	/// Routes TEXT to the current overlay; with Mode.None the line is ignored.
	/// </summary>
	private void Text(ScriptLine line)
	{
		if(m_curmode == Mode.Full)
		{
			AddText(line);
		}
		else if(m_curmode == Mode.Chat)
		{
			AddChat(line, 0);
		}
		else if(m_curmode == Mode.Inst)
		{
			ShowInst(line);
		}
	}

	/// <summary>
	/// Each branch enters a wait state, which stops ExecuteLine. Dungeon processing defaults to on,
	/// so game-event waits let combat run; swipe, TIME and click waits turn it off. An unrecognised
	/// first parameter becomes a click wait with the finger and full-screen collider shown.
	/// </summary>
	private void Wait(ScriptLine line)
	{
		m_collider.enabled = false;
		m_dungeonprocess = true;

		if (line.m_param1 == "PARTY")
		{
			m_state = State.WaitParty;
		}
		else if (line.m_param1 == "PARTYATTACK") {
			m_state = State.WaitPartyAttack;
		}
		else if (line.m_param1 == "PLAYER")
		{
			m_state = State.WaitPlayer;
		}
		else if (line.m_param1 == "ENEMY")
		{
			m_state = State.WaitEnemy;
		}
		else if (line.m_param1 == "ENEMYATTACK")
		{
			m_state = State.WaitEnemyAttack;
		}
		else if(line.m_param1 == "ATTACK")
		{
			m_state = State.WaitAttack;
			UISystemPage.Instance.m_tutorialinputcollider.SetAttack();
		}
		else if (line.m_param1 == "AREAATTACK")
		{
			m_state = State.WaitAreaAttack;
			UISystemPage.Instance.m_tutorialinputcollider.SetAttack();
		}
		else if(line.m_param1 == "SKILLREADY")
		{
			m_state = State.WaitSkillReady;
		}
		else if(line.m_param1 == "SKILLUSE")
		{
			m_state = State.WaitSkillUse;
			// SKILLUSE stores the label that SetCancelSelectSingleTarget and CheckWait jump to.
			m_timedskilllabel = line.m_param2;
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
		else if(line.m_param1 == "PUSHPET")
		{
			m_state = State.WaitPushPet;
			m_colliderwaitobj.SetActive(false);
			UISystemPage.Instance.m_tutorialinputcollider.SetSkill();
		}
		else if(line.m_param1 == "POTIONUSE")
		{
			m_state = State.WaitPotionUse;
			UISystemPage.Instance.m_tutorialinputcollider.SetPotion();
		}
		else if (line.m_param1 == "TRAP")
		{
			m_state = State.WaitTrap;
		}
		else if (line.m_param1 == "TRAPEVADE")
		{
			m_state = State.WaitTrapEvade;
		}
		else if (line.m_param1 == "SWIPELEFT")
		{
			m_state = State.WaitSwipeLeft;
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
		else if (line.m_param1 == "SWIPERIGHT")
		{
			m_state = State.WaitSwipeRight;
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
		else if (line.m_param1 == "SWIPEUP")
		{
			m_state = State.WaitSwipeUp;
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
		else if (line.m_param1 == "SWIPEDOWN")
		{
			m_state = State.WaitSwipeDown;
			m_dungeonprocess = false;
			m_swipeready = false;
			SetArrow(m_state);
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
		else if (line.m_param1 == "TICK")
		{
			m_state = State.WaitTick;
			m_waittick = ParseInt(line.m_param2, 0);
		}
		else if (line.m_param1 == "CHEST")
		{
			m_state = State.WaitChest;
		}
		else if (line.m_param1 == "CHESTOPEN")
		{
			m_state = State.WaitChestOpen;
		}
		else if (line.m_param1 == "ALLGOLDTAKEN")
		{
			m_state = State.WaitAllGoldTaken;
		}
		else if(line.m_param1 == "ENCOUNTER")
		{
			m_state = State.WaitEncounter;
		}
		else if(line.m_param1 == "TURNSTART")
		{
			m_state = State.WaitTurnStart;
		}
		else if(line.m_param1 == "DUNGEONSTART")
		{
			m_state = State.WaitDungeonStart;
		}
		else if(line.m_param1 == "DUNGEONEND")
		{
			m_state = State.WaitDungeonEnd;
		}
		else if(line.m_param1 == "ITEMUPDATE")
		{
			m_state = State.WaitItemUpdate;
		}
		else if(line.m_param1 == "PETUPDATE")
		{
			m_state = State.WaitPetUpdate;
		}
		else if(line.m_param1 == "PETINFOPAGE2")
		{
			m_state = State.WaitPetInfoPage2;
		}
		else if(line.m_param1 == "INN")
		{
			m_state = State.WaitInn;
		}
		else if (line.m_param1 == "TIME")
		{
			m_state = State.WaitTime;
			m_waittime = ParseFloat(line.m_param2, 0.0f);
			m_dungeonprocess = false;
		}
		else if (line.m_param1 == "TIMEPROGRESS")
		{
			m_state = State.WaitTime;
			m_waittime = ParseFloat(line.m_param2, 0.0f);
		}
		else if (line.m_param1 == "COUNTERREADY") {
			m_state = State.WaitCounterSkillReady;
		}
		else if (line.m_param1 == "CHAINREADY") {
			m_state = State.WaitChainSkillReady;
		}
		else if(line.m_param1 == "TIMEDSKILLUSE")
		{
			m_state = State.WaitTimedSkillUse;
			m_timedskilllabel = line.m_param2;
			UISystemPage.Instance.m_tutorialinputcollider.SetSkill();
		}
		else
		{
			m_collider.enabled = true;
			m_dungeonprocess = false;
			m_state = State.WaitClick;
			m_finger.SetActive(true);
		}
	}

	/// <summary>
	/// Returns the default when the text is null, empty or not a number in the current culture's
	/// format; for example, "1.5" gives 1.5 and "" gives def.
	/// </summary>
	private float ParseFloat(string str, float def)
	{
		float val = def;
		if (float.TryParse(str, out val))
		{
			return val;
		}
		return def;
	}
	private int ParseInt(string str, int def)
	{
		int val = def;
		if (int.TryParse(str, out val))
		{
			return val;
		}
		return def;
	}
	private void SetFocus(bool enable)
	{
		m_focusenabled = enable;
		m_focus.SetActive(enable);
	}

	/// <summary>
	/// Highlights a rectangle from x, y and a size given as "w,h" or one value for a square. "200"
	/// gives 200x200 and "200,80" gives 200x80. An empty size yields one empty part, which falls
	/// back to 150x150. A zero or negative side hides the highlight.
	/// </summary>
	private void Focus(ScriptLine line)
	{
		SetFocusColliderAlpha(0.25f);

		SetFocus(true);

		float xpos = ParseFloat(line.m_param1, 0);
		float ypos = ParseFloat(line.m_param2, 0);
		string[] splsize = line.m_param3.Split(new char[] { ',' });
		int width = 150;
		int height = 150;
		if (splsize.Length == 1)
		{
			width = height = ParseInt(splsize[0], 150);
		}
		else if (splsize.Length > 1)
		{
			width = ParseInt(splsize[0], 150);
			height = ParseInt(splsize[1], 150);
		}

		if (width > 0 && height > 0)
		{
			SetFocus(true);
			m_focus.transform.localPosition = new Vector3(xpos, ypos, 0);
			m_focus.GetComponent<UISprite>().width = width;
			m_focus.GetComponent<UISprite>().height = height;
		}
		else
		{
			SetFocus(false);
		}
	}

	/// <summary>
	/// First parameter is the duration in seconds and the second is the amplitude multiplier;
	/// Update runs the shake and then returns to Run.
	/// </summary>
	private void Shake(ScriptLine line)
	{
		m_shaketime = ParseFloat(line.m_param1, 0.0f);
		m_shakemultiplier = ParseFloat(line.m_param2, 1.0f);
		m_state = State.Shake;
	}

	/// <summary>
	/// ON enables the slot and any other value disables it; a slot of 0 or a non-numeric slot
	/// applies to all slots.
	/// </summary>
	private void Skill(ScriptLine line)
	{
		int slot = ParseInt(line.m_param1, 0);
		bool enable = line.m_param2 == "ON";
		SetSkillEnable(slot, enable);
	}

	private void Party(ScriptLine line)
	{
		int slot = ParseInt(line.m_param1, 0);
		bool enable = line.m_param2 == "ON";
		SetPartyEnable(slot, enable);
	}

	private void Potion(ScriptLine line)
	{
		int slot = ParseInt(line.m_param1, 0);
		bool enable = line.m_param2 == "ON";
		SetPotionEnable(slot, enable);
	}

	private void Skip(ScriptLine line)
	{
		m_skipenable = line.m_param1 == "ON";
	}

	private void Swipe(ScriptLine line)
	{
		m_swipeenable = line.m_param1 == "ON";
	}

	private void Invincible(ScriptLine line)
	{
		m_invincible = line.m_param1 == "ON";
	}

	private void Auto(ScriptLine line)
	{
		m_autoenabled = line.m_param1 == "ON";
		UIDungeon.EnableAutoButton(m_autoenabled);
	}

	private void Return(ScriptLine line)
	{
		m_return = line.m_param1 == "ON";
		UIDungeon.ShowReturnButton(m_return);
	}
	
	private void DP(ScriptLine line)
	{
		m_dpgauge = line.m_param1 == "ON";
		UIDungeon.ShowDPButton(m_dpgauge);
	}

	private void ForceChain(ScriptLine line) {
		m_forcechain = line.m_param1 == "ON";
	}

	/// <summary>
	/// Turning it ON also reduces the cooldown of the first equipped pet.
	/// </summary>
	private void Chain100(ScriptLine line) {
		m_chain100 = line.m_param1 == "ON";

		if (m_chain100) {
			PlayerData.Instance.equippetlist[0].ReduceCool();
		}
	}
	private void Counter100(ScriptLine line) {
		m_counter100 = line.m_param1 == "ON";
	}

	/// <summary>
	/// Waits for the offer dialog. CheckWait(WaitOffer) later returns to Run without executing, so
	/// the next Update continues the script, and Update's packet retry is active during this wait.
	/// </summary>
	private void ShowOffer(ScriptLine line)
	{
		m_state = State.WaitOffer;
		UISystemPage.Instance.m_offerdlg.ShowOffer();
	}

	private void ChatButton(ScriptLine line)
	{
		m_chatbutton = line.m_param1 == "ON";
		UIDungeon.ShowChatButton(m_chatbutton);
	}

	/// <summary>
	/// Sets which gameplay inputs the shared tutorial input collider lets through; any other word
	/// blocks all of them.
	/// </summary>
	private void Collider(ScriptLine line)
	{
		if (line.m_param1 == "ATTACK")
		{
			UISystemPage.Instance.m_tutorialinputcollider.SetAttack();
		}
		else if (line.m_param1 == "SKILL")
		{
			UISystemPage.Instance.m_tutorialinputcollider.SetSkill();
		}
		else if (line.m_param1 == "POTION")
		{
			UISystemPage.Instance.m_tutorialinputcollider.SetPotion();
		}
		else
		{
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
	}

	private void Bgm(ScriptLine line)
	{
		SoundMgr.Instance.PlayBGM(line.m_param1);
	}

	private void Sound(ScriptLine line)
	{
		SoundMgr.Instance.PlaySound(line.m_param1);
	}

	/// <summary>
	/// The second parameter serves both as portrait name and as transition time, so a non-numeric
	/// name gives a 1-second fade; an empty name hides the portrait.
	/// </summary>
	private void Portrait(ScriptLine line)
	{
		SetPortrait(line.m_param1, line.m_param2, ParseFloat(line.m_param2, 1.0f));
	}

	/// <summary>
	/// Showing pauses dungeon processing until a later hide completes. The texture is replaced only
	/// if it loads, so a missing image keeps the previous one.
	/// </summary>
	private void SetPortrait(string tex, string name, float time)
	{
		m_fadetime = time;
		m_curfade = 0.0f;
		if (name == string.Empty)
		{
			m_state = State.HidePortrait;
		}
		else
		{
			Texture2D portraitTex = ResourceMgr.Instance.LoadData(tex, ResourceType.MONSTER_IMAGE) as Texture2D;
			if( portraitTex != null )
			{
				m_portrait.mainTexture = portraitTex;
				m_portrait.MakePixelPerfect();
			}
			m_portraittext.text = name;
			m_state = State.ShowPortrait;
			m_dungeonprocess = false;
		}
	}

	private void Dungeon(ScriptLine line)
	{
		m_dungeonprocess = line.m_param1 == "ON";
	}

	/// <summary>
	/// Instantiates the FX prefab under m_fxroot, named after its resource path, and pauses dungeon
	/// processing whether or not it loaded.
	/// </summary>
	private void Prefab(ScriptLine line)
	{
		GameObject obj = ResourceMgr.Instance.LoadData(line.m_param1, ResourceType.FX) as GameObject;
		if (obj)
		{
			obj = Instantiate(obj) as GameObject;
			obj.transform.parent = m_fxroot.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.name = line.m_param1;
		}

		m_dungeonprocess = false;
	}

	/// <summary>
	/// Overrides the skill text of the enemy in the given zone; nothing happens if no enemy is
	/// there.
	/// </summary>
	private void EnemySkillText(ScriptLine line)
	{
		int zone = ParseInt(line.m_param1, 0);
		Enemy enemy = EnemyLayer.Instance.GetEnemy(zone);
		if (enemy != null)
		{
			enemy.m_skilltext = line.m_param2;
		}
	}

	/// <summary>
	/// Searches every TutorialFocusObj under the UI root for a matching name. On a match, it waits
	/// for that object's click with the dungeon running. With no match the state stays Run, so the
	/// script simply continues. The input blocker is hidden in both cases.
	/// </summary>
	private void FocusObj(ScriptLine line)
	{
		TutorialFocusObj[] objs = DSUIRoot.Instance.gameObject.GetComponentsInChildren<TutorialFocusObj>();
		foreach (TutorialFocusObj obj in objs)
		{
			if (line.m_param1 == obj.m_name)
			{
				m_focusobjname = line.m_param1;
				SetFocusColliderAlpha(0.5f);
				SetFocusObj(obj);
				m_state = State.WaitFocusObjClick;
				UISystemPage.Instance.m_tutorialinputcollider.SetNone();
				m_collider.enabled = false;
				m_dungeonprocess = true;
				break;
			}
		}
		m_colliderwaitobj.SetActive(false);
	}

	/// <summary>
	/// Waits until CheckWaitObjEnable reports the named object, with the input blocker shown
	/// meanwhile.
	/// </summary>
	private void WaitObj(ScriptLine line)
	{
		m_state = State.WaitObjEnable;
		m_waitobj = line.m_param1;
		m_colliderwaitobj.SetActive(true);
	}

	/// <summary>
	/// Reduces the cooldown of every equipped pet, skipping empty slots.
	/// </summary>
	private void ReduceCoolturn(ScriptLine line) {
		foreach (var pet in PlayerData.Instance.EquipPet) {
			if (pet == null)
				continue;

			pet.ReduceCool();
		}
	}

	private void FullDP(ScriptLine line) {
		PlayerData.Instance.m_dp = PlayerData.Instance.m_dpmax;
	}

	/// <summary>
	/// An unknown label leaves m_curline unchanged, so execution just moves on to the next line.
	/// </summary>
	private void Goto(ScriptLine line)
	{
		if (m_labelindex.ContainsKey(line.m_param1))
		{
			m_curline = m_labelindex[line.m_param1];
		}
	}

	/// <summary>
	/// Unlike the other numeric parameters, this one is read with int.Parse, which throws on
	/// non-numeric text.
	/// </summary>
	private void GoTick(ScriptLine line) {
		DungeonManager.Instance.m_currenttick = int.Parse(line.m_param1);
	}

	/// <summary>
	/// Refreshes the dungeon HUD for the player's current turn state and clears the PvP enemy
	/// display.
	/// </summary>
	private void UpdateDungeonUI(ScriptLine line) {
		bool active = PlayerData.Instance.IsActiveTurn;

		UIDungeon.SetPlayerUI(active, false);
		UIDungeon.UpdatePartyUI(active);
		UIDungeon.UpdatePetUI(active, false, false);
		UIDungeon.UpdateItemUI(true);
		UIDungeon.SetPVPEnemyUI(null);
		UIDungeon.UpdateEnemyPetUI(false, false);

	}

	/// <summary>
	/// Shows or hides the input blocker without waiting.
	/// </summary>
	private void BlockInput(ScriptLine line) {
		m_colliderwaitobj.SetActive(line.m_param1 == "ON");
	}


	/// <summary>
	/// Setting null also clears the stored name, which stops UpdateFocusObj from tracking. For a
	/// non-null object the caller's name is kept. Colliders and highlight are hidden first, and
	/// UpdateFocusObj shows them again if the object has a BoxCollider.
	/// </summary>
	private void SetFocusObj(TutorialFocusObj obj)
	{
		m_focusobj = obj;
		if (obj == null)
		{
			m_focusobjname = string.Empty;
		}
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
	
	/// <summary>
	/// If the reference is missing or its name differs from m_focusobjname, it looks the object up
	/// again by name. The highlight is then placed over the object's box in UIDungeon local space
	/// and sized to the box plus 50 units of padding. An object without a BoxCollider gets no
	/// highlight.
	/// </summary>
	private void UpdateFocusObj()
	{
		if (m_focusobj == null && m_focusobjname == string.Empty)
		{
			return;
		}
		if ((m_focusobj == null && m_focusobjname != string.Empty) || (m_focusobj != null && m_focusobj.m_name != m_focusobjname))
		{
			TutorialFocusObj[] objs = DSUIRoot.Instance.gameObject.GetComponentsInChildren<TutorialFocusObj>();
			foreach (TutorialFocusObj obj in objs)
			{
				if (obj.m_name == m_focusobjname)
				{
					m_focusobj = obj;
					break;
				}
			}
		}
		if (m_focusobj == null)
		{
			return;
		}
		BoxCollider m_box = m_focusobj.GetComponent<BoxCollider>();
		if (m_box == null)
		{
			return;
		}
		
		// Converts the object's world offset from the dungeon UI root into that root's local
		// units, then adds the box centre.
		Vector3 pos = (Vector4)(UIDungeon.GetTransform.worldToLocalMatrix * (m_focusobj.transform.position - UIDungeon.GetTransform.position));
		pos += m_box.center;
		
		SetFocus(true);
		m_focus.transform.localPosition = pos;
		m_focus.GetComponent<UISprite>().width = (int)(m_box.size.x + 50);
		m_focus.GetComponent<UISprite>().height = (int)(m_box.size.y + 50);
		UpdateFocusObjCollider();
	}

	private void SetFocusColliderAlpha(float alpha)
	{
	}
	/// <summary>
	/// Builds a frame of four colliders around the highlight, removing the 50-unit padding first.
	/// For a highlight at (100, 50) sized 250x150, the inner box is 200x100: left at x 0, right at
	/// x 200, top at (100, 100), bottom at (100, 0). The finger goes to the top-right corner at
	/// (200, 100).
	/// </summary>
	private void UpdateFocusObjCollider()
	{
		int xpos = (int)m_focus.transform.localPosition.x;
		int ypos = (int)m_focus.transform.localPosition.y;
		int width = m_focus.GetComponent<UISprite>().width - 50;
		int height = m_focus.GetComponent<UISprite>().height - 50;

		m_colliderleft.gameObject.SetActive(true);
		m_colliderright.gameObject.SetActive(true);
		m_collidertop.gameObject.SetActive(true);
		m_colliderbottom.gameObject.SetActive(true);

		m_collidertop.transform.localScale = new Vector3(width, 1, 1);
		m_colliderbottom.transform.localScale = new Vector3(width, 1, 1);
		m_colliderleft.transform.localPosition = new Vector3(xpos - width / 2f, 0, 0);
		m_colliderright.transform.localPosition = new Vector3(xpos + width / 2f, 0, 0);
		m_collidertop.transform.localPosition = new Vector3(xpos, ypos + height / 2f, 0);
		m_colliderbottom.transform.localPosition = new Vector3(xpos, ypos - height / 2f, 0);

		m_finger.SetActive(true);
		m_fingerpos = new Vector2(xpos + width / 2f, ypos + height / 2f);
	}

	/// <summary>
	/// Valid slots are 0 to 6: 0 sets all six, n sets index n-1, and anything else is ignored.
	/// </summary>
	private void SetSkillEnable(int slot, bool enable)
	{
		if (slot < 0 || slot > 6)
		{
			return;
		}

		if (slot == 0)
		{
			for (int i = 0; i < 6; i++)
				m_skillenable[i] = enable;
		}
		else
		{
			m_skillenable[slot - 1] = enable;
		}
	}
	/// <summary>
	/// Valid slots are 0 to 5, with the same mapping as skills over five entries.
	/// </summary>
	private void SetPartyEnable(int slot, bool enable)
	{
		if (slot < 0 || slot > 5)
		{
			return;
		}

		if (slot == 0)
		{
			for (int i = 0; i < 5; i++)
				m_partyenable[i] = enable;
		}
		else
		{
			m_partyenable[slot - 1] = enable;
		}
	}
	private void SetPotionEnable(int slot, bool enable)
	{
		if (slot < 0 || slot > 5)
		{
			return;
		}

		if (slot == 0)
		{
			for (int i = 0; i < 5; i++)
				m_potionenable[i] = enable;
		}
		else
		{
			m_potionenable[slot - 1] = enable;
		}
	}

	public float m_textY { get; set; }
	/// <summary>
	/// Removes all full-mode text objects and resets the text baseline to 200.
	/// </summary>
	private void ClearText()
	{
		DSUtil.ClearChildrenImmediate(m_fullmode);
		m_textY = 200.0f;
	}
	/// <summary>
	/// Loads the text prefab on first use. The first parameter is a format string where {0} becomes
	/// the player's name, and each text is placed at m_textY under the full-mode root.
	/// </summary>
	private void AddText(ScriptLine line)
	{
		if (m_tutorialtextprefab == null)
		{
			m_tutorialtextprefab = Resources.Load("UI/Prefab/TutorialText") as GameObject;
		}

		if (m_tutorialtextprefab != null)
		{
			UITutorialText text = (Instantiate(m_tutorialtextprefab) as GameObject).GetComponent<UITutorialText>();
			text.SetText(string.Format(line.m_param1, PlayerData.Instance.m_name));
			text.transform.parent = m_fullmode.transform;
			text.transform.localScale = Vector3.one;
			text.transform.localPosition = new Vector3(0, m_textY, 0);
		}
	}

	private GameObject m_tutorialtextprefab;

	/// <summary>
	/// Clears the stack once it holds 5 bubbles. A bubble's height is 150 plus its text height, and
	/// if placing it would pass -800 the stack is cleared first. For example, at m_chaty -600 with
	/// text height 80, -830 triggers a clear, so the bubble sits at 0 and m_chaty becomes -230. The
	/// bubble is parented only after the clear, so it survives it.
	/// </summary>
	private void AddChat(ScriptLine line, int dir)
	{
		if (m_chatroot.transform.childCount >= 5)
		{
			ClearChat();
		}
		UITutorialChat chat = null;
		if (dir == 0)
		{
			chat = (Instantiate(m_chatleftprefab) as GameObject).GetComponent<UITutorialChat>();
		}
		else
		{
			chat = (Instantiate(m_chatrightprefab) as GameObject).GetComponent<UITutorialChat>();
		}
		if (chat != null)
		{
			chat.SetChat(line.m_param1, line.m_param2, line.m_param3);
			float height = 150 + chat.m_text.height;
			if (m_chaty - height < -800)
			{
				ClearChat();
			}

			chat.transform.parent = m_chatroot.transform;
			chat.transform.localScale = Vector3.one;
			chat.transform.localPosition = new Vector3(0, m_chaty, 0);
			chat.gameObject.name = m_chatroot.transform.childCount.ToString();
			m_chaty -= height;

			//Finger position. 
			m_fingerpos = new Vector2(270.0f, m_chaty + 400.0f);
		}


	}

	/// <summary>
	/// Same layout as AddChat; the text is the second parameter for gender 0 and the third
	/// otherwise, with "PLAYER" as the speaker.
	/// </summary>
	private void AddPlayerChat(ScriptLine line, int dir)
	{
		if (m_chatroot.transform.childCount >= 5)
		{
			ClearChat();
		}
		UITutorialChat chat = null;
		if (dir == 0)
		{
			chat = (Instantiate(m_chatleftprefab) as GameObject).GetComponent<UITutorialChat>();
		}
		else
		{
			chat = (Instantiate(m_chatrightprefab) as GameObject).GetComponent<UITutorialChat>();
		}
		if (chat != null)
		{
			chat.SetChat(line.m_param1, PlayerData.Instance.m_gender == 0 ? line.m_param2 : line.m_param3, "PLAYER");
			float height = 150 + chat.m_text.height;
			if (m_chaty - height < -800)
			{
				ClearChat();
			}

			chat.transform.parent = m_chatroot.transform;
			chat.transform.localScale = Vector3.one;
			chat.transform.localPosition = new Vector3(0, m_chaty, 0);
			chat.gameObject.name = m_chatroot.transform.childCount.ToString();
			m_chaty -= height;

			//Finger position. 
			m_fingerpos = new Vector2(270.0f, m_chaty + 400.0f);
		}


	}

	/// <summary>
	/// The third parameter is "y,width,height", with width defaulting to 570 and height to 200.
	/// Labels are 50 units narrower than the box, and both texts are format strings receiving the
	/// player name. With the defaults and y 0, the finger lands at (270, -80).
	/// </summary>
	private void ShowInst(ScriptLine line)
	{
		string[] pos = line.m_param3.Split(new char[] { ',' });
		float ypos = 0;
		float textWidth = 570;
		float textHeight = 200;
		if( pos.Length < 1 )
		{
			m_insttext.SetActive(false);
			return;
		}
		ypos = ParseFloat(pos[0], 0);
		if(pos.Length > 1)
		{
			textWidth = ParseFloat(pos[1], 570);
		}
		if(pos.Length > 2)
		{
			textHeight = ParseFloat(pos[2], 200);
		}
		m_insttext1.width = (int)textWidth - 50;
		m_insttext2.width = (int)textWidth - 50;
		m_insttextbox.width = (int)textWidth;
		m_insttextbox.height = (int)textHeight;
		m_insttext.SetActive(true);
		m_insttext.transform.localPosition = new Vector3(0, ypos, 0);
		m_insttext1.text = string.Format(line.m_param1, PlayerData.Instance.m_name);
		m_insttext2.text = string.Format(line.m_param2, PlayerData.Instance.m_name);
		int h0 = m_insttext1.text.Length > 0 ? m_insttext1.height : 0;
		int h1 = m_insttext2.text.Length > 0 ? m_insttext2.height : 0;
		int centerline = (h0 + h1) / 2;
		m_insttext1.transform.localPosition = new Vector3(-m_insttext1.width / 2, centerline, 0);
		m_insttext2.transform.localPosition = new Vector3(0, centerline - h0, 0);

		m_fingerpos = new Vector2(textWidth / 2 - 15, ypos - textHeight + 120);
		
	}
	private void HideInst()
	{
		m_insttext.SetActive(false);
	}
	/// <summary>
	/// Resets the bubble position and destroys every existing bubble.
	/// </summary>
	private void ClearChat()
	{
		m_chaty = 0;
		DSUtil.ClearChildrenImmediate(m_chatroot.gameObject);
	}
	
	
	private void SetChatTitle(string text)
	{
		m_chattitle.text = string.Format(text, PlayerData.Instance.m_name);
	}

	private void SetArrow(State state)
	{
		if (state == State.WaitSwipeLeft)
		{
			m_arrow.SetArrow(InputDirection.LEFT);
		}
		else if (state == State.WaitSwipeRight)
		{
			m_arrow.SetArrow(InputDirection.RIGHT);
		}
		else if (state == State.WaitSwipeUp)
		{
			m_arrow.SetArrow(InputDirection.UP);
		}
		else if (state == State.WaitSwipeDown)
		{
			m_arrow.SetArrow(InputDirection.DOWN);
		}
		else
		{
			m_arrow.SetArrow(InputDirection.None);
		}
	}

	/// <summary>
	/// Click handler for this object's collider; releases a click wait.
	/// </summary>
	private void OnClick()
	{
		CheckWait(State.WaitClick);
	}

	/// <summary>
	/// Full and Chat modes block the screen with the main collider, None and Inst leave it off, and
	/// every mode resets gameplay input to none.
	/// </summary>
	private void SetCollider()
	{
		if (m_curmode == Mode.None || m_curmode == Mode.Inst)
		{
			m_collider.enabled = false;
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
		else
		{
			m_collider.enabled = true;
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
		}
	}

	/// <summary>
	/// Called when a focus object is clicked. A click on any other object is ignored; a matching
	/// click clears the focus before resolving the WaitFocusObjClick.
	/// </summary>
	public void CheckWait(string objname)
	{
		if (m_focusobj == null)
		{
			return;
		}
		if (m_focusobj.m_name != objname)
		{
			return;
		}
		SetFocusObj(null);
		CheckWait(State.WaitFocusObjClick);
	}

	/// <summary>
	/// Resumes immediately, within this call, when the awaited object name is reported.
	/// </summary>
	public void CheckWaitObjEnable(string objname)
	{
		if (m_state == State.WaitObjEnable)
		{
			if (objname == m_waitobj)
			{
				m_state = State.Run;
				m_waitobj = string.Empty;
				ExecuteLine();
			}
		}
	}

	public bool IsWaitSwipe
	{
		get { return m_state == State.WaitSwipeLeft || m_state == State.WaitSwipeRight || m_state == State.WaitSwipeUp || m_state == State.WaitSwipeDown; }
	}

	/// <summary>
	/// Also true while the stage chat is waiting for a trap.
	/// </summary>
	public bool IsWaitingTrap {
		get { return StateIs(State.WaitTrap) || UISystemPage.Instance.m_stagechat.IsWaitingTrap; }
	}

	/// <summary>
	/// Always forwards to the stage chat first and acts only if the state matches. An area-attack
	/// wait first becomes an ordinary attack wait, so two signals are needed. Swipe waits are
	/// ignored until the swipe is armed. A timed-skill wait jumps to its label. Resolving clears
	/// the prompts, and the offer wait returns before executing so Update continues.
	/// </summary>
	public void CheckWait(State state)
	{
		UISystemPage.Instance.m_stagechat.CheckWait(state);
		if (state == m_state)
		{
			if (state == State.WaitAreaAttack)
			{
				m_state = State.WaitAttack;
				return;
			}

			if (IsWaitSwipe)
			{
				if (!m_swipeready)
				{
					return;
				}

				m_dungeonprocess = true;
			}
			if (state == State.WaitTimedSkillUse)
			{
				if (m_labelindex.ContainsKey(m_timedskilllabel))
				{
					m_curline = m_labelindex[m_timedskilllabel];
				}
				m_timedskilllabel = string.Empty;
			}
			m_state = State.Run;
			m_finger.SetActive(false);
			SetFocus(false);
			HideInst();
			SetArrow(State.Stop);
			m_collider.enabled = false;
			UISystemPage.Instance.m_tutorialinputcollider.SetNone();

			if (state == State.WaitOffer) {
				return;
			}

			ExecuteLine();
		}
	}

	/// <summary>
	/// On timeout, execution continues at the next line without the label jump.
	/// </summary>
	public void SkillTimeOut()
	{
		UISystemPage.Instance.m_stagechat.SkillTimeOut();
		if (m_state == State.WaitTimedSkillUse)
		{
			m_state = State.Run;
			ExecuteLine();
		}
	}

	/// <summary>
	/// On use, execution jumps to the stored label, if known, and continues from there.
	/// </summary>
	public void UseTimedSkill()
	{
		UISystemPage.Instance.m_stagechat.UseTimedSkill();
		if (m_state == State.WaitTimedSkillUse)
		{
			m_state = State.Run;

			UISystemPage.Instance.m_tutorialinputcollider.SetNone();
			if (m_labelindex.ContainsKey(m_timedskilllabel))
			{
				m_curline = m_labelindex[m_timedskilllabel];
			}
			ExecuteLine();
		}
	}

	/// <summary>
	/// Resolves a tick wait only on an exact tick match, then forwards the tick to the stage chat.
	/// </summary>
	public void CheckWaitTick(int tick)
	{
		if (m_waittick == tick)
		{
			CheckWait(State.WaitTick);
		}
		UISystemPage.Instance.m_stagechat.CheckWaitTick(tick);
	}

	/// <summary>
	/// During a skill-use wait, lets attack input through so a single target can be chosen.
	/// </summary>
	public void SetWaitSingleTarget()
	{
		if (m_state == State.WaitSkillUse)
		{
			UISystemPage.Instance.m_tutorialinputcollider.SetAttack();
		}
	}
	/// <summary>
	/// Cancelling target selection restores skill input. Execution jumps to the stored label only
	/// if it exists; otherwise the wait stays in place.
	/// </summary>
	public void SetCancelSelectSingleTarget()
	{
		if (m_state == State.WaitSkillUse)
		{
			UISystemPage.Instance.m_tutorialinputcollider.SetSkill();
			if (m_labelindex.ContainsKey(m_timedskilllabel))
			{
				m_curline = m_labelindex[m_timedskilllabel];
				m_state = State.Run;
				ExecuteLine();
			}
		}
	}
	public bool StateIs(State state)
	{
		return state == m_state;
	}

	/// <summary>
	/// False only while waiting for a skill use, pet push or potion use.
	/// </summary>
	public bool Attackable
	{
		get { return m_state != State.WaitSkillUse && m_state != State.WaitPushPet && m_state != State.WaitPotionUse; }
	}

	public bool IsWaitingAreaAttack
	{
		get { return m_state == State.WaitAreaAttack; }
	}

	/// <summary>
	/// Outside tutorial dungeons with no script running, every slot is allowed; otherwise the
	/// zero-based array is read directly.
	/// </summary>
	public bool GetSkillEnable(int slot)
	{
		if (DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == State.Stop)
		{
			return true;
		}

		return m_skillenable[slot];
	}

	public bool GetPartyEnable(int slot)
	{
		if (DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == State.Stop)
		{
			return true;
		}

		return m_partyenable[slot];
	}

	public bool GetPotionEnable(int slot)
	{
		if (DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == State.Stop)
		{
			return true;
		}

		return m_potionenable[slot];
	}

	/// <summary>
	/// True whenever the stage chat shows a focus highlight, and false when this tutorial is
	/// stopped.
	/// </summary>
	public bool GetFocusEnabled()
	{
		if (UISystemPage.Instance.m_stagechat.GetFocusEnabled())
		{
			return true;
		}

		if (m_state == State.Stop)
		{
			return false;
		}

		return m_focusenabled;
	}

	public bool GetSkipEnabled()
	{
		if (DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == State.Stop)
		{
			return true;
		}
		return m_skipenable;
	}

	/// <summary>
	/// Swiping is unrestricted only when both this tutorial and the stage chat are stopped.
	/// </summary>
	public bool GetSwipeEnbaled()
	{
		if (m_state == State.Stop && UISystemPage.Instance.m_stagechat.StateIs(State.Stop))
		{
			return true;
		}
		return m_swipeenable;
	}

	public bool GetInvincible()
	{
		if (DungeonManager.Instance.m_dungeontype != DungeonType.Tutorial && m_state == State.Stop)
		{
			return false;
		}
		return m_invincible;
	}

	/// <summary>
	/// Forced chains apply only in tutorial dungeons while either script is active; the chain and
	/// counter guarantees below follow the same rule.
	/// </summary>
	public bool GetForceChain() {

		if (!DungeonManager.Instance.IsTutorial)
			return false;

		if (m_state == State.Stop && UISystemPage.Instance.m_stagechat.StateIs(State.Stop)) {
			return false;
		}
		return m_forcechain;
	}

	public bool GetChain100()
	{
		if (!DungeonManager.Instance.IsTutorial)
			return false;

		if (m_state == State.Stop && UISystemPage.Instance.m_stagechat.StateIs(State.Stop))
		{
			return false;
		}
		return m_chain100;
	}

	public bool GetCounter100()
	{
		if (!DungeonManager.Instance.IsTutorial)
			return false;

		if (m_state == State.Stop && UISystemPage.Instance.m_stagechat.StateIs(State.Stop))
		{
			return false;
		}
		return m_counter100;
	}

	/// <summary>
	/// Only during an offer wait: moves to the first SHOWOFFER line, switches to Inst mode with a
	/// synthetic line, and hides the offer dialog. Its missing second parameter gives a 1-second
	/// fade time. The state stays WaitOffer, so after release execution resumes at that SHOWOFFER
	/// line itself.
	/// </summary>
	public void JumpShowOffer()
	{
		if (m_script == null)
		{
			return;
		}
		if (m_state != State.WaitOffer)
		{
			return;
		}

		for (int i = 0; i < m_script.Count; i++)
		{
			if (m_script[i].m_command == "SHOWOFFER")
			{
				m_curline = i;
				ScriptLine instline = new ScriptLine();
				instline.m_command = "MODE";
				instline.m_param1 = "INST";
				SetMode(instline);
				UISystemPage.Instance.m_offerdlg.HideOffer();
				return;
			}
		}
	}

	/// <summary>
	/// Auto play is allowed whenever no script is running.
	/// </summary>
	public bool GetAutoEnabled()
	{
		if (m_state != State.Stop)
		{
			return m_autoenabled;
		}
		return true;
	}
}
