/*
 * Drives the player's hero page. On enable it copies the local player's equipped items and pets
 * into a private UIPC, recomputes stats, and fills the labels, the character icon, eleven
 * equipment slots and six pet slots. Slot clicks open an item detail window or push the pet info
 * page. The greeting editor stores the memo locally and sends it to the server.
 */
using UnityEngine;
using DS_ServerClient;
using SettingDefine;

public class UIHero : MonoBehaviour
{
	private UIPC pc = new UIPC();
	public UILabel helloText;
	public UIInput helloInputText;
	public GameObject windowHello;

	public UIScrollView draggablePanel = null;
	public UILabel attack;
	public UILabel defence;
	public UILabel accuracy;
	public UILabel evade;
	public UILabel hp;
	public UILabel m_powerRank;

	public GameObject PCIconRoot;
	private UIPCIcon PCIcon;

	public GameObject m_itemwindow;
	public UIItemBar itemUI;
	/// <summary>
	/// Indices 0-5 are equipment slots and 6-10 are consumable slots; Awake tags each one with its
	/// ItemSlotIndex, so all eleven must be assigned in the inspector.
	/// </summary>
	public UIItemEquipSlot[] m_itemslot = new UIItemEquipSlot[11];
	public UIIconSlot[] m_petslot = new UIIconSlot[6];

	/// <summary>
	/// Static, so one flag is shared by every UIHero instance.
	/// </summary>
	private static bool pageDirty = true;

	void Awake()
	{
		for (int i=0; i<11; i++)
		{
			m_itemslot[i].SetItemSlotIndex((ItemSlotIndex)i);
		}
	}

	void OnEnable()
	{
		m_itemwindow.SetActive(false);
		windowHello.SetActive(false);

		OnUserDataChanged(PlayerData.Instance);
	}

	void Update()
	{
		if (pageDirty)
		{
			draggablePanel.ResetPosition();
			pageDirty = false;
		}
	}

	void OnUserDataChanged(UserData data)
	{
		if (data == null)
			return;

		// UIPC's formulas read items by position, so the order matters: six equipment entries (0
		// main, 1 sub) first, then five consumables.
		pc.items.Clear();
		pc.items.Add(data.EquipItem[0]);
		pc.items.Add(data.EquipItem[1]);
		pc.items.Add(data.EquipItem[2]);
		pc.items.Add(data.EquipItem[3]);
		pc.items.Add(data.EquipItem[4]);
		pc.items.Add(data.EquipItem[5]);

		pc.items.Add(data.EquipConsumeItem[0]);
		pc.items.Add(data.EquipConsumeItem[1]);
		pc.items.Add(data.EquipConsumeItem[2]);
		pc.items.Add(data.EquipConsumeItem[3]);
		pc.items.Add(data.EquipConsumeItem[4]);

		pc.pets.Clear();
		pc.pets.Add(data.EquipPet[0]);
		pc.pets.Add(data.EquipPet[1]);
		pc.pets.Add(data.EquipPet[2]);
		pc.pets.Add(data.EquipPet[3]);
		pc.pets.Add(data.EquipPet[4]);
		pc.pets.Add(data.EquipPet[5]);

		// Stats are computed from the items and pets lists, so both must be filled before this
		// call.
		pc.UpdateStats((int)data.m_level);

		// power rank
		if (m_powerRank != null)
			m_powerRank.text = string.Format(DSUtil.OutputString("STR_UI_DUNGEON_STAGE_POPUP_STAGE_INFO_TARGET_RANK", StringTableType.UI), data.GetPowerRank());

		UILabelFormat.Format(attack, pc.attack);
		UILabelFormat.Format(defence, pc.defence);
		UILabelFormat.Format(evade, pc.evade);
		UILabelFormat.Format(accuracy, pc.accuracy);

		UILabelFormat.Format(accuracy, pc.accuracy);

		hp.text = string.Format("HP: {0}", pc.hp);

		// The icon prefab is instantiated only once and kept; later refreshes only change its
		// image.
		if (PCIcon == null)
		{
			GameObject prefab	= (GameObject)UnityEngine.Resources.Load("UI/Prefab/PCIcon");
			GameObject newIcon	= (GameObject)GameObject.Instantiate(prefab);

			newIcon.transform.parent = PCIconRoot.transform;
			newIcon.transform.localPosition = new Vector3(0,0,0);
			newIcon.transform.localRotation = Quaternion.identity;
			newIcon.transform.localScale = Vector3.one;
			PCIcon = newIcon.GetComponent<UIPCIcon>();
		}

		PCIcon.SetImage(data.m_texture, data.m_class);
		
		for (int i=0; i<11; i++)
		{
			ItemData itemdata = null;
			// Slots below 6 map straight to ItemEquipType, and the rest map to
			// ConsumeItemEquipType offset by 6, so slot 8 shows consumable type 2.
			if (i < 6) {
				itemdata = data.GetEquipedItemInfo((ItemEquipType)i);
			}
			else {
				itemdata = data.GetEquipedConsumeItemInfo((ConsumeItemEquipType)(i - 6));
			}
			
			m_itemslot[i].SetItemData(itemdata);
		}

		// A two-handed primary weapon is also shown in slot 1 and that slot is disabled. Otherwise
		// slot 1 is explicitly re-enabled, because the same slot component persists across
		// refreshes.
		ItemData primaryWeapon = data.GetEquipedItemInfo(ItemEquipType.PRIMARY);
		if (primaryWeapon != null && primaryWeapon.ItemCategory == ItemCategory.TWOHAND	) {
			m_itemslot[1].SetItemData(primaryWeapon);
			m_itemslot[1].GetIconSlot().SetDisable(true);
		} else {
			m_itemslot[1].GetIconSlot().SetDisable(false);
		}
		
		helloText.text = data.Memo;
		helloInputText.value = data.Memo;

		// update Equiped Pet :
		for (int i = 0; i < 6; ++i)
			UpdateEquipedPetSlot(m_petslot[i], i);        
	}

