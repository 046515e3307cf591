/*
 * Fills one row of pet inventory slots in a recycled scroll list from the shared, filtered and
 * sorted Pets list of UIPetInventoryPanel. Awake creates one slot prefab under each root in
 * PetIconBundleRoot, and UpdateWrapContent then maps slot i to pet Index + i. Slots that fall
 * outside the list are hidden, and the rest get their pet data, tutorial markers and disable,
 * equip and glow states. The last index asked for is kept, so a layout requested before Awake is
 * replayed once the slots exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPetInventoryBundle : UIRecyclingUpdater {
    public List<GameObject> PetIconBundleRoot = new List<GameObject>();

    private List<UIPetInventorySlot> PetIcons = new List<UIPetInventorySlot>();
    /// <summary>
    /// Holds the last first index passed to UpdateWrapContent; -1 means no request has come yet.
    /// </summary>
    private int Curreunt = -1;

    private void Awake() {
        GameObject PetInventorySlotPref = Resources.Load("UI/Prefab/PetInventorySlot") as GameObject;

        foreach (var PetIconBundle in PetIconBundleRoot) {
            GameObject SlotObj = Instantiate(PetInventorySlotPref) as GameObject;
            SlotObj.transform.parent = PetIconBundle.transform;
            SlotObj.transform.localPosition = Vector3.zero;
            SlotObj.transform.localRotation = Quaternion.identity;
            SlotObj.transform.localScale = Vector3.one;
            PetIcons.Add(SlotObj.GetComponent<UIPetInventorySlot>());
        }

        // Replays a layout that was requested before the slots were created.
        if (Curreunt != -1) {
            UpdateWrapContent(Curreunt);
        }
    }

    /// <summary>
    /// With no slots it answers true; otherwise it is false only when every slot is out of range
    /// and Index lies above the pet count plus the slot count or below minus the slot count; with
    /// 10 pets and 4 slots, Index 20 gives false while Index 12 gives true.
    /// </summary>
    public override bool IsExistenceContent(int Index) {
        if (PetIcons.Count == 0) {
            return true;
        }

        int IconIndex = 0;
        int DisableCount = 0;
        for (int i = 0; i < PetIcons.Count; i++) {
            int NewIndex = Index + IconIndex;
            if (NewIndex < 0 || NewIndex >= UIPetInventoryPanel.Pets.Count) {
                DisableCount++;
                IconIndex++;
            } else {
                IconIndex++;
            }
        }

        if (DisableCount == PetIcons.Count) {
            if(Index > (UIPetInventoryPanel.Pets.Count + PetIcons.Count) ||  Index < -(PetIcons.Count)) {
                return false;
            }
        }

        return true;
    }

    public override void UpdateWrapContent(int Index) {
        Curreunt = Index;
        if (PetIcons.Count == 0) {
            return;
        }

        int IconIndex = 0;
        int DisableCount = 0;
        foreach (var PetIcon in PetIcons) {
            // Slot i shows pet Index + i; with Index 8 and 10 pets, slots 0 and 1 show pets 8 and
            // 9, and the others are hidden along with their roots.
            int NewIndex = Index + IconIndex;
            if (NewIndex < 0 || NewIndex >= UIPetInventoryPanel.Pets.Count) {
                PetIconBundleRoot[IconIndex].gameObject.SetActive(false);
                PetIcon.gameObject.SetActive(false);
                DisableCount++;
                IconIndex++;

            } else {
                PetIcon.gameObject.SetActive(true);
                PetIconBundleRoot[IconIndex].gameObject.SetActive(true);
                PetData aPetData = UIPetInventoryPanel.Pets[NewIndex];
                if (aPetData != null) {
                    // Slots are reused, so focus markers left from a previous pet are removed
                    // first; a new marker is added only for the pets the running tutorial points
                    // at.
                    TutorialFocusObj[] pFOs = PetIcon.GetComponents<TutorialFocusObj>();
                    foreach (var pFO in pFOs)
                    {
                        Destroy(pFO);
                    }

                    if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.PET_LEVEL_UP)
                    {
                        if (aPetData.m_name == "PET_G2_AMAZONESS_01")
                        {
                            TutorialFocusObj tFO = PetIcon.gameObject.AddComponent<TutorialFocusObj>();
                            tFO.m_name = "PET_BASE";
                        }
                        else if (aPetData.m_name == "PET_G1_FEED_WAR_01")
                        {
                            TutorialFocusObj tFO = PetIcon.gameObject.AddComponent<TutorialFocusObj>();
                            tFO.m_name = "PET_FEED";
                        }
                    }
                    else if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.PET_SKILL_UP)
                    {
                        if (aPetData.m_name == "PET_G1_ARCHER_01" && UIPetTraining.targetPet == null)
                        {
                            TutorialFocusObj tFO = PetIcon.gameObject.AddComponent<TutorialFocusObj>();
                            tFO.m_name = "PET_SKILLBASE";
                        }
                        else if (aPetData.m_name == "PET_G1_ARCHER_01")
                        {
                            TutorialFocusObj tFO = PetIcon.gameObject.AddComponent<TutorialFocusObj>();
                            tFO.m_name = "PET_SKILLFEED";
                        }
                    }
                    else if (UISystemPage.Instance.m_tutorial.m_type == TutorialType.PET_RANK_UP)
                    {
                        if (aPetData.m_name == "PET_G1_ARCHER_01" && aPetData.AllSkillTierUp)
                        {
                            TutorialFocusObj tFO = PetIcon.gameObject.AddComponent<TutorialFocusObj>();
                            tFO.m_name = "PET_RANKUP_BASE";
                        }
                    }
                }

                PetIcon.SetPetData(aPetData);
                PetIcon.UpdateUI();
                
                // With no slot filter set, the slot is never greyed out.
                if (aPetData != null && UIPetInventoryPanel.isEnableSlot != null)
                {
                    PetIcon.GetIconSlot().SetDisable(!UIPetInventoryPanel.isEnableSlot(aPetData));
                }
                else
                {
                    PetIcon.GetIconSlot().SetDisable(false);
                }

                bool equip = (aPetData != null ? PlayerData.Instance.CheckPetInDeck(aPetData) : false);
                PetIcon.GetIconSlot().SetEquip(equip);

				bool bselect = false;
				// Selection is matched by unique id, so a different PetData object for the same
				// pet still glows.
				if (aPetData != null && UIPetInventoryPanel.selected != null && UIPetInventoryPanel.selected.UniqueId == aPetData.UniqueId) {
					bselect = true;
				}
				PetIcon.GetIconSlot().SetGlow(bselect);

                IconIndex++;
            }
        }

        // The whole row is hidden when all of its slots are out of range.
        if (DisableCount == PetIcons.Count) {
            this.gameObject.SetActive(false);
        } else {
            this.gameObject.SetActive(true);
        }
    }
}
