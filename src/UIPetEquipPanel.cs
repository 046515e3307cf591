/*
 * Shows the six equipped pets beside the player's portrait and stats, and attaches the shared
 * UIPetInventoryPanel with a filter for which inventory pets can be picked. The static
 * selectedSlotIndex marks the active slot. UpdateUI makes that slot glow and selects its pet in
 * the inventory. Inventory and slot clicks change the selection or open the Pet_Info page in a
 * mode chosen by whether the pet is equipped. OnUserDataChanged moves the selection to the first
 * open, empty slot.
 */
using UnityEngine;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using System.Collections.Generic;

public class UIPetEquipPanel : MonoBehaviour
{
	//캐릭터 정보
	public UILabel hp;
	public UILabel attack;
	public UILabel defence;
	public UILabel accuracy;
	public UILabel evade;
	public GameObject PCIconRoot;
	private UIPCIcon PCIcon = null;

	public List<UIPetEquipSlot> equipedSlots = new List<UIPetEquipSlot>();
	public static int selectedSlotIndex = 0;

	private void Awake()
	{
		// The portrait prefab is created once under PCIconRoot, with position, rotation and scale
		// reset so it sits at the root.
		if (PCIcon == null)
		{
			GameObject prefabPCIcon = (GameObject)Resources.Load("UI/Prefab/PCIcon");
			GameObject instPCIcon = (GameObject)GameObject.Instantiate(prefabPCIcon);
			instPCIcon.transform.parent = PCIconRoot.transform;
			instPCIcon.transform.localPosition = new Vector3(0, 0, 0);
			instPCIcon.transform.localRotation = Quaternion.identity;
			instPCIcon.transform.localScale = Vector3.one;
			PCIcon = instPCIcon.GetComponent<UIPCIcon>();
		}
	}

	private void OnEnable()
	{		
		// Without player data or an inventory, the inventory panel is not attached and nothing is
		// drawn.
		if (PlayerData.Instance == null || PlayerData.Instance.PetInventory == null)  
			return;

		UIPetInventoryPanel.Instance.Init(gameObject, InventorySlotEnable);
		UpdateUI();
	}

	/// <summary>
	/// 선택된 슬롯의 펫이 아닌 장착 펫과 같은 이름의 펫은 Disable 시킨다.
	/// </summary>
	private bool InventorySlotEnable(PetData pet)
	{
		// Example: A is equipped in the selected slot and B elsewhere. An inventory pet named B is
		// disabled, while one named A stays enabled because it would only replace the pet in the
		// selected slot.
		PetData data = equipedSlots[selectedSlotIndex].GetPetData();
		string petName = data != null ? data.Name : string.Empty;

		foreach (PetData equip in PlayerData.Instance.EquipPet)
		{
			if (equip == null)
			{
				continue;
			}

			if (equip.Name == pet.Name && petName != pet.Name) 
			{
				return false;
			}
		}

		return true;
	}

	private PetData GetPetData(int i)
	{
		return PlayerData.Instance.EquipPet[i];		
	}

	private void OnUserDataChanged(UserData data)
	{
		// The first refresh redraws the slots. The loop then selects the first slot below the
		// opened count whose EquipPet entry is empty, and the second refresh shows that selection.
		// With no such slot, the selection does not change.
		UpdateUI();

		for (int i = 0; i < 6; i++)
		{
			int openedslot = DSUtil.GetOpenedPetSlot();

			if (i < openedslot && GetPetData(i) == null)
			{
				selectedSlotIndex = i;
				break;
			}
		}

		UpdateUI();
	}

