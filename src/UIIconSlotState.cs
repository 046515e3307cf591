/*
 * Holds the display state of one icon slot and builds pet-slot states from the level-up table.
 * CreatePetSlot finds the rows whose PET_SLOT equals the slot index plus one and takes the lowest
 * LEVEL among them as the unlock level. The slot stays locked while that level is above the
 * player's.
 */
using DS_ServerClient;
using System.Collections.Generic;
using UnityEngine;

public class UIIconSlotState
{
	public int slotIndex;
	public bool isLock;
	public int lockLevel;
	public bool glow;
	public bool disable;
	public static UIIconSlotState CreatePetSlot(int playerLevel, int _slotIndex)
	{
		UIIconSlotState slot = new UIIconSlotState();
		slot.slotIndex = _slotIndex;
		
		slot.glow = false;
		slot.disable = false;
		// Stays 999 when no row grants this slot. For example, slot 0 queries PET_SLOT 1; rows at
		// levels 10 and 5 give lockLevel 5, which is locked for a level-4 player.
		int petSlotLockLevel = 999;
		List<PC_Level_Up_Data> dataList = DSTableDB.PC_Level_Up.SelectByPET_SLOT(slot.slotIndex + 1);
		foreach(var data in dataList)
		{
			petSlotLockLevel = Mathf.Min(petSlotLockLevel, (int)data.LEVEL);
		}//foreach
		slot.lockLevel = petSlotLockLevel; // via PC_Level_Up_Data
		slot.isLock = slot.lockLevel > playerLevel;
		return slot;
	}//CreatePetSlot()
}
