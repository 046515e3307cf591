/*
 * Lets the player pick a character from a grid of icons while three class portraits sit in a
 * wrapping horizontal carousel. Depending on the static mode, it then either changes the current
 * character through an item-use request or sends a new-user request. Init builds the icons and
 * portrait widgets once. OnEnable resets the scroll views and portraits, then selects the first
 * icon, which starts three asynchronous portrait loads. Until every load has called back, Update
 * skips its label refresh and icon clicks are ignored. AdjustPosition runs every frame to wrap the
 * portraits and to pick the centred class.
 */
using UnityEngine;
using GALRALIX;
using System.Collections;
using DS_ServerClient;
using Newtonsoft.Json.Linq;
using DS_Client_Network;
public class UIChangeCharacter : MonoBehaviour
{
	public enum Mode { Create, Change, }
	/// <summary>
	/// Static, so the mode is shared by all instances and must be set before the page is enabled.
	/// OnEnable, OnClickCancel and OnClickOk all branch on it.
	/// </summary>
	public static Mode m_mode = Mode.Change;

	public UISprite m_nextclassicon;
	public UISprite m_prevclassicon;

	public UILabel m_nextclasslabel;
	public UILabel m_prevclasslabel;

	public UILabel m_title;

	public UISprite m_classicon;
	public UILabel m_classname;

	public UIGridEx m_icongrid;
	public UIScrollView m_iconscrollview;
	public GameObject m_portraitroot;
	public UIScrollView m_portraitscrollview;

	public GameObject m_changebuttonroot;
	public GameObject m_createbuttonroot;

	public GameObject m_charnameroot;
	public UIInput m_charname;

	public GameObject m_newstart;

	private PetClass m_class;
	private UITexture[] m_portrait = new UITexture[3];

	/// <summary>
	/// Reset to 10000 on every enable, then overwritten by the ID of the selected icon.
	/// </summary>
	private int	m_charid = 10000;
	/// <summary>
	/// One pending-load flag per portrait index: 0 WAR, 1 ROG, 2 MAG. UpdateUI sets all three, and
	/// each UpdatePortrait callback clears its own.
	/// </summary>
	private bool[] m_waitingupdate = new bool[3] {false, false, false};
	/// <summary>
	/// Width of one carousel slot. The three slots together span 1920 units.
	/// </summary>
	private float m_portraitwidth = 640;

	private bool inited = false;

	private GameObject m_firsticon;

	void Init()
	{
		// 현재 케릭터와 가지고 있는 케릭터를 표시한다.
		foreach(var v in DSTableDB.Character.rowsByID) {
			Character_Data cd = v.Value;
			// Only rows whose NAME starts with "PC_" get an icon. The first one met in the table's
			// iteration order becomes the default selection.
			if(cd.NAME.StartsWith("PC_")) {
				GameObject newicon = m_icongrid.AddItem();
				var iconlogic = newicon.GetComponent<UIPCIcon>();
				iconlogic.SetData(cd, PetClass.WAR);
				iconlogic.ClassIcon.gameObject.SetActive(false);
				iconlogic.glow.SetActive(false);

				if(m_firsticon == null)
					m_firsticon = newicon;
			}
		}

		for(int i=0; i<3; i++) {
			GameObject icon = NGUITools.AddChild(m_portraitroot);
			// Each widget is named after the PetClass cast of its index, and that same index order
			// is what AdjustPosition and Update's string table rely on.
			icon.name = ((PetClass)i).ToString();
			m_portrait[i] = icon.AddComponent<UITexture>();
		}
		inited = true;
	}

	public static int m_itemid = 0;	

	void AdjustPosition()
	{
		float portraitscrollviewposx = m_portraitscrollview.transform.localPosition.x;

		for(int i=0; i<3; i++) {
			// Wraps each portrait so its on-screen position (its x plus the scroll offset) stays
			// within ±1.5 slot widths. Example: with the scroll at -1000 and the portrait at 0,
			// the sum is -1000, below -960, so x becomes 1920 and the sum becomes 920, which is
			// kept.
			float x = m_portrait[i].transform.localPosition.x;
			while(x + portraitscrollviewposx < m_portraitwidth*(-1.5f)) x += (m_portraitwidth * 3);
			while(x + portraitscrollviewposx > m_portraitwidth*(+1.5f)) x -= (m_portraitwidth * 3);
			m_portrait[i].transform.localPosition = new Vector3(x, -105, 0);

			// A portrait counts as centred when it is within half a width of the middle; the
			// centred one gets depth -190 so it draws above the others. If none is centred,
			// m_class keeps its previous value.
			bool center = (Mathf.Abs(x + portraitscrollviewposx) < m_portraitwidth/2);
			m_portrait[i].depth = center ? -190 : -200;
			
			if(center) {
				if(i==0)
					m_class = PetClass.WAR;
				else if(i==1)
					m_class = PetClass.ROG;
				else if(i==2)
					m_class = PetClass.MAG;
			}
		}
	}