	 void UpdateEquipedPetSlot(UIIconSlot slot, int i)
	{
		// Every slot is told its index out of six, and pet data is set only when the player has at
		// least i+1 equipped pets.
		slot.SetPetSlot(i, 6);

		if (PlayerData.Instance.EquipPet.Count > i)
			slot.SetPetData(PlayerData.Instance.EquipPet[i]);
	}

	void OnHandClicked(GameObject source)
	{
		windowHello.SetActive(true);
		
	}
	void OnHelloSubmit(GameObject source)
	{
		// Tabs and newlines are stripped first, so the label, the local player data and the
		// UpdateMemoReqPacket all carry the same text.
		helloText.text = helloInputText.value.Replace("\t",string.Empty).Replace("\n",string.Empty);
		PlayerData.Instance.Memo = helloText.text;
		GALRALIX.Server.Send(new DS_ServerClient.CSPacket.UpdateMemoReqPacket { Memo = helloText.text });
	}
	void OnEquipSlotClicked(GameObject source)
	{
		UIItemEquipSlot slot = source.GetComponent<UIItemEquipSlot>();
		if (slot == null)
			return;
		
		ShowItemWindow(slot.GetItemData());
	}

	void OnPetSlotClick(GameObject source)
	{
		// The slot component may sit below the clicked object; a slot without pet data opens
		// nothing.
		UIIconSlot itemIcon = source.GetComponentInChildren<UIIconSlot>();

		if (itemIcon == null)
			return;

		if (itemIcon.GetPetData() == null)
			return; //이상태에서 여기로 올경우 에러가 난다 이상.

		UIPetInfomation.Init(UIPetInfomation.Mode.OK, itemIcon.GetPetData(), null, gameObject);
		GALRALIX.UI.PushPage("Pet_Info");
	}

	void ShowItemWindow(ItemData itemdata)
	{
		if (itemdata == null)
			return;
		
		m_itemwindow.SetActive(true);
		// Passes null as the previous item before setting the new one, so the window shows this
		// item on its own.
		itemUI.SetItemDataPrev(null);
		itemUI.SetItemData(itemdata);
	}
	
	void OnClickCloseItemWindow()
	{
		m_itemwindow.SetActive(false);
	}
}
