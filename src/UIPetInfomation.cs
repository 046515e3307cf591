/*
 * Shows a detail page for one pet and lets the player act on it according to a mode set
 * beforehand. A caller first stores the mode, the pet, an optional previous pet and an event
 * handler through the static Init, and OnEnable then reads those statics to fill the name, grade
 * stars, images, skill bars and the buttons for that mode. The action handlers share the m_decided
 * flag so that one action runs per showing. Choose and equip forward the pet to the handler by
 * message, while sell and BUNHAE confirm by dialog, send a server request and mark the pet select
 * page dirty before popping the page. The go-to buttons clear back to the Pet page and hand the
 * pet to the next page through its static fields.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIPetInfomation : MonoBehaviour
{
	/// <summary>
	/// Selects which action buttons OnEnable shows; it is read from the static mode field, so it
	/// must be set through Init before the page is enabled.
	/// </summary>
	public enum Mode {
		NONE,
		CHOOSE,
		UNCHOOSE,
		EQUIP,
		UNEQUIP,
		GUIDE,
		OK,
		SELL,
		FRIEND,
		BUNHAE
	}

	public UIPetBar petBar;

	public UIButton buttonChoose;
	public UIButton buttonEquip;
    public UIButton buttonSell;
	public UIButton buttonGuide;

	public UIPetSkillBar[] skillBar = new UIPetSkillBar[8];
	public GameObject m_goequip;
	public UIButton m_gocompose;
	public UIButton m_gotraining;
	public UIButton m_gobuildup;
	public UIButton m_bunhae;
	public UIGrid skillGrid;

	public UITexture imageLarge;
	public UIScrollView pageDraggablePanel;
	/// <summary>
	/// Set on each enable and cleared by the first Update, so the scroll position is reset once per
	/// showing.
	/// </summary>
	private bool pageDraggablePanelDirty = true;

	public GameObject[] m_gradestar = new GameObject[6];
	public UIPetName m_petname;

	public UISprite buttonFavorite;
	public GameObject FavoriteRoot;
	public GameObject CutInRoot;
	
	public UILabel IndexLabel;
	public UILabel typelabel;
	public UITexture m_background;

	/// <summary>
	/// Each action handler returns early while this is true, and OnEnable clears it; the sell and
	/// BUNHAE coroutines also clear it when the player declines, so the page stays usable.
	/// </summary>
	private bool m_decided = false;
	/// <summary>
	/// These statics are shared by every instance and written only by Init; they persist across
	/// showings, so an enable without a fresh Init shows the last pet again.
	/// </summary>
	private static Mode mode;
	private static PetData petData;
	private static PetData prevpetdata;
	private static GameObject eventHandler;

    /// <summary>
    /// When true, the choose button is disabled for locked pets; OnDisable resets it, so a caller
    /// must set it again before each showing.
    /// </summary>
    public static bool m_feed = false;

	/// <summary>
	/// Only stores the values; it must run before the page is enabled, because OnEnable reads them.
	/// </summary>
	public static void Init(Mode _mode, PetData _petData, PetData _prevpetdata, GameObject _eventHandler)
	{
		mode = _mode;
		petData = _petData;
		prevpetdata = _prevpetdata;
		eventHandler = _eventHandler;
	}

	void OnEnable()
	{
		m_decided = false;

		// With no pet nothing is filled, and the page keeps whatever the last showing left.
		if(petData == null){
			return;
		}

		pageDraggablePanelDirty = true;

		m_petname.SetPetData(petData);

		// Star i is shown when i is below the grade, so grade 3 lights stars 0 to 2 and any grade
		// above 6 lights all six.
		for(int i=0;i<6;++i){
			m_gradestar[i].SetActive(i<petData.m_grade);
		}

		// The large image stays hidden unless a texture name exists; the cut image is cached here
		// so OnCutInButtonClicked can fetch it later.
		imageLarge.enabled = false;
		if (!string.IsNullOrEmpty(petData.Texture))
		{
			ResourceMgr.Instance.LoadPetImage(petData.Texture, imageLarge);
			ResourceMgr.Instance.CachingBundleData (ResourceType.MONSTER_IMAGE, petData.Texture + "_CUT");
		}

		petBar.SetPetDataPrev(prevpetdata);
		petBar.SetPetData(petData);
		petBar.m_nameroot.SetActive(false);

		// Orders the eight skill slots as slot 7 first, then 0 to 6, with filled slots ahead of
		// empty ones; if only slots 2 and 7 hold skills, slotorder becomes 7, 2, 0, 1, 3, 4, 5, 6.
		int[] order = { 7, 0, 1, 2, 3, 4, 5, 6 };
		List<int> slotorder = new List<int>();
		for(int i=0;i<8;++i){
			if(petData.m_skilllist[order[i]] != null){
				slotorder.Add(order[i]);
			}
		}
		for(int i=0;i<8;++i){
			if(petData.m_skilllist[order[i]] == null){
				slotorder.Add(order[i]);
			}
		}
		for(int i=0;i<8;++i){
			skillBar[i].SetPetSkillData(petData, slotorder[i]);
		}

		skillGrid.Reposition();

		UpdateChooseButton();
		// Each action button is visible only in its own mode; SELL mode also shows the go-to
		// buttons for equip, compose, training and build-up.
		buttonEquip.gameObject.SetActive(mode == Mode.EQUIP);
		if (mode == Mode.EQUIP)
			buttonEquip.isEnabled = true;
        buttonSell.gameObject.SetActive(mode == Mode.SELL);
		m_goequip.SetActive(mode == Mode.SELL);
		m_gocompose.gameObject.SetActive(mode == Mode.SELL);
		m_gotraining.gameObject.SetActive(mode == Mode.SELL);
		m_gobuildup.gameObject.SetActive(mode == Mode.SELL);
		m_bunhae.gameObject.SetActive(mode == Mode.BUNHAE);

		if(mode == Mode.SELL){
			// Compose needs a level below the limit, training needs fewer than 3 steps and a
			// SKILL_BASE other than "FALSE", and build-up needs a grade below 7 plus both build-up
			// checks.
			m_gocompose.isEnabled = (petData.m_level < petData.Limit_Level);
			m_gotraining.isEnabled = (petData.m_trainingstep < 3 && petData.m_tabledata.SKILL_BASE != "FALSE");
            m_gobuildup.isEnabled = petData.m_grade < 7 && petData.BuildUpBaseAble && petData.AllSkillTierUp;
        }
		buttonGuide.gameObject.SetActive(mode == Mode.GUIDE);
        FavoriteRoot.SetActive(mode != Mode.GUIDE && mode != Mode.FRIEND);

		UpdateSellButton();
		UpdateFavorite();

        petData.PlayVoice(VoiceType.PetSelect);

        IndexLabel.text = string.Format("No. {0}", petData.Index);

        Pet_Stat_Adj_Data typedata=DSTableDB.Pet_Stat_Adj.rowsByTYPE[petData.m_tabledata.STRING_TYPE];
        typelabel.text = typedata.COLOR+DSUtil.OutputString(typedata.STRING_NAME,StringTableType.NORMAL);

		// Grades 1 and 2 use the first background, 3 and 4 the second, and any other grade,
		// including 0, the third.
		if((petData.m_grade>=1)&&(petData.m_grade<=2))
			ChangeBackground("BG_SummonCut_001");
		else if((petData.m_grade>=3)&&(petData.m_grade<=4))
			ChangeBackground("BG_SummonCut_002");
		else
			ChangeBackground("BG_SummonCut_003");
	}

	/// <summary>
	/// Also drops the cached monster images, including the cut image cached in OnEnable.
	/// </summary>
	void OnDisable(){
        m_feed = false;
		ResourceMgr.Instance.ClearCaching (ResourceType.MONSTER_IMAGE);
	}

	/// <summary>
	/// Loads from Resources under UI/Texture; when the load fails, the background object is hidden
	/// instead of keeping an old texture.
	/// </summary>
	void ChangeBackground(string aFileName)
	{
		string t_path = "UI/Texture/" + aFileName;
		
		Texture t_texture = Resources.Load(t_path) as Texture;
		if (null != t_texture)
		{
			m_background.gameObject.SetActive(true);
			m_background.mainTexture = t_texture;
			m_background.MarkAsChanged();
		}
		else 
			m_background.gameObject.SetActive(false);
	}

	void Update(){
		if(pageDraggablePanelDirty){
			pageDraggablePanel.ResetPosition();
			pageDraggablePanelDirty = false;
		}

		// Checked every frame: once the page is scrolled past x = -630, a tutorial waiting for the
		// second info page is told it may go on.
		if(pageDraggablePanel.transform.localPosition.x < -630.0f){
			UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitPetInfoPage2);
		}
	}

	void OnOkButtonClicked(GameObject source){
		if(m_decided){
			return;
		}
		m_decided = true;

		GALRALIX.UI.PopPage();
	}

	void OnCloseButtonClicked(GameObject source)
	{
		if (m_decided)
			return;
		m_decided = true;

		GALRALIX.UI.PopPage();
	}

	void OnChooseButtonClicked(GameObject source)
	{
		if (m_decided)
			return;
		m_decided = true;


		// The handler is made active for the message and then restored, because Unity does not
		// send messages to inactive objects.
		if (eventHandler)
		{
			bool active = eventHandler.activeSelf;
			eventHandler.SetActive(true);
			eventHandler.SendMessage("OnPetChoose", petData, SendMessageOptions.DontRequireReceiver);
			eventHandler.SetActive(active);
		}
		GALRALIX.UI.PopPage();
	}

	void OnEquipButtonClicked(GameObject source)
	{
		if (m_decided)
			return;
		m_decided = true;

		if (eventHandler)
		{
			bool active = eventHandler.activeSelf;
			eventHandler.SetActive(true);
			eventHandler.SendMessage("OnPetEquip", petData, SendMessageOptions.DontRequireReceiver);
			eventHandler.SetActive(active);
		}
		GALRALIX.UI.PopPage2();
	}

    void OnSellButtonClicked(GameObject source)
    {
        if (m_decided)
            return;
        m_decided = true;

        StartCoroutine(SellCoroutine());
    }

    IEnumerator SellCoroutine()
    {
        bool confirm = false;
        // Grades up to 2 get the plain confirmation text; higher grades get the rare-pet text.
        string msg = DSUtil.OutputString(petData.m_grade <= 2 ? "STR_UI_COMMON_WINDOWSELLCONFIRM_CONTENT" : "STR_UI_COMMON_WINDOWSELLCONFIRM_RAREPET", StringTableType.UI);
        yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.YES_NO, msg, true, delegate(bool x) { confirm = x; }));

        // On yes the pet's unique id, narrowed to int, is sent as a one-item list; on no,
        // m_decided is cleared so another action can run.
        if (confirm)
        {
            var packet = new DS_ServerClient.CSPacket.SellPetReq();
            packet.PetUIDList = new List<int>();
            packet.PetUIDList.Add((int)petData.UniqueId);

            yield return StartCoroutine(GALRALIX.Server.SendAndWait(packet, null));

            // Marks the pet select page for a refresh so it rebuilds its list when shown again.
            UIPetSelect.m_dirty = true;

            GALRALIX.UI.PopPage();
        }
        else
            m_decided = false;
    }

	void OnCutInButtonClicked(GameObject source)
	{
		if (petData == null)
			return;

		// Uses the cut image cached in OnEnable at scale 1; when it is not cached, it falls back
		// to the large image at scale 2.
		float imagescale = 1.0f;

		Texture cutin = ResourceMgr.Instance.GetCachingBundleData (ResourceType.MONSTER_IMAGE, petData.Texture + "_CUT") as Texture;
		if (cutin == null) {
			imagescale = 2.0f;
			cutin = imageLarge.mainTexture;
		}

		GameObject effectobj = Resources.Load("FX/Cut_In/CUT_IN_PLAYER") as GameObject;
		if(effectobj){
			effectobj = (GameObject)GameObject.Instantiate(effectobj);
			effectobj.transform.parent = CutInRoot.transform;
			effectobj.transform.localScale = Vector3.one;
			effectobj.GetComponent<EffectCutIn>().SetTexture(cutin, imagescale);
			effectobj.transform.localPosition = new Vector3(0, 0, -100);
		}
	}

	void OnBunhaeButtonClicked(GameObject source)
	{
		if (m_decided)
			return;
		m_decided = true;

		StartCoroutine(BunhaeCoroutine());
	}

	IEnumerator BunhaeCoroutine()
	{
		bool confirm = false;
		string soulformat = DSUtil.OutputString("STR_UI_PET_BUNHAE_SOULSTONE", StringTableType.UI);
		// The first line shows the pet's grade and SOULSTONE times (1 + training step); with
		// SOULSTONE 10 and training step 2 the count is 30.
		string str = string.Format(soulformat, petData.m_grade, petData.m_tabledata.SOULSTONE * (1 + petData.m_trainingstep))+"\n";
		string msg = DSUtil.OutputString(petData.m_grade <= 2 ? "STR_UI_PET_BUNHAE_CONFIRM" : "STR_UI_PET_BUNHAE_CONFIRMRARE", StringTableType.UI);
		yield return StartCoroutine(GALRALIX.UI.ShowDialogVarAndWait(UIDialog.Type.YES_NO, string.Format(msg, str), true, delegate(bool x) { confirm = x; }));

		if (confirm)
		{
			var packet = new DisassemblyPetReqPacket();
			packet.PetUIdList = new List<int>();
			packet.PetUIdList.Add((int)petData.UniqueId);

			JObject jobj = null;
			// The response arrives as JSON; when it is null the dialog steps are skipped and the
			// page stays open.
			yield return StartCoroutine(GALRALIX.Server.SendAndWait(packet, delegate(JObject x)
			{
				jobj = x;
			}));

			if (jobj != null)
            {
                var ans = jobj.ToObject<DisassemblyPetAnsPacket>();

				str = string.Empty;
				// Lists each of the six ItemArray entries with a positive count, using index + 1
				// as the grade; ItemArray {0, 4, 0, 0, 0, 0} gives one line for grade 2 with 4.
				for(int i = 0; i < 6; ++i)
				{
					if (ans.ItemArray[i] > 0)
						str += string.Format(soulformat, i + 1, ans.ItemArray[i])+"\n";
				}

				DSUtil.AddEffect(gameObject, "Chest/FX_CHEST_02");
				msg = DSUtil.OutputString("STR_UI_PET_BUNHAE_RESULT", StringTableType.UI);
				yield return StartCoroutine(GALRALIX.UI.ShowDialogVarAndWait(UIDialog.Type.OK, string.Format(msg, str), true, null));

				UIPetSelect.m_dirty = true;

				GALRALIX.UI.PopPage();
				yield break;
			}
		}
		// Reached when the player declines or no response arrives, so the buttons work again.
		m_decided = false;
	}

	/// <summary>
	/// Visible only in CHOOSE mode, and enabled there unless m_feed is set and the pet is locked.
	/// </summary>
	void UpdateChooseButton()
	{
		buttonChoose.gameObject.SetActive(mode == Mode.CHOOSE);
		buttonChoose.isEnabled = (mode == Mode.CHOOSE && (!m_feed || !PlayerData.Instance.CheckLock(petData)));
	}

    /// <summary>
    /// The checkbox follows the lock state; the choose button is refreshed too because its enable
    /// rule depends on the same lock.
    /// </summary>
    void UpdateFavorite()
    {
		if (PlayerData.Instance.CheckLock(petData))
			buttonFavorite.spriteName = "img_checkbox_full_001";
		else
			buttonFavorite.spriteName = "img_checkbox_empty_001";

		petBar.petIcon.UpdateFavoriteIcon();


		UpdateChooseButton();
    }

	/// <summary>
	/// Reads the mode of the pet select page, not this page's mode, and disables the button for a
	/// pet that is locked or in a deck.
	/// </summary>
	void UpdateSellButton()
	{
		if (UIPetSelect.m_mode == PetSelectMode.SELL)
			buttonSell.isEnabled = !PlayerData.Instance.CheckLock(petData) && !PlayerData.Instance.CheckPetInDeck(petData);

		if (UIPetSelect.m_mode == PetSelectMode.BUNHAE)
			m_bunhae.isEnabled = !PlayerData.Instance.CheckLock(petData) && !PlayerData.Instance.CheckPetInDeck(petData);
	}

	/// <summary>
	/// Toggles the lock, saves it, then refreshes both buttons that depend on it.
	/// </summary>
	void OnClickFavorite()
	{
		if (petData == null)
			return;

		if (PlayerData.Instance.CheckLock(petData))
			PlayerData.Instance.RemoveLock(petData);
		else
			PlayerData.Instance.AddLock(petData);

		PlayerData.Instance.SaveFavoriteData();

		UpdateSellButton();
		UpdateFavorite();
	}

	void OnClickGoEquip()
	{
		// Each go-to handler first clears back to the Pet page, so the target page is pushed
		// directly above it.
		GALRALIX.UI.ClearAndPushPage("Pet");

		UIPetEquip.m_temppetgroup = PlayerData.Instance.m_petgroup;
		UIPetEquip.SetCurrentDeck();

		GALRALIX.UI.PushPage("Pet_Equip");
	}

	void OnClickGoCompose()
	{
		GALRALIX.UI.ClearAndPushPage("Pet");

		UIPetCompose.needreset = true;
		// The compose page picks up the pet from this static field.
		UIPetCompose.m_reservedpet = petData;
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.PushPage("PetCompose");
	}

	void OnClickGoTraining()
	{
		GALRALIX.UI.ClearAndPushPage("Pet");

		UIPetTraining.m_reservedpet = petData;
		UIPetTraining.m_dirty = true;
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.PushPage("PetTraining");
	}

	void OnClickGoBuildup()
	{
		GALRALIX.UI.ClearAndPushPage("Pet");

		UIPetBuildUp.needreset = true;
		UIPetBuildUp.m_reservedpet = petData;
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.PushPage("PetBuildUp");
	}
}
