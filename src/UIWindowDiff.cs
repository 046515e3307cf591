/*
 * Shows a before/after stat comparison for equipping or unequipping a pet. Init clones the current
 * player model and then changes the clone: it adds the pet, first removing whatever occupies the
 * selected slot, or it removes the pet. It then recalculates stats and hands both models to the
 * bar.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

public class UIWindowDiff : MonoBehaviour
{
	public UIPCBar pcBar;

	public GameObject buttonEquip;
	public GameObject buttonUnEquip;

	public void Init(bool isEquip, PetData pet)
	{
		buttonEquip.SetActive(isEquip);
		buttonUnEquip.SetActive(!isEquip);

		UIPC pcBefore = UIPC.UpdatePlayer();
		UIPC pcAfter = pcBefore.Clone();
		if(isEquip)
		{
			// A negative selectedSlotIndex means no slot is chosen, so nothing is replaced.
			if(UIPetEquipPanel.selectedSlotIndex >= 0)
			{
				PetData prevPet = PlayerData.Instance.EquipPet[UIPetEquipPanel.selectedSlotIndex];
				if(prevPet != null)
				{
					pcAfter.pets.Remove(prevPet);
				}
			}
			pcAfter.pets.Add(pet);
			pcAfter.UpdateStats();
		}
		else
		{
			pcAfter.pets.Remove(pet);
			// Unequipping also removes the pet from the unit's equippetlist, not only from pets.
			pcAfter.m_unit.equippetlist.Remove(pet);
				
			pcAfter.UpdateStats();
		}

		pcBar.SetPCPrev(pcBefore);
		pcBar.SetPC(pcAfter);
	}
}
