/*
 * Keeps a stack of UI scene panels, gathered from this object's children at startup, and each
 * Update compares its top with the scene now shown. When the two differ and no transition is
 * running, it starts a fade through black that swaps the active panel and the shared background,
 * top info bar and bottom buttons. PushScene, ChangeScene and ClearAndPushScene only edit the
 * stack, so the visible switch happens on the next frame. The same object also runs the system
 * dialogs and the connecting overlay. It opens and closes a slide-in command line on Enter or a
 * vertical drag, sending the typed text to the server manager. It also routes battle slot state to
 * the dungeon button roots by slot type.
 */
using GALRALIX;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

public class UIManager : MonoBehaviour {
	
	/// <summary>
	/// When false, ShowCommandLine returns at once, so neither Enter nor a drag can open the
	/// command line; HideCommandLine is not gated by it.
	/// </summary>
	public bool enableCommandLine = true;
	
	/// <summary>
	/// Keyed by each child scene's GameObject name and filled once in Awake; two children with the
	/// same name make Dictionary.Add throw there.
	/// </summary>
	private Dictionary<string, UIScene> sceneDict = new Dictionary<string, UIScene>();
	/// <summary>
	/// Holds the requested scene order, and its top is what Update will display; changing it never
	/// activates panels directly.
	/// </summary>
	private Stack<UIScene> sceneStack = new Stack<UIScene>();
    /// <summary>
    /// Returns null for an unknown name, which turns the scene-changing methods below into silent
    /// no-ops.
    /// </summary>
    private UIScene GetScene(string name)
    {
        UIScene scene = null;
        sceneDict.TryGetValue(name, out scene);
        return scene;
    }
	/// <summary>
	/// True while TransitionScene runs; Update starts no other transition until it clears, so stack
	/// changes made mid-fade are picked up on the first frame after.
	/// </summary>
	private bool isTransition;
	
	/// <summary>
	/// Logical open state of the command line; Enter toggles on it, and OnCheatSubmit forwards text
	/// only while it is true.
	/// </summary>
	private bool isCommandLineMode;
	
	private UITexture screenTexture;
	private Collider screenCollider;
	
	private GameObject windowDialog;
	private GameObject windowMail;
	private GameObject windowMailDelete;
	private GameObject windowGiftResult;
	private GameObject connecting;
	private GameObject inputCommand;
	
	private GameObject dungeonPlayerAndFriendRoot;
	private GameObject dungeonPetRoot;
	private GameObject dungeonItemRoot;
	
	private GameObject topPlayerInfo;
	private GameObject botButtons;
	private GameObject defaultBG;
	
	/// <summary>
	/// Local z shift given to objects that fade out and taken back afterwards; subtracting and
	/// adding the same amount leaves them at their starting depth.
	/// </summary>
	private const float FADE_ALPHA_Z_OFFSET = 40f;
	
	/// <summary>
	/// Set in Awake to the most recently awakened instance; it is null before that.
	/// </summary>
	private static UIManager instance = null;
	public static UIManager Instance {
		get { return instance; }
	}
	/// <summary>
	/// The scene last handed to a transition, assigned as soon as the fade starts, so it can be set
	/// before the panel is actually visible.
	/// </summary>
	private UIScene currentScene;

