/*
 * Wraps one lazily created icon slot and remembers its item and check badge. Clicks are forwarded
 * to parents as one of two messages, chosen by whether the icon slot is disabled.
 */
using UnityEngine;

public class UIItemInventorySlot : UIItem 
{
	public GameObject 		iconSlotPrefab;
	private UIIconSlot 		slot;
	private ItemData		data;
	
	public GameObject m_check;
	public UILabel m_checklabel;
	
	public override ItemData GetItemData()
	{
		return data;
	}
	
	public override void SetItemData(ItemData _data, bool bDisableMaxCount)
	{
		data = _data;
		GetIconSlot().SetItemData(data, bDisableMaxCount);
	}
	
	public void UpdateUI()
	{
		GetIconSlot().GetItemIcon().UpdateFavoriteIcon();
	}
	
	public void SetCheck(bool enable, string text)
	{
		m_check.SetActive(enable);
		m_checklabel.text = text;
	}
	
	
	public UIIconSlot GetIconSlot()
	{
		// The icon slot is instantiated under this object on first request, so any setter call
		// creates it.
		if (slot == null)
		{
			GameObject go = Instantiate(iconSlotPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			slot = go.GetComponent<UIIconSlot>();
		}
		return slot;
	}
	
	void OnClick()
	{
		// Clicks before any icon slot exists are ignored. DontRequireReceiver avoids an error when
		// no parent handles the message.
		if (slot == null)
		{
			return;
		}
		
		if (slot.GetDisable())
		{
			SendMessageUpwards("OnDisabledInventorySlotClicked", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendMessageUpwards("OnInventorySlotClicked", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