	void OnEnable()
	{
		UserData.m_lastverifytype = VerifyDataErrorType.ALL;
		m_charnameroot.SetActive(UIChangeCharacter.m_mode == Mode.Create);
		if(UIChangeCharacter.m_mode == Mode.Create)
			PlayerData.Instance.m_machinechangepassword = string.Empty;
		if(!inited)
			Init();

		m_title.text = DSUtil.OutputString(UIChangeCharacter.m_mode == Mode.Change ? "STR_UI_CHANGECHARACTER_TITLE" : "TITLE_LABEL_0", StringTableType.UI);
	
		// Position and clipOffset are both zeroed so each opening shows the first portrait with no
		// leftover scroll.
		m_charid = 10000;
		m_iconscrollview.transform.localPosition = Vector3.zero;
		if(m_iconscrollview.panel != null)
			m_iconscrollview.panel.clipOffset = Vector2.zero;

		m_portraitscrollview.transform.localPosition = Vector3.zero;
		if(m_portraitscrollview.panel != null)
			m_portraitscrollview.panel.clipOffset = Vector2.zero;

		UIPCIcon[] icons = m_icongrid.GetComponentsInChildren<UIPCIcon>();
		foreach(UIPCIcon logic in icons)
			logic.glow.SetActive(false);

		for(int i=0; i<3; i++) {
			// Lays the portraits out at x 0, 640 and 1280 and hides them until their new textures
			// arrive.
			m_portrait[i].transform.localPosition = new Vector3(i * m_portraitwidth, 105, 0);
			m_portrait[i].mainTexture = null;
			m_portrait[i].enabled = false;
			m_waitingupdate[i] = false;
		}
		AdjustPosition();

		m_charname.gameObject.SetActive(UIChangeCharacter.m_mode == Mode.Create);
		m_charname.label.text = string.Empty;

		m_changebuttonroot.SetActive(UIChangeCharacter.m_mode == Mode.Change);
		m_createbuttonroot.SetActive(UIChangeCharacter.m_mode == Mode.Create);

		m_newstart.transform.localPosition = new Vector3(ServerMgr.Instance.IsTestServer  ? 0 : 160, -400, 0); // 서버 컨텍에 따라서 텍스트 길이가 달라져 위치시킨다.

		// Selecting the first icon sets m_charid and starts the portrait loads.
		OnPCIconClicked(m_firsticon);

		m_okclicked = false;
	}

	void Update()
	{
		// Runs before the waiting check so the wrapping keeps up with dragging even while textures
		// load.
		AdjustPosition();
		if(IsWaitingUpdate())
			return;

		// Indexed by the PetClass integer value, so it assumes the order WAR, ROG, MAG.
		string[] classdesc = new string[3] { "STR_UI_PC_WAR", "STR_UI_PC_ROG", "STR_UI_PC_MAG" };
		m_classicon.spriteName = DSUtil.ClassSprName(m_class) + "_b";
		m_prevclassicon.spriteName = DSUtil.ClassSprName(DSUtil.PrevClass(m_class)) + "_b";
		m_nextclassicon.spriteName = DSUtil.ClassSprName(DSUtil.NextClass(m_class)) + "_b";
		
		m_prevclasslabel.text = DSUtil.OutputString(classdesc[(int)DSUtil.PrevClass(m_class)], StringTableType.UI);
		m_nextclasslabel.text = DSUtil.OutputString(classdesc[(int)DSUtil.NextClass(m_class)], StringTableType.UI);
		m_classname.text = DSUtil.OutputString(classdesc[(int)m_class], StringTableType.UI);
	}

	/// <summary>
	/// 대기중인 업데이트가 있다.
	/// </summary>
	/// <returns>true - 있다, false - 없다</returns>
	bool IsWaitingUpdate()
	{
		// Before Init there are no portraits to wait for, so the answer is no.
		if(!inited)
			return false;

		for(int i=0; i<3; i++) {
			if(m_waitingupdate[i])
				return true;
		}

		return false;
	}

	void OnPCIconClicked(GameObject source)
	{
		// Clicks are ignored while portraits load, so a second selection cannot start overlapping
		// loads.
		if(IsWaitingUpdate())
			return;

		int count = m_icongrid.GetItemCount();
		for(int i=0; i<count; i++) {
			var iconlogic = m_icongrid.GetItem(i).GetComponent<UIPCIcon>();
			iconlogic.glow.SetActive(false);
		}

		var newiconlogic = source.GetComponent<UIPCIcon>();
		newiconlogic.glow.SetActive(true);
		m_charid = (int)newiconlogic.data.ID;

		SoundMgr.Instance.PlaySound("Sound/UIEffect/SE16-1_MenuButton");

		UpdateUI();
	}

	/// <summary>
	/// Shared load callback. A loaded object that is not a Texture becomes null through the as
	/// cast. MakePixelPerfect sizes the widget to the texture, and clearing the flag lets Update
	/// resume once all three have arrived.
	/// </summary>
	void UpdatePortrait(int index, object texture)
	{
		m_portrait[index].enabled = true;
		m_portrait[index].mainTexture = texture as Texture;

		m_portrait[index].MakePixelPerfect();
		m_portrait[index].MarkAsChanged();
		m_waitingupdate[index] = false;
	}