	/// <summary>
	/// Every named child must exist under this object, because each result is used directly by the
	/// SetActive calls below or later.
	/// </summary>
	void Awake() {
		instance = this;
		
		screenCollider = DSUtil.FindChild(gameObject, "System_ScreenCollider").GetComponent<Collider>();
		
		windowDialog = DSUtil.FindChild(gameObject, "System_Dialog");
		windowMail = DSUtil.FindChild(gameObject, "System_Dialog_Mail");
		windowMailDelete = DSUtil.FindChild(gameObject, "System_Dialog_Mail_Delete");
		windowGiftResult = DSUtil.FindChild(gameObject, "System_Dialog_Gift_Result");
		inputCommand = DSUtil.FindChild(gameObject, "System_InputCommand");
		connecting = DSUtil.FindChild(gameObject, "System_Connecting");

        screenTexture = DSUtil.FindChild<UITexture>(gameObject, "System_ScreenTexture");

		dungeonPlayerAndFriendRoot = DSUtil.FindChild(gameObject, "SkillButtons");
		dungeonPetRoot = DSUtil.FindChild(gameObject, "PetButtons");
		dungeonItemRoot = DSUtil.FindChild(gameObject, "ItemButtons");
		
		topPlayerInfo = DSUtil.FindChild(gameObject, "Common_Top_PlayerInfo");
		botButtons = DSUtil.FindChild(gameObject, "Common_Bot_Buttons");
		defaultBG = DSUtil.FindChild(gameObject, "Common_BG");
		
		// Overlays and shared chrome start hidden; TransitionImmediately turns the chrome back on
		// according to each scene's flags.
		connecting.SetActive(false);
		windowDialog.SetActive(false);
		windowMail.SetActive(false);
		windowMailDelete.SetActive(false);
		windowGiftResult.SetActive(false);
		topPlayerInfo.SetActive(false);
		botButtons.SetActive(false);
		defaultBG.SetActive(false);
		
		// Passing true includes inactive children, so scenes already disabled in the hierarchy are
		// still registered.
		UIScene[] scenes = GetComponentsInChildren<UIScene>(true);
		
		foreach(UIScene s in scenes){
			sceneDict.Add(s.gameObject.name, s);
			// Scenes start inactive; the first non-null stack top triggers a transition that
			// activates it.
			s.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		// With currentScene null, the first pushed scene counts as a change from null and fades
		// in.
		isTransition = false;
		
        currentScene = null;
	}

	void Update () {
		// An empty stack gives null, and a null top with a scene still current fades that scene
		// out to nothing.
		UIScene top = sceneStack.Count > 0? sceneStack.Peek() : null;
		// Example: stack [Town], current Logo, no fade running starts Logo->Town; pushes made
		// during that fade wait for it to finish.
		if(currentScene != top && !isTransition)
		{
            string str =
				string.Format("UISceneTransition: {0}->{1}", currentScene != null ? currentScene.name : "null", top != null ? top.name : "null" );
			
			str += ". (Stack:";
			UIScene[] array = sceneStack.ToArray();
			for(int i=0; i<array.Length; i++){
				str += " " + array[i].name;
			}
            str += ")";
			
            // Stops every coroutine on this component, which includes a pending command-line slide
            // started by ShowCommandLineInternal.
            StopAllCoroutines();
			StartCoroutine(TransitionScene(currentScene, top));
			// Assigned at once so the next frame sees no difference and does not restart the
			// transition.
			currentScene = top;
		}

		// 곤란한 처리
        if (currentScene == null)
        {
            // The full-screen collider is off when no scene is set and in the Dungeon scene, and
            // on for any other scene; it is recomputed every frame.
            screenCollider.enabled = false;
        }
        else
        {
            // Matched by GameObject name, the same key used in sceneDict.
            if (currentScene.name == "Dungeon")
            {
                screenCollider.enabled = false;
            }
            else
            {
                screenCollider.enabled = true;
            }
        }

        // Either Enter key toggles the command line on release.
        if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter))
        {
            OnDSEnterKey();
        }
	 }
	
	    
    /// <summary>
    /// Does nothing for an unknown name or when the scene is already current. Because it compares
    /// with currentScene rather than the stack top, the same scene can be pushed twice before
    /// Update runs.
    /// </summary>
    public void PushScene(string sceneName)
    {
        UIScene next = GetScene(sceneName);
        if (next != null && currentScene != next)
        {
            sceneStack.Push(next);
        }
    }

    /// <summary>
    /// Returns null on an empty stack; popping the last entry makes Update fade to no scene.
    /// </summary>
    public UIScene PopScene()
    {
        if (sceneStack.Count > 0)
        {
            return sceneStack.Pop();
        }
        return null;
    }

	/// <summary>
	/// Replaces only the top entry and keeps the rest of the history; the stack must hold at least
	/// one entry, since Stack.Pop throws when empty.
	/// </summary>
	public void ChangeScene(string sceneName) {
		UIScene next = GetScene(sceneName);
		if(next != null && currentScene != next)
		{
			sceneStack.Pop();
            sceneStack.Push(next);
		}
	}
	
	/// <summary>
	/// Drops the whole history, so the named scene becomes the only entry and popping it leaves
	/// nothing.
	/// </summary>
	public void ClearAndPushScene(string sceneName)
	{
		UIScene next = GetScene(sceneName);
		if(next != null && currentScene != next)
		{
			sceneStack.Clear();
			sceneStack.Push(next);
		}
	}
	
	/// <summary>
	/// Keeps isTransition true for the whole fade. Afterwards it stores the new scene's
	/// selectBotButton through UIData.SetValue under BotButton, but only when that value is
	/// non-empty.
	/// </summary>
	IEnumerator TransitionScene(UIScene prev, UIScene next)
	{
		isTransition = true;
		
		// Yielding the nested coroutine waits until both halves of the fade have finished.
		yield return StartCoroutine(TransitionFadeBlack(prev, next));
		
	 	if(next != null && next.selectBotButton.Length > 0){
            UIData.SetValue("BotButton", next.selectBotButton);
        }
		
		isTransition = false;
	}
	
	/// <summary>
	/// Swaps panels with no animation. The shared background, top info and bottom buttons follow
	/// the next scene's flags, and keep their current state when next is null.
	/// </summary>
	void TransitionImmediately(UIScene prev, UIScene next)
	{
		if(prev != null){
			prev.gameObject.SetActive(false);
		}
		if(next != null){
			next.gameObject.SetActive(true);
			
			defaultBG.SetActive(next.enableDefaultBG);
			topPlayerInfo.SetActive(next.enableTopPlayerInfo);
			botButtons.SetActive(next.enableBotButtons);
		}
	}
	
	IEnumerator TransitionFadeBlack(UIScene prev, UIScene next)
	{
		// The duration comes from prev, or from next on the first change from null.
		// A duration of 1 gives 0.5 s to black and 0.5 s back.
		float halfDuration = (prev != null ? prev.transitionDuration : next.transitionDuration) * 0.5f;
		
		// Shown fully transparent so the tween starts from clear rather than from whatever colour
		// it last had.
		screenTexture.gameObject.SetActive(true);
		screenTexture.color = new Color(0f, 0f, 0f, 0f);
		TweenAlpha.Begin(screenTexture.gameObject, halfDuration, 1f);
		
		yield return new WaitForSeconds(halfDuration);
		
		// Panels are swapped while the screen is fully black, so the change itself is not seen.
		TransitionImmediately(prev, next);
		
		TweenAlpha.Begin(screenTexture.gameObject, halfDuration, 0f);
		
		yield return new WaitForSeconds(halfDuration);
		
		// Deactivated after the fade back so the texture no longer covers the screen.
		screenTexture.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Shifts local z by -40 and fades all children to alpha 0; RecoverFadeOutAlpha reverses both
	/// and must be paired with it.
	/// </summary>
	void FadeOutAlpha(GameObject go, float duration)
	{
		Vector3 pos = go.transform.localPosition;
		pos.z -= FADE_ALPHA_Z_OFFSET;
		go.transform.localPosition = pos;
		
		TweenAlphaChildren.Begin(go, duration, 0f);
	}
	
	void RecoverFadeOutAlpha(GameObject go)
	{
		Vector3 pos = go.transform.localPosition;
		pos.z += FADE_ALPHA_Z_OFFSET;
		go.transform.localPosition = pos;
		
		// A zero-length tween restores alpha 1 at once, so the object looks normal the next time
		// it is activated.
		TweenAlphaChildren.Begin(go, 0f, 1f);
	}
	
	/// <summary>
	/// Cross-fade that reads its duration from prev, so prev must be non-null. Objects used by both
	/// scenes stay untouched; only those used by prev alone fade out, and next's objects appear at
	/// once.
	/// </summary>
	IEnumerator TransitionFadeAlpha(UIScene prev, UIScene next)
	{
        float duration = prev.transitionDuration;
		List<GameObject> prevList = new List<GameObject>();
		prevList.Add(prev.gameObject);
		if(prev.enableDefaultBG) prevList.Add(defaultBG);
		if(prev.enableTopPlayerInfo) prevList.Add(topPlayerInfo);
		if(prev.enableBotButtons) prevList.Add(botButtons);
		
		List<GameObject> nextList = new List<GameObject>();
		if(next != null){
			nextList.Add(next.gameObject);
			if(next.enableDefaultBG) nextList.Add(defaultBG);
			if(next.enableTopPlayerInfo) nextList.Add(topPlayerInfo);
			if(next.enableBotButtons) nextList.Add(botButtons);
		}
		
		foreach(GameObject go in prevList){
			// Example: Town with BG, top and bottom to Hero with BG and top only fades just the
			// Town panel and the bottom buttons.
			if(next == null || !nextList.Contains(go)){
				FadeOutAlpha(go, duration);
			}
		}

		foreach(GameObject go in nextList){
			go.SetActive(true);
		}

		// After the duration, faded objects regain full alpha and their original z, then are
		// hidden.
		yield return new WaitForSeconds(duration);

		foreach(GameObject go in prevList){
			if(next == null || !nextList.Contains(go)){
				RecoverFadeOutAlpha(go);
				go.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same as TransitionFadeAlpha, but outgoing objects also tween to scale (2, 2, 1) while
	/// fading, and are reset to scale one afterwards, not to their earlier scale.
	/// </summary>
	IEnumerator TransitionFadeAlphaScale(UIScene prev, UIScene next)
	{
        float duration = prev.transitionDuration;
		List<GameObject> prevList = new List<GameObject>();
		prevList.Add(prev.gameObject);
		if(prev.enableDefaultBG) prevList.Add(defaultBG);
		if(prev.enableTopPlayerInfo) prevList.Add(topPlayerInfo);
		if(prev.enableBotButtons) prevList.Add(botButtons);
		
		List<GameObject> nextList = new List<GameObject>();
		if(next != null){
			nextList.Add(next.gameObject);
			if(next.enableDefaultBG) nextList.Add(defaultBG);
			if(next.enableTopPlayerInfo) nextList.Add(topPlayerInfo);
			if(next.enableBotButtons) nextList.Add(botButtons);
		}
		
		foreach(GameObject go in prevList){
			if(next == null || !nextList.Contains(go)){
				Vector3 pos = go.transform.localPosition;
				pos.z -= FADE_ALPHA_Z_OFFSET;
				go.transform.localPosition = pos;

				TweenAlphaChildren.Begin(go, duration, 0f);

				TweenScale.Begin(go, duration, new Vector3(2f, 2f, 1f));
			}
		}

		
		if(next != null){
			foreach(GameObject go in nextList){
				go.SetActive(true);
			}
		}

		yield return new WaitForSeconds(duration);

		foreach(GameObject go in prevList){
			if(next == null || !nextList.Contains(go)){
				Vector3 pos = go.transform.localPosition;
				pos.z += FADE_ALPHA_Z_OFFSET;
				go.transform.localPosition = pos;

				TweenAlphaChildren.Begin(go, 0f, 1f);

				TweenScale.Begin(go, 0f, Vector3.one);

				go.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Slides outgoing objects by offset over prev's duration while incoming objects appear at
	/// once, then returns the outgoing ones to their start and hides them.
	/// </summary>
	IEnumerator TransitionMove(UIScene prev, UIScene next, Vector3 offset)
	{
        float duration = prev.transitionDuration;
        List<GameObject> prevList = new List<GameObject>();
		prevList.Add(prev.gameObject);
		if(prev.enableDefaultBG) prevList.Add(defaultBG);
		if(prev.enableTopPlayerInfo) prevList.Add(topPlayerInfo);
		if(prev.enableBotButtons) prevList.Add(botButtons);
		
		List<GameObject> nextList = new List<GameObject>();
		if(next != null){
			nextList.Add(next.gameObject);
			if(next.enableDefaultBG) nextList.Add(defaultBG);
			if(next.enableTopPlayerInfo) nextList.Add(topPlayerInfo);
			if(next.enableBotButtons) nextList.Add(botButtons);
		}
		
		foreach(GameObject go in prevList){
			if(next == null || !nextList.Contains(go)){
				Vector3 pos = go.transform.localPosition;
				pos.z -= FADE_ALPHA_Z_OFFSET;
				go.transform.localPosition = pos;

				// Target is the z-shifted position plus offset; e.g. offset (-640, 0, 0) from (0,
				// 0, 0) ends at (-640, 0, -40).
				pos = pos + offset;
				TweenPosition.Begin(go, duration, pos);
			}
		}

		
		if(next != null){
			foreach(GameObject go in nextList){
				go.SetActive(true);
			}
		}
		
		yield return new WaitForSeconds(duration);
		
		foreach(GameObject go in prevList){
			if(next == null || !nextList.Contains(go)){
				Vector3 pos = go.transform.localPosition;
				pos.z += FADE_ALPHA_Z_OFFSET;
				// Undoing both the offset and the z shift gives the starting position, and the
				// zero-length tween sets it at once.
				pos = pos - offset;
				go.transform.localPosition = pos;
				TweenPosition.Begin(go, 0f, pos);

				go.SetActive(false);
			}
		}
	}
	
	
		/// <summary>
		/// Polls once per frame until the dialog object is deactivated, then passes DSDialog.result
		/// to the callback; the dialog itself gets no callback.
		/// </summary>
		public IEnumerator ShowDialogAndWait(DSDialog.Type type, string text, bool modal, System.Action<bool> result)
		{
			DSDialog dialog = ShowDialog(type, text, null, modal);
			while(dialog.gameObject.activeSelf) yield return null;
			result(dialog.result);
		}
	
	
	/// <summary>
	/// Reuses the single System_Dialog object, so a second call re-initialises it and replaces
	/// whatever it was showing.
	/// </summary>
	public DSDialog ShowDialog(DSDialog.Type type, string text, DSDialog.Callback cb = null, bool modal = true)
	{
		windowDialog.SetActive(true);

		DSDialog dialog = windowDialog.GetComponent<DSDialog>();
		dialog.Init(type, text, cb, modal);
		
		return dialog;
	}
	
        public void ShowDialogMail()
        {
            windowMail.SetActive(true);

            UIMailDialog dialog = windowMail.GetComponent<UIMailDialog>();
            dialog.SetMode(UIMailDialog.Mode.MAIL);
        }

        public void ShowDialogMailDelete()
        {
            windowMailDelete.SetActive(true);
        }

        /// <summary>
        /// Shares the mail window with ShowDialogMail and only switches its mode to GIFT.
        /// </summary>
        public void ShowDialogGift()
        {
            windowMail.SetActive(true);

            UIMailDialog dialog = windowMail.GetComponent<UIMailDialog>();
            dialog.SetMode(UIMailDialog.Mode.GIFT);
        }

        public void ShowDialogGiftResult()
        {
            windowGiftResult.SetActive(true);
        }
        
        /// <summary>
        /// Closes only the generic dialog; the mail, mail-delete and gift result windows stay as
        /// they are.
        /// </summary>
        public void HideDialog() {
		windowDialog.SetActive(false);
	}
	
	
	
        public bool IsDialog()
        {
            return windowDialog.activeSelf;
        }

        /// <summary>
        /// Returns the text "null", not a null reference, when no scene is current.
        /// </summary>
        public string GetCurrentSceneStr()
        {
            if (currentScene != null)
                return currentScene.name;
            return "null";
        }

    /// <summary>
    /// Each listed state except Dungeon resets the stack to one scene. Dungeon is pushed on top, so
    /// popping it returns to the scene below; unlisted states change nothing.
    /// </summary>
    void OnSceneStateChanged(GameScene state)
    {
        switch(state)
        {
        case GameScene.LOGO:
            ClearAndPushScene("Logo");
            break;
        case GameScene.TITLE:
            ClearAndPushScene("Title");
            break;
        case GameScene.TERMS:
            ClearAndPushScene("Terms");
            break;
        case GameScene.LOGIN:
            ClearAndPushScene("Login");
            break;
        case GameScene.LOADING:
            ClearAndPushScene("Loading");
            break;
        case GameScene.Town:
            ClearAndPushScene("Town");
            break;			
        case GameScene.Dungeon:
            PushScene("Dungeon");
            break;
        }
    }

    /// <summary>
    /// Shop maps to the scene named Item. EndDungeon replaces only the top entry, so the result
    /// screen takes the Dungeon entry's place above the rest of the stack.
    /// </summary>
    void OnPlayStateChanged(PlayState state)
    {
        switch (state)
        {
            case PlayState.Town:
                ClearAndPushScene("Town");
                break;
            case PlayState.Hero:
                ClearAndPushScene("Hero");
                break;
            case PlayState.Friend:
                ClearAndPushScene("Friend");
                break;
            case PlayState.Shop:
                ClearAndPushScene("Item");
                break;
            case PlayState.Pet:
                ClearAndPushScene("Pet");
                break;
            case PlayState.Option:
                ClearAndPushScene("Option");
                break;
            case PlayState.DungeonGate:
                ClearAndPushScene("DungeonGate");
                break;
            case PlayState.EndDungeon:
                ChangeScene("DungeonResult");
                break;
        }
    }
	
	/// <summary>
	/// Logs the request with the current server state before toggling the overlay.
	/// </summary>
	public void ShowConnecting(bool conn){
                Log.Normal(Log.Category.General, string.Format("ShowConnecting( {0} ), ServerState( {1} )", conn, ServerMgr.Instance.ServerState.ToString()));
			connecting.SetActive(conn);
	}
	
        public bool IsConnecting()
        {
            return connecting.activeSelf;
        }

	/// <summary>
	/// Enter opens the command line keeping any earlier text, or closes it if it is open.
	/// </summary>
	void OnDSEnterKey()
	{
		if (!isCommandLineMode)
		{
				ShowCommandLine(false);
		}
		else
		{
			HideCommandLine();
		}
	}
	
	/// <summary>
	/// The text comes from the source's UIEventHandler. It is sent to the server manager's
	/// OnCommand only while the command line is open and the text is non-empty, and a missing
	/// receiver raises no error.
	/// </summary>
	void OnCheatSubmit(GameObject source)
	{
		string text = source.GetComponent<UIEventHandler>().inputStr;
		
		if (isCommandLineMode && text.Length > 0)
		{
			ServerMgr.Instance.SendMessage("OnCommand", text, SendMessageOptions.DontRequireReceiver);
		}
	}


	
	/// <summary>
	/// Activates the input if needed and slides it to y = 0 over 0.2 s. It sets
	/// UICamera.selectedObject only after the slide, giving the input NGUI focus.
	/// </summary>
	public IEnumerator ShowCommandLineInternal()
	{
		if (!inputCommand.activeSelf)
		{
			inputCommand.SetActive(true);
		
		}
		
		Vector3 pos = inputCommand.transform.localPosition;
		pos.y = 0f;
		TweenPosition.Begin(inputCommand, 0.2f, pos);

		yield return new WaitForSeconds(0.2f);

		UICamera.selectedObject = inputCommand;
	}
	
	/// <summary>
	/// An upward drag passes true and empties the first child label; Enter passes false and keeps
	/// earlier text.
	/// </summary>
	public void ShowCommandLine(bool clearText)
	{
	    if (!enableCommandLine) return;

		isCommandLineMode = true;
		
		if (clearText)
            inputCommand.GetComponentInChildren<UILabel>().text = string.Empty;

        StartCoroutine(ShowCommandLineInternal());
	}

	/// <summary>
	/// Slides the input to y = -960 without deactivating it, and clears isCommandLineMode at once
	/// rather than after the slide.
	/// </summary>
	public void HideCommandLine()
	{
		Vector3 pos = inputCommand.transform.localPosition;
		pos.y = -960;
		TweenPosition.Begin(inputCommand, 0.2f, pos);
		
		isCommandLineMode = false;
	}
	
	/// <summary>
	/// A drag step with y above 10 opens the command line with cleared text, and below -10 closes
	/// it; steps between -10 and 10 do nothing.
	/// </summary>
	void OnScreenDrag(GameObject source)
	{
        Vector2 delta = source.GetComponent<UIEventHandler>().dragDelta;
		if(delta.y > 10f){
			ShowCommandLine(true);
		}
		if(delta.y < -10f){
			HideCommandLine();
		}
	}
	
	void OnBattleSlotStateChanged(BattleSlotState _state)
	{
        // Null states are dropped. PLAYER and FRIEND share one root; BroadcastMessage reaches
        // every component on the chosen root and its children, and other slot types are ignored.
        if (_state == null) return;
		switch(_state.type)
		{
		case BattleSlotType.PLAYER:		
		case BattleSlotType.FRIEND:
			dungeonPlayerAndFriendRoot.BroadcastMessage("OnBattleSlotStateChanged", _state, SendMessageOptions.DontRequireReceiver);
			break;
		case BattleSlotType.PET:
			dungeonPetRoot.BroadcastMessage("OnBattleSlotStateChanged", _state, SendMessageOptions.DontRequireReceiver);
			break;
		case BattleSlotType.ITEM:
			dungeonItemRoot.BroadcastMessage("OnBattleSlotStateChanged", _state, SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
}
