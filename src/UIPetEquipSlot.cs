/*
 * Pet slot that keeps its own PetData and passes that data, and the slot setup, to a UIIconSlot
 * child. The child is created from iconSlotPrefab on the first GetIconSlot call, placed at the
 * local origin, and returned on every later call.
 */
using UnityEngine;

public class UIPetEquipSlot : UIPetEx
{
	public GameObject iconSlotPrefab;
	
	UIIconSlot petSlot;
	PetData data;

	public void SetPetSlot(int index, int openedslot)
	{
		GetIconSlot().SetPetSlot(index, openedslot);
	}

	public override PetData GetPetData()
	{
		return data;
	}

	public override void SetPetData(PetData _data)
	{
		data = _data;

		GetIconSlot().SetPetData(data);
	}

	public UIIconSlot GetIconSlot()
	{ 
		if (petSlot == null)
		{
			GameObject instPetSlot = (GameObject)GameObject.Instantiate(iconSlotPrefab);
			instPetSlot.transform.parent = transform;
			instPetSlot.transform.localPosition = Vector3.zero;
			instPetSlot.transform.localRotation = Quaternion.identity;
			instPetSlot.transform.localScale = Vector3.one;
			petSlot = instPetSlot.GetComponent<UIIconSlot>();
		}
		return petSlot;
	}
}
