/*
 * Shows the same row of slots as the select bundle, but reads UIItemInventoryPanel.Items and adds
 * glow, enable state and tutorial markers for the inventory panel. Awake creates one slot per root
 * and replays a stored index. UpdateWrapContent maps slot k to item Index+k and shows or hides it,
 * and IsExistenceContent reports whether that window still overlaps the list or its margins.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIItemInventoryBundle : UIRecyclingUpdater 
{
	public List<GameObject> ItemIconBundleRoot = new List<GameObject>();
	
	private List<UIItemInventorySlot> ItemIcons = new List<UIItemInventorySlot>();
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
	/// Returns false only once all positions are out of range and Index is above Items.Count plus
	/// the slot count, or below minus the slot count.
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
			if(Now < 0 || Now >= UIItemInventoryPanel.Items.Count)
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
			if(Index > UIItemInventoryPanel.Items.Count+ItemIcons.Count || Index < -ItemIcons.Count)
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
		foreach(UIItemInventorySlot SelectIcon in ItemIcons)
		{
			int Now = Index + Idx;
			if(Now < 0 || Now >= UIItemInventoryPanel.Items.Count)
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
				ItemData item = UIItemInventoryPanel.Items[Now];
				
				// DestroyImmediate removes any earlier marker at once, so a stale marker never
				// sits next to one added below for the upgrade tutorial.
				TutorialFocusObj obj = SelectIcon.gameObject.GetComponent<TutorialFocusObj>();
				if( obj != null )
				{
					DestroyImmediate( obj );
				}
				
				if( item != null && UISystemPage.Instance.m_tutorial.m_type == TutorialType.ITEM_UPGRADE )
				{
					if( item.Name == "RAPIER_N_04A" )
					{
						TutorialFocusObj obj_add = SelectIcon.gameObject.AddComponent<TutorialFocusObj>();
						obj_add.m_name = "ITEM_BASE";
					}
					else if( item.Name == "DAGGER_N_04A" )
					{
						TutorialFocusObj obj_add = SelectIcon.gameObject.AddComponent<TutorialFocusObj>();
						obj_add.m_name = "ITEM_FEED";
					}
				}
								SelectIcon.SetItemData(item, false);
				SelectIcon.GetIconSlot().SetEquip(item != null ? item.IsEquiped() : false);
				// Glow compares by reference against the panel's selected item, so only that exact
				// instance lights up.
				SelectIcon.GetIconSlot().SetGlow(item != null ? UIItemInventoryPanel.selectedItem == item : false);
								// Reads as (item != null && isSlotEnable != null) ?
								// isSlotEnable(item) : true, so a null item or a missing predicate
								// leaves the slot enabled.
								bool isEnable = item != null && UIItemInventoryPanel.isSlotEnable != null ? UIItemInventoryPanel.isSlotEnable(item) : true;
				SelectIcon.GetIconSlot().SetDisable(!isEnable);
								SelectIcon.UpdateUI();
				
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
}
