/*
 * Shows either an item icon or a pet icon inside a UI slot, and toggles the overlay objects for
 * glow, equip, lock and disable. Each icon is created from its prefab the first time it is needed
 * and reused after that. SetItemData and SetPetData store the data and pass it to that icon.
 * SetPetSlot clears the overlays and locks the slot by comparing its index with the number of
 * opened slots. GetLock and GetDisable read back the active flag of their overlay, so they report
 * whatever was last set.
 */
using UnityEngine;

public class UIIconSlot : MonoBehaviour
{
	public GameObject	itemIconPrefab;
	public GameObject	petIconPrefab;
	public GameObject	equip;
	public GameObject	glow;
	public GameObject	lockIcon;
	public UILabel		lockLevelLabel;
	public GameObject	disable;
	
	UIItemIcon			itemIcon = null;
	UIPetIcon			petIcon = null;
	PetData				pet;
	ItemData			item;
	
	/// <summary>
	/// Locks every slot whose zero-based index is at or past openedslot. With openedslot 3, indexes
	/// 0–2 stay open and 3 onward are locked. Glow and disable are cleared and the lock label is
	/// emptied on every call.
	/// </summary>
	public void SetPetSlot(int index, int openedslot)
	{
		int petflagexplv = 999;
		var petflag = DSTableDB.PC_Level_Up.SelectByPET_SLOT(index+1);
		foreach(var p in petflag)
		{
			petflagexplv = Mathf.Min(petflagexplv, (int)p.LEVEL);
		}
		SetGlow(false);
		SetDisable(false);
		lockLevelLabel.text = string.Empty;
		SetLock( index >= openedslot );
	}
	
	public PetData GetPetData()
	{
		return pet;
	}
	
	public void SetPetData(PetData _pet)
	{
		pet = _pet;
		// The pet icon is created once and parented with an identity local transform, so it sits
		// exactly over the slot. Later calls only pass the new data to it.
		if(petIcon == null)
		{
			GameObject instance = Instantiate(petIconPrefab) as GameObject;
			instance.transform.parent = this.transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localRotation = Quaternion.identity;
			instance.transform.localScale = Vector3.one;
			petIcon = instance.GetComponent<UIPetIcon>();
		}
		petIcon.SetPetData(pet);
	}
	
	public ItemData GetItemData()
	{
		return item;
	}
	
	public void SetItemData(ItemData _item, bool bDisableMaxCount)
	{
		item = _item;
		UIItemIcon icon = GetItemIcon();
		icon.SetItemData(item, bDisableMaxCount);
	}
	
	public UIItemIcon GetItemIcon()
	{
		// Works like the pet icon: the first call instantiates the prefab and later calls return
		// the cached component. SetItemData relies on this to always get an icon.
		if(itemIcon == null)
		{
			GameObject instance = Instantiate(itemIconPrefab) as GameObject;
			instance.transform.parent = this.transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localRotation = Quaternion.identity;
			instance.transform.localScale = Vector3.one;
			itemIcon = instance.GetComponent<UIItemIcon>();
		}
		
		return itemIcon;			
	}
	
	public UIPetIcon GetPetIcon()
	{
		if(petIcon == null)
		{
			GameObject instance = Instantiate(petIconPrefab) as GameObject;
			instance.transform.parent = this.transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localRotation = Quaternion.identity;
			instance.transform.localScale = Vector3.one;
			petIcon = instance.GetComponent<UIPetIcon>();
		}
		
		return petIcon;
	}
	
	public void SetGlow(bool enable)
	{
		glow.SetActive(enable);
	}
	
	public void SetEquip(bool enable)
	{
		equip.SetActive(enable);
	}
	
	public void SetLock(bool enable)
	{
		lockIcon.SetActive(enable);
		// The level label is shown and hidden together with the lock icon.
		lockLevelLabel.gameObject.SetActive(enable);
	}
	
	public bool GetLock()
	{
		return lockIcon.activeSelf;
	}
	
	public void SetDisable(bool isDisable)
	{
		disable.SetActive(isDisable);
	}
	
	public bool GetDisable()
	{
		return disable.activeSelf;
	}
}
