/*
 * Wraps one inventory icon slot: the first SetPetData creates the slot prefab as a child, later
 * calls reuse it, and a click reports the slot upward with a message chosen by whether the slot is
 * disabled.
 */
using Newtonsoft.Json.Linq;
using PetSkillScript_Server;
using UnityEngine;

public class UIPetInventorySlot : UIPetEx
{
	public GameObject iconSlotPrefab;

	private UIIconSlot slot;
	private PetData data;
	public GameObject m_check;
	public UILabel m_checklabel;

	public UIIconSlot GetIconSlot()
	{
		return slot;
	}

	public override PetData GetPetData()
	{
		return data;
	}

	public override void SetPetData(PetData _data)
	{
		data = _data;

		// Created lazily, so GetIconSlot returns null until the first SetPetData.
		if(slot == null){
			GameObject iconSlotObj = Instantiate(iconSlotPrefab) as GameObject;
			iconSlotObj.transform.parent = transform;
			iconSlotObj.transform.localPosition = Vector3.zero;
			iconSlotObj.transform.localRotation = Quaternion.identity;
			iconSlotObj.transform.localScale = Vector3.one;

			slot = iconSlotObj.GetComponent<UIIconSlot>();
		}
		slot.SetPetData(data);
	}

	public void UpdateUI(){
		GetIconSlot().GetPetIcon().UpdateFavoriteIcon();
	}

	public void SetCheck(bool enable, string text){
		m_check.SetActive(enable);
		m_checklabel.text = text;
	}

	/// <summary>
	/// Does nothing before a slot exists; a disabled slot sends a separate message, so parents can
	/// tell a refused pick from a normal one.
	/// </summary>
	void OnClick(){
		if(slot == null){
			return;
		}

		if(slot.GetDisable()){
			SendMessageUpwards("OnDisabledInventorySlotClicked", gameObject, SendMessageOptions.DontRequireReceiver);
		}else{
			SendMessageUpwards("OnInventorySlotClicked", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
