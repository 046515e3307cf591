/*
 * Shows one row of guide icons, one per root in PetGuideIconsRoot, for ShownPetGuideList positions
 * starting at a given index. Awake spawns the icon prefab under each root. UpdateWrapContent fills
 * each slot and hides the row when every slot is out of range. Clicking an owned slot opens its
 * info page.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetGuideIcons : UIRecyclingUpdater {

	public List<GameObject> PetGuideIconsRoot = new List<GameObject>();
	public List<UILabel> PetIndexLabelRoot = new List<UILabel>();
	
	List<UIPetIcon> PetGuideIcons = new List<UIPetIcon>();
	
	/// <summary>
	/// First list position of this row, kept so Awake can replay an UpdateWrapContent call made
	/// before the icons existed.
	/// </summary>
	int Curreunt = -1;
	
	void Awake() 
    {
        GameObject PetIcon = Resources.Load("UI/Prefab/PetIcon") as GameObject;

        foreach (GameObject tempRoot in PetGuideIconsRoot)
        {
            GameObject petIcon = GameObject.Instantiate(PetIcon) as GameObject;
            petIcon.transform.parent = tempRoot.transform;
            petIcon.transform.localPosition = Vector3.zero;
            petIcon.transform.localRotation = Quaternion.identity;
            petIcon.transform.localScale = Vector3.one;
            PetGuideIcons.Add(petIcon.GetComponent<UIPetIcon>());
        }

		if (Curreunt != -1)
			UpdateWrapContent(Curreunt);
    }
	
	public override bool IsExistenceContent(int Index)
	{
		// With no icons yet there is nothing to measure, so the row counts as present.
		if (PetGuideIcons.Count == 0)
			return true;
		
		int NullCount = 0;
		int Cnt = 0;
		
		for (int i = 0; i < PetGuideIcons.Count; ++i)
		{
			int AbsIndex = Index + Cnt;
		
			if (AbsIndex < 0 || AbsIndex >= UIPetGuide.ShownPetGuideList.Count)
			{
				NullCount++;
				Cnt++;
			}
			else
			{
				Cnt++;
			}
		}

		// Example with 10 entries and 4 icons: Index 12 has every slot out of range yet returns
		// true, while 15 or -5 returns false.
		if (NullCount == PetGuideIcons.Count)
		{
			if (Index > UIPetGuide.ShownPetGuideList.Count + PetGuideIcons.Count ||
				Index < -PetGuideIcons.Count)
				return false;
		}
		return true;
	}
	
	public override void UpdateWrapContent(int Index)
	{
		Curreunt = Index;
		
		if (PetGuideIcons.Count == 0)
			return;
		
		int Cnt = 0;
		int IsEmpty = 0;
		
		foreach (UIPetIcon tempIcon in PetGuideIcons)
		{		
			int AbsIndex = Index + Cnt;
			
			if (AbsIndex < 0 || AbsIndex >= UIPetGuide.ShownPetGuideList.Count)
			{
				tempIcon.gameObject.SetActive(false);
				// PetIndexLabelRoot is indexed by slot, so it needs at least as many labels as
				// there are icon roots.
				PetIndexLabelRoot[Cnt].gameObject.SetActive(false);
				IsEmpty++;
				Cnt++;
				continue;
			}
			else
			{
				tempIcon.gameObject.SetActive(true);				
			}
			
			PetIndexLabelRoot[Cnt].gameObject.SetActive(true);
			PetIndexLabelRoot[Cnt].text = string.Format("No.{0}", UIPetGuide.ShownPetGuideList[AbsIndex].index);
			
			// Entries the player lacks get null, which shows the placeholder icon.
			if (UIPetGuide.ShownPetGuideList[AbsIndex].toshow)
				tempIcon.SetPetGuideData(UIPetGuide.ShownPetGuideList[AbsIndex].pettabledata);
			else
				tempIcon.SetPetGuideData(null);
			
			Cnt++;	
		}
		
		if (IsEmpty == PetGuideIcons.Count)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
	
	void ClickGuideIcon(GameObject p_Target)
	{
		
		for (int i = 0; i < PetGuideIconsRoot.Count; ++i)
		{
			if (PetGuideIconsRoot[i] == p_Target)
			{
				// Slot i of the row maps to list position Curreunt + i; unowned entries ignore the
				// click.
				if (UIPetGuide.ShownPetGuideList[Curreunt + i].toshow == false)
					break;
				
				SoundMgr.Instance.PlaySound("Sound/UIEffect/SE12_SelectItem");
				
				UIPetGuide.m_update = false;
				
				PetData pet = PetData.Create((int)UIPetGuide.ShownPetGuideList[Curreunt + i].pettabledata.ID);
				
				UIPetInfomation.Init (UIPetInfomation.Mode.GUIDE, pet, null, gameObject);
				
				GALRALIX.UI.PushPage ("Pet_Info");
				break;
			}
		}
	}
}