	/// <summary>
	/// 장착된 펫들에게 데이터를 전달한다.
	/// 인벤토리를 갱신한다.
	/// </summary>
	private void UpdateUI()
	{
		if (!PlayerData.Instance)
			return;

		// 장착된 펫들에게 데이터 전달
		int index = 0;
		foreach (UIPetEquipSlot slot in equipedSlots)
		{
			slot.SetPetSlot(index, 6);
			// Slots are filled in list order from EquipPet, so EquipPet must have at least as many
			// entries as equipedSlots.
			slot.SetPetData(PlayerData.Instance.EquipPet[index]);
			index++;
		}

		for (int i = 0; i < equipedSlots.Count; i++)
		{
			if (i == selectedSlotIndex)
			{
				equipedSlots[i].GetIconSlot().SetGlow(true);
				UIPetInventoryPanel.Instance.SetSelect(GetPetData(i));
			}
			else
			{
				equipedSlots[i].GetIconSlot().SetGlow(false);
			}
		}

		PCIcon.SetImage(PlayerData.Instance.m_texture, PlayerData.Instance.m_class);
		// Stats come from UIPC.UpdatePlayer and fill each label through its format.
		UIPC uiPC = UIPC.UpdatePlayer();
		UILabelFormat.Format(hp, new object[] { uiPC.hp });
		UILabelFormat.Format(attack, new object[] { uiPC.attack });
		UILabelFormat.Format(defence, new object[] { uiPC.defence });
		UILabelFormat.Format(accuracy, new object[] { uiPC.accuracy });
		UILabelFormat.Format(evade, new object[] { uiPC.evade });
	}
	
	private void OnInventorySlotClicked(GameObject source)
	{
		PetData petData = source.GetComponent<UIPetEx>().GetPetData();

		if (petData != null)
		{
			// If the clicked pet is already equipped, its slot becomes the selected one before the
			// info page opens.
			for (int i = 0; i < 6; i++)
			{
				var data1 = equipedSlots[i].GetPetData();

				if (data1 != null && data1.UniqueId == petData.UniqueId)
				{
					selectedSlotIndex = i;
					UpdateUI();
				}
			}

			// Equipped pets open in UNEQUIP mode and others in EQUIP mode.
			if (PlayerData.Instance.IsEquipPet((int)petData.UniqueId))
			{
				UIPetInfomation.Init(UIPetInfomation.Mode.UNEQUIP, petData, null, gameObject);				
			}
			else
			{
				UIPetInfomation.Init(UIPetInfomation.Mode.EQUIP, petData, null, gameObject);				
			}

			GALRALIX.UI.PushPage("Pet_Info");
		}
	}

	private void OnDisabledInventorySlotClicked(GameObject source)
	{
		PetData data = source.GetComponent<UIPetEx>().GetPetData();

		if (data != null)
		{
			UIPetInfomation.Mode mode;

			// Disabled pets that are equipped open in OK mode, others in SELL mode.
			if (PlayerData.Instance && PlayerData.Instance.IsEquipPet((int)data.UniqueId))
			{
				mode = UIPetInfomation.Mode.OK;
			}
			else
			{
				mode = UIPetInfomation.Mode.SELL;
			}

			UIPetInfomation.Init(mode, data, null, gameObject);

			GALRALIX.UI.PushPage("Pet_Info");
		}
	}

	private void OnEquipedSlotClicked(GameObject source)
	{
		int i = 0;
		// If no slot matches, the selection keeps its earlier value.
		foreach (UIPetEquipSlot slot in equipedSlots)
		{
			if (slot.gameObject == source)
			{
				selectedSlotIndex = i;
				break;
			}
			i++;
		}

		UpdateUI();
	}

	private void OnEquipedSlotDoubleClicked(GameObject source)
	{
		PetData data = source.GetComponent<UIPetEx>().GetPetData();

		if (data != null)
		{
			OnPetUnEquip(data);
		}
	}

	private void OnPetEquip(PetData data)
	{
		int openedslot = DSUtil.GetOpenedPetSlot();
		// A selected slot at or beyond the opened count is refused with a caution; for example,
		// with 3 slots opened, slot index 3 is rejected.
		if (selectedSlotIndex >= openedslot)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_ARCHSHARD_NOT_AVAILABLE", StringTableType.UI), true, null);
			return;
		}
	}

	private void OnPetUnEquip(PetData data)
	{
		// An index of -1 means the pet is not equipped.
		var index = PlayerData.Instance.GetEquipPetIndex((int)data.UniqueId);
		if (index == -1)
		{
			return;
		}
	}
}