	void UpdatePortraitWar(object texture)
	{
		UpdatePortrait(0, texture);
	}

	void UpdatePortraitRog(object texture)
	{
		UpdatePortrait(1, texture);
	}

	void UpdatePortraitMag(object texture)
	{
		UpdatePortrait(2, texture);
	}

	void UpdateUI()
	{
		// All flags are raised before any load starts, so Update and icon clicks stay blocked
		// until every callback has returned.
		for(int i=0; i<3; i++)
			m_waitingupdate[i] = true;

		StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, UserData.PortraitTextureIndexToPath(m_charid, PetClass.WAR), UpdatePortraitWar));
		StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, UserData.PortraitTextureIndexToPath(m_charid, PetClass.ROG), UpdatePortraitRog));
		StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, UserData.PortraitTextureIndexToPath(m_charid, PetClass.MAG), UpdatePortraitMag));
	}

	void OnClickCancel()
	{
		if(m_mode == Mode.Change)
			UI.PopPage();
		else if(m_mode == Mode.Create)
			UI.PushPage("Etc_Migration");
	}

	/// <summary>
	/// Blocks repeat confirmations. SendChangeCharacter sets it only after the user says yes and
	/// clears it when the answer is handled. OnEnable also resets it.
	/// </summary>
	bool m_okclicked = false;
	void OnClickOk()
	{
		if(m_okclicked)
			return;

		if(m_mode == Mode.Change) {
			// Picking the character already in use only shows a caution, and no request is sent.
			if(m_charid == PlayerData.Instance.m_charid) {
				UI.ShowDialogVar(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_SAME_CHARID", StringTableType.UI));
				return;
			}

			StartCoroutine(SendChangeCharacter());
		} else if(m_mode == Mode.Create) {
			// 케릭터 이름 필터링
			LoginInfo.Instance.charName = m_charname.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
			LoginInfo.Save();

			// Sent without waiting for an answer. The CharId initializer also stores m_charid in
			// LoginInfo.Instance.charID.
			GALRALIX.Server.Send(new CSPacket.MakeUserAnsPacket {
				MachineId = ServerMgr.Instance.MachineId,
				Name = LoginInfo.Instance.charName,
				CharId = LoginInfo.Instance.charID = m_charid,
				ClientInfo = DSSystemInfo.Get(),
			});
			m_okclicked = false;
		}
	}

	IEnumerator SendChangeCharacter()
	{
		bool confirm = false;
		// Waits for the yes/no answer, and stops if it is no.
		yield return StartCoroutine(UI.ShowDialogAndWait(UIDialog.Type.YES_NO, DSUtil.OutputString("STR_UI_CHANGECHARACTER_CONFIRM", StringTableType.UI), true, x => confirm = x));
		if(!confirm)
			yield break;

		m_okclicked = true;

		// 아이템 사용 요청
		CSPacket.UseItemReqPacket req = new CSPacket.UseItemReqPacket();
		// Change mode uses the static m_itemid item, with the chosen character ID as the value.
		req.Type = UseItemType.UID;
		req.ItemId = m_itemid;
		req.Value = m_charid;

		JObject jobj = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x) => jobj = x));
		if(jobj == null)
			yield break;

		// 아이템 사용 결과
		DS_ServerClient.SCPacket.UseItemAnsPacket ans = jobj.ToObject<DS_ServerClient.SCPacket.UseItemAnsPacket>();
		// On success the local character ID and portrait are updated and the page stack is
		// replaced by "Inn". On failure the shared error message is shown.
		if(ans.ErrorCode != ContentsErrorCode.SUCCESS) {
			DSUtil.ShowShareErrorMessage(ans.ErrorCode);
		} else {
			PlayerData.Instance.m_charid = (DSInt)m_charid;
			PlayerData.Instance.UpdatePortrait();

			UI.ClearAndPushPage("Inn");
		}

		m_okclicked = false;
	}

	void OnClickLeft()
	{
		var sp = m_portraitscrollview.GetComponent<SpringPanel>();
		// A scroll offset of minus a portrait's x centres that portrait, so adding one width
		// centres its left neighbour. Example: with the current portrait at 640 the target is 0,
		// which centres the portrait at 0. AdjustPosition then wraps the slots.
		sp.target = new Vector3(-m_portrait[(int)m_class].transform.localPosition.x + m_portraitwidth, 0);
		sp.enabled = true;
	}

	void OnClickRight()
	{
		var sp = m_portraitscrollview.GetComponent<SpringPanel>();
		// Subtracting one width centres the right neighbour. Example: with the current portrait at
		// 640 the target is -1280, which centres the portrait at 1280.
		sp.target = new Vector3(-m_portrait[(int)m_class].transform.localPosition.x - m_portraitwidth, 0);
		sp.enabled = true;
	}
}
