/*
 * Shows a fixed row of item slots as one recycled entry over the static UIItemSelect.Items list,
 * starting at a given list index. Awake builds one slot per root and replays the last index if
 * UpdateWrapContent ran first. UpdateWrapContent fills, hides, checks or disables each slot, and
 * IsExistenceContent tells the recycler whether an index window is still in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ItemCategory = DS_ServerClient.ItemCategory;
public class UIItemIconBundle : UIRecyclingUpdater
{
	public List<GameObject> ItemIconBundleRoot = new List<GameObject>();
	
	private List<UIItemInventorySlot> ItemIcons = new List<UIItemInventorySlot>();
	/// <summary>
	/// Last index given to UpdateWrapContent; -1 means none yet, so Awake has nothing to replay.
	/// </summary>
	private int Curreunt = -1;
	
	private void Awake()
	{
		GameObject prefab = Resources.Load("UI/Prefab/ItemInventorySlot") as GameObject;
		foreach (GameObject Index in ItemIconBundleRoot)
		{
			GameObject Slot = Instantiate(prefab) as GameObject;
			Slot.transform.parent = Index.transform;
			Slot.transform.localPosition = Vector3.zero;
			Slot.transform.localRotation = Quaternion.identity;
			Slot.transform.localScale = Vector3.one;
			ItemIcons.Add(Slot.GetComponent<UIItemInventorySlot>());
		}
		if(Curreunt != -1)
			UpdateWrapContent(Curreunt);
	}	

	/// <summary>
	/// Returns false only when every position is outside the list and Index is past the margins.
	/// With 10 items and 4 slots, Index 12 gives true, while 15 and -5 give false.
	/// </summary>
	public override bool IsExistenceContent(int Index)
	{
		if(ItemIcons.Count == 0)
			return true;
		
		int Idx = 0;
		int Except = 0;
		for (int i = 0; i < ItemIcons.Count; ++i)
		{
			int Now = Index + Idx;
			if(Now < 0 || Now >= UIItemSelect.Items.Count)
			{
				++Except;
				++Idx;
			}
			else
			{
				++Idx;
			}
		}
		if(Except == ItemIcons.Count)
		{
			if(Index > UIItemSelect.Items.Count+ItemIcons.Count || Index < -ItemIcons.Count)
				return false;
		}
		return true;
	}
	
	public override void UpdateWrapContent(int Index)
	{
		Curreunt = Index;
		if(ItemIcons.Count == 0)
			return;
		
		int Idx = 0;
		int Except = 0;
		// Idx advances on both branches, which keeps ItemIconBundleRoot[Idx] paired with the slot
		// Awake created under it.
		foreach(UIItemInventorySlot SelectIcon in ItemIcons)
		{
			int Now = Index + Idx;
			if(Now < 0 || Now >= UIItemSelect.Items.Count)
			{
				ItemIconBundleRoot[Idx].gameObject.SetActive(false);
				SelectIcon.gameObject.SetActive(false);
				++Except;
				++Idx;
			}
			else
			{	
				SelectIcon.gameObject.SetActive(true);
				ItemIconBundleRoot[Idx].gameObject.SetActive(true);
				ItemData Item = UIItemSelect.Items[Now];
				SelectIcon.SetItemData(Item, false);
								SelectIcon.GetIconSlot().SetEquip(Item != null ? Item.IsEquiped() : false);
				TutorialFocusObj obj = SelectIcon.gameObject.GetComponent<TutorialFocusObj>();
				if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.ITEM_EQUIP && UIItemSelect.Items[Now].Name == "DAGGER_N_01A")
				{
					if (obj == null)
						obj = SelectIcon.gameObject.AddComponent<TutorialFocusObj>();
					obj.m_name = "TUTORIAL_ITEM";
				}
				else if (obj != null)
				{
					DestroyImmediate(obj);
				}
				// FindIndex compares with == and returns -1 when the item is absent. Adding one
				// gives a 1-based pick order, so the third selected item shows 3 and an unselected
				// one gets 0.
				int Count = UIItemSelect.m_selecteditemlist.FindIndex(temp => temp == SelectIcon.GetItemData());
				Count = Count + 1;
				
				if(Count > 0)
				{
					SelectIcon.SetCheck(true, Count.ToString());
					SelectIcon.GetIconSlot().SetDisable(false);
				}
				else
				{
					SelectIcon.SetCheck(false, string.Empty);
					SelectIcon.GetIconSlot().SetDisable(!CheckEnable(SelectIcon.GetItemData()));
				}
				
				++Idx;
			}
		}
		if(Except == ItemIcons.Count)
		{
			gameObject.SetActive(false);			
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
	
	private bool CheckEnable(ItemData item)
	{
		// Only SELL mode with skip-info on can disable a slot here.
		if(UIItemSelect.m_filter == ItemSelectMode.SELL && GALRALIX.UI.IsSkipInfo)
		{
			// 이미 장착한 아이템이면 비활성.
			if(item.IsEquiped() || PlayerData.Instance.CheckLock(item))
				return false;
		}
		return true;
	}
}
