/*
 * Fills one recycled row of pet icons from UIPetSelect.Pets. The row's Index is the Pets position
 * of its first icon, and each following icon takes the next position. Awake instantiates one slot
 * prefab under each root in PetIconBundleRoot. UpdateWrapContent then binds, checks and disables
 * those slots using UIPetSelect's static mode and selection. IsExistenceContent tells the recycler
 * whether a row index is still near enough to the data to keep.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetSelectBundle : UIRecyclingUpdater
{    

	public List<GameObject> PetIconBundleRoot = new List<GameObject>();
	List<UIPetInventorySlot> PetIcons = new List<UIPetInventorySlot>();
	
	/// <summary>
	/// Holds the last index passed to UpdateWrapContent, which is replayed at the end of Awake when
	/// an update arrives before the icons exist; -1 means no update has arrived yet.
	/// </summary>
	int Curreunt = -1;	
	
	void Awake()
	{
		GameObject scroll_prefab = Resources.Load("UI/Prefab/PetInventorySlot") as GameObject;
		
		foreach(var ScrollRoot in PetIconBundleRoot)
		{			
			GameObject Instance = Instantiate(scroll_prefab) as GameObject;
			Instance.transform.parent = ScrollRoot.transform;
			
			Instance.transform.localPosition = Vector3.zero;
			Instance.transform.localRotation = Quaternion.identity;
			Instance.transform.localScale = Vector3.one;
			
			PetIcons.Add(Instance.GetComponent<UIPetInventorySlot>());
		}
		
		if(Curreunt != -1)
		{
			UpdateWrapContent(Curreunt);
		}
	}
	
	/// <summary>
	/// Returns false only when every icon falls outside Pets and Index lies more than one row's
	/// width past either end. With 10 pets and 4 icons, Index 15 returns false, while Index 12 or
	/// -4 still returns true.
	/// </summary>
	public override bool IsExistenceContent (int Index)
	{
		if (PetIcons.Count == 0)
			return true;
		
		int IconIndex = 0;
		int DisableIconCount = 0;
		
		for (int i = 0; i < PetIcons.Count; ++i) 
		{
			int DataIndex = Index + IconIndex;
			
			if(DataIndex < 0 || DataIndex >= UIPetSelect.Pets.Count)
			{
				++DisableIconCount;
				++IconIndex;
			}
			else
			{
				++IconIndex;
			}
		}
		
				
		if(DisableIconCount == PetIcons.Count)
		{
			if(Index > UIPetSelect.Pets.Count + PetIcons.Count ||
			   Index < -PetIcons.Count)
				return false;
		}
		
		return true;
	}
	
	public override void UpdateWrapContent (int Index)
	{	
		Curreunt = Index;
		
		if (PetIcons.Count == 0)
			return;
	
		int IconIndex = 0;
		int DisableIconCount = 0;
		
		foreach (UIPetInventorySlot SelectIcon in PetIcons) 
		{
			int DataIndex = Index + IconIndex;
			
			// An out-of-range icon hides both itself and its root.
			if(DataIndex < 0 || DataIndex >= UIPetSelect.Pets.Count)
			{
				PetIconBundleRoot[IconIndex].gameObject.SetActive(false);
				SelectIcon.gameObject.SetActive(false);
				++DisableIconCount;
				++IconIndex;
			}
			else
			{
                SelectIcon.gameObject.SetActive(true);
                PetIconBundleRoot[IconIndex].gameObject.SetActive(true);
				
				PetData data = UIPetSelect.Pets[DataIndex];
                SelectIcon.SetPetData(data);

                // The equipped mark shows deck membership in every mode except MULTIEQUIP.
                SelectIcon.GetIconSlot().SetEquip(UIPetSelect.m_mode != PetSelectMode.MULTIEQUIP && PlayerData.Instance.CheckPetInDeck(data));

                // The tutorial marks this pet as its focus target; a recycled slot drops the marker
                // of the pet it showed before.
                TutorialFocusObj tutorialfocusobj = SelectIcon.gameObject.GetComponent<TutorialFocusObj>();
                if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.PET_SET && data.m_name == "PET_G1_NEKONYANG_01")
                {
                    if (tutorialfocusobj == null)
                        tutorialfocusobj = SelectIcon.gameObject.AddComponent<TutorialFocusObj>();
                    tutorialfocusobj.m_name = "TUTORIAL_PET";
                }
                else if (tutorialfocusobj != null)
                {
                    DestroyImmediate(tutorialfocusobj);
                }

                SelectIcon.UpdateUI();

				// Holds the position in the selection plus one, or 0 when the pet is not selected.
				// In MULTIEQUIP this is the slot number, so slot 0 shows "L" for the leader and
				// slot 2 shows "3". In other modes the batch order is shown as a number.
				int selectedindex = UIPetSelect.m_selectedpetlist.FindIndex(temp => { return (temp == SelectIcon.GetPetData()); }) + 1;
                if (UIPetSelect.m_mode != PetSelectMode.MULTIEQUIP && selectedindex > 0)
                {
                    SelectIcon.SetCheck(true, selectedindex.ToString());
                }              
                else if (selectedindex == 1)
                {
                    SelectIcon.SetCheck(true, "L");
                }
                else if (selectedindex > 1)
                {
					SelectIcon.SetCheck(true, selectedindex.ToString());
				}
				else
				{
					SelectIcon.SetCheck(false, string.Empty);
				}

                var iconslot = SelectIcon.GetIconSlot();
                iconslot.SetDisable(!CheckEnable(SelectIcon.GetPetData()));
				++IconIndex;				
			}
		}
		
		// 없음..
		if(DisableIconCount == PetIcons.Count)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			base.gameObject.SetActive(true);
		}    
	}

    /// <summary>
    /// In MULTIEQUIP, a pet is disabled when a different selected pet already has its equip group.
    /// In SELL or BUNHAE with skip-info on, it is disabled when it is in a deck or locked, the same
    /// pets OnInventorySlotClicked refuses to toggle.
    /// </summary>
    bool CheckEnable(PetData petdata)
    {
        if (UIPetSelect.m_mode == PetSelectMode.MULTIEQUIP && UIPetSelect.m_selectedpetlist.Exists(temp => { return temp != null && temp.UniqueId != petdata.UniqueId && temp.m_tabledata.EQUIP_GROUP == petdata.m_tabledata.EQUIP_GROUP; }))
        {
            return false;
        }

        if (UIPetSelect.m_mode == PetSelectMode.SELL || UIPetSelect.m_mode == PetSelectMode.BUNHAE)
        {
            if (GALRALIX.UI.IsSkipInfo)
            {
                if (PlayerData.Instance.CheckPetInDeck(petdata) || PlayerData.Instance.CheckLock(petdata))
                {
                    return false;
                }
            }
        }        

        return true;
    }
}
