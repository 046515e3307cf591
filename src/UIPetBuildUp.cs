/*
 * Runs the pet rank-up page. OnEnable resets when asked, opens the inventory panel filtered to
 * pets that can serve as base, and preselects a reserved pet. Choosing a base fills in the first
 * matching feed pet and a preview of the result, and UpdateUI redraws the three slots, the cost
 * and the start button. Starting checks currency and group clashes, asks for confirmation and
 * sends PetBuildUpReqPacket. The answer updates the inventory and the static fields of
 * UIPetBuildUpResult, then opens the result movie page.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DS_ServerClient;
using DS_ServerClient.SCPacket;
using DS_ServerClient.CSPacket;

public class UIPetBuildUp : MonoBehaviour
{
    public UIIconSlot targetSlot;
    public UIIconSlot sourceSlot;
    public UIIconSlot afterSlot;

    public UIButton buttonStart;
    /// <summary>
    /// Static, so it survives the page being disabled; OnEnable clears the selection only while it
    /// is true, and Reset sets it back to false.
    /// </summary>
    public static bool needreset = true;

    public UILabel cost;

    public TweenAlpha sourcetween;
    public UIPanel sourcepanel;

    private PetData targetPet;
    /// <summary>
    /// A pet handed in from elsewhere; OnEnable chooses it once and then clears it.
    /// </summary>
    public static PetData m_reservedpet = null;             
    private PetData sourcePet;
    private PetData afterPet;

    /// <summary>
    /// Set after each successful answer: true when the grade changed, false when it stayed the
    /// same.
    /// </summary>
    public static bool isSuccess;

    // singleton
    private static UIPetBuildUp instance = null;
    /// <summary>
    /// Found lazily through the page named PetBuildUp, and stays null while that page or component
    /// is missing.
    /// </summary>
    public static UIPetBuildUp Instance
    {
        get
        {
            if (!instance)
            {
                UIPage page = DSSceneManager.Instance.GetPage("PetBuildUp");
                if (page)
                {
                    instance = page.GetComponent<UIPetBuildUp>();
                }
            }
            return instance;
        }
    }
    
    void Awake()
    {
        UIPetSortWindow.Create(transform, 85, -45);
    }

	void OnEnable ()
    {
        ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
		// Without loaded player data the page is left uninitialised and the inventory panel is not
		// set up.
		if(PlayerData.Instance ==null || PlayerData.Instance.PetInventory == null)
		{
			return;
		}
        if(UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
        {
            PlayerData.Instance.CheckAllTutorial();
        }
        if (needreset)
        {
            Reset();
        }


        // Once a base is chosen the filter rejects every pet, so the panel offers no further base
        // choices.
        UIPetInventoryPanel.Instance.Init(gameObject, BaseFilterFunc);
        if (m_reservedpet != null)
        {
            OnPetChoose(m_reservedpet);
            m_reservedpet = null;
        }
        UpdateUI();
	}

    /// <summary>
    /// A pet qualifies as base only with no base chosen yet, a grade below 7, BuildUpBaseAble and
    /// AllSkillTierUp.
    /// </summary>
    bool BaseFilterFunc(PetData pet)
    {
        if (targetPet != null)
            return false;

        if ((int)pet.m_grade >= 7)
            return false;

        if (!pet.BuildUpBaseAble)
            return false;

        if (!pet.AllSkillTierUp)
            return false;

        return true;
    }

    public void Reset()
    {
        targetPet = null;
        sourcePet = null;
        afterPet = null;

        needreset = false;
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (gameObject.activeInHierarchy == false || PlayerData.Instance == null || PlayerData.Instance.PetInventory == null)
        {
            return;
        }

        targetSlot.SetPetData(targetPet);

        // When a base has no real feed pet, the first STAT_FEED table pet of the same grade and
        // class is shown as a fading hint. It is for display only and never reaches the packet.
        PetData fakesourcePet = null;
        if (targetPet != null)
        {
            string myFeedClass = targetPet.m_class.ToString();
            if (sourcePet == null)
            {
                List<Pet_Data> petlist = DSTableDB.Pet.SelectBySTAT_FEED("TRUE");

                foreach (var d in petlist)
                {
                    if ((int)d.GRADE == (int)targetPet.m_grade && d.CLASS == myFeedClass)
                    {
                        fakesourcePet = PetData.Create((int)d.ID);
                        break;
                    }
                }
            }
        }
        // The tween is stopped and the alpha restored, so a real or empty slot is not left half
        // faded.
        if (fakesourcePet == null)
        {
            sourceSlot.SetPetData(sourcePet);
            sourcetween.enabled = false;
            sourcepanel.alpha = 1.0f;
        }
        else
        {
            sourceSlot.SetPetData(fakesourcePet);
            sourcetween.enabled = true;
        }

        afterSlot.SetPetData(afterPet);
        // Starting needs both a base and a real feed pet, so the table hint alone keeps the button
        // off.
        if (targetPet != null && sourcePet != null)
        {
            buttonStart.isEnabled = true;
        }
        else
        {
            buttonStart.isEnabled = false;
        }

        UILabelFormat.Format(cost, CalculateCost());

        UIPetInventoryPanel.Instance.UpdateUI();
    }

    private void OnInventorySlotClicked(GameObject source)
    {
        PetData pet = source.GetComponentInChildren<UIIconSlot>().GetPetData();

        // Clicks are ignored once a base is chosen; in this branch targetPet is null, so m_feed is
        // set to false.
        if (pet != null && targetPet == null)
        {
            if (GALRALIX.UI.IsSkipInfo)
            {
                OnPetChoose(pet);
            }
            else
            {
                UIPetInfomation.m_feed = (targetPet == null) ? false : true;
                UIPetInfomation.Init(UIPetInfomation.Mode.CHOOSE, pet, null, this.gameObject);
                GALRALIX.UI.PushPage("Pet_Info");
            }
        }
    }

    /// <summary>
    /// Clicking a filled base or feed slot clears the whole selection.
    /// </summary>
    private void OnTargetSlotClicked(GameObject source)
    {
        PetData pet = source.GetComponentInChildren<UIIconSlot>().GetPetData();

        if (pet != null)
        {
            Reset();
        }
    }

    private void OnSourceSlotClicked(GameObject source)
    {
        PetData pet = source.GetComponentInChildren<UIIconSlot>().GetPetData();
        if (pet != null)
        {
            Reset();
        }
    }

    private void OnPetChoose(PetData pet)
    {
        if (targetPet == null)
        {
            targetPet = pet;
            // The result pet is built twice: first to compute the level the base's total
            // experience gives it, then again at that level for the preview.
            afterPet = PetData.Create(targetPet.m_tabledata.RANK_UP_PET);
            var GenNew = afterPet.GetExpectedLevel(pet.GetTotalExp());
            afterPet = PetData.Create(targetPet.m_tabledata.RANK_UP_PET,GenNew);
            sourcePet = null;
            // The first pet in inventory order that is unlocked, is not the base, is feedable and
            // matches grade and class becomes the feed pet; if none qualifies it stays null.
            foreach (PetData petdata in PlayerData.Instance.PetInventory)
            {
                if (PlayerData.Instance.CheckLock(petdata) || petdata == targetPet)
                {
                    continue;
                }

                if (!petdata.BuildUpFeedAble)
                    continue;

                if ((int)targetPet.m_grade == (int)petdata.m_grade && targetPet.m_class == petdata.m_class)
                {
                    sourcePet = petdata;
                    break;
                }
            }
        }

        UpdateUI();
    }

    private void OnPetUnChoose(PetData pet)
    {
        Reset();
        UpdateUI();
    }
    
    private void OnStartButtonClicked(GameObject source)            // BUTTON_BUILD_UP
    {
        // The currency check is skipped during the pet rank-up tutorial.
        if (DungeonManager.Instance.m_tutorialid != (int)TutorialType.PET_RANK_UP &&
            PlayerData.Instance.Rubit < CalculateCost())
        {
            string s = DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_ENOUGH_RUBIT);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, s);
            return;
        }

        if (afterPet != null)
        {
            // Groups are read as five rows of six slots in m_petlist at index j*6+i. If the base
            // is in a group, any other pet there with the result's EQUIP_GROUP stops the build-up
            // with a caution dialog.
            for (int j = 0; j < 5; j++)
            {
                if (PlayerData.Instance.PetExistsInGroup(j, (int)targetPet.UniqueId))
                {
                    for (int i = 0; i < 6; i++)
                    {
                        PetData searchpet = PlayerData.Instance.GetPetData(PlayerData.Instance.m_petlist[j * 6 + i]);

                        //자기자신은 제외
                        if (searchpet == null) continue;
                        if ((int)searchpet.UniqueId == (int)targetPet.UniqueId) continue;

                        if (afterPet.m_tabledata.EQUIP_GROUP == searchpet.m_tabledata.EQUIP_GROUP)
                        {
                            string caution = DSUtil.OutputString("STR_CAUTION_SAME_PET_EXISTS", StringTableType.UI);
                            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, caution, true);
                            return;
                        }
                    }
                }
            }
        }

        List<PetData> fodder = new List<PetData>();
        fodder.Add(sourcePet);

        // The effect data and beforePet are prepared before the confirmation dialog, so they are
        // in place when the answer arrives.
        UIItemRefineEffect.InitPet(targetPet.Clone(), fodder, afterPet);

        PetBuildUpReqPacket packet = new PetBuildUpReqPacket();
        packet.BasePetUID = (int)targetPet.UniqueId;
        packet.TutorialId = (int)DungeonManager.Instance.m_tutorialid;
        packet.FeedPetUID = (int)sourcePet.UniqueId;

        UIPetBuildUpResult.beforePet = targetPet.Clone();

        StartCoroutine(ConfirmBuildUp(packet));
    }

    private IEnumerator ConfirmBuildUp(PetBuildUpReqPacket packet)
    {
        bool confirm = false;
        string msg = DSUtil.OutputString("STR_UI_COMMON_WINDOWBUILDUPCONFIRM_CONTENT", StringTableType.UI);
        // Waits for OK or Cancel; the callback writes the answer into confirm, and Cancel ends the
        // coroutine without sending.
        yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, 299, delegate (bool x)
        {
            confirm = x;
        }));

        if (confirm == false)
            yield break;

        // The send is started rather than awaited, so the tutorial id is cleared right away; the
        // packet already holds its own copy in TutorialId.
        StartCoroutine(GALRALIX.Server.SendAndWait(packet, delegate (JObject AnserString)
        {
            BuildUpPetAnsHandler(AnserString);
        }));
        DungeonManager.Instance.m_tutorialid = 0;
    }

    private void OnInvalidTargetResult(bool bResult)
    {
        Reset();
    }

    public void BuildUpPetAnsHandler(JObject p_Packet)
    {
        var packet = p_Packet.ToObject<PetBuildUpAnsPacket>();
        if (packet.ErrorCode == ContentsErrorCode.SUCCESS)
        {
            // On success the feed pet is removed and the base pet's record is refreshed from the
            // returned PetInfo.
            PlayerData.Instance.RemovePet(packet.FeedPetUID);
            PetData buildData = PlayerData.Instance.GetPetData(packet.PetInfo.PetUID);
            PetData.CreatePet(ref buildData, packet.PetInfo);
            OnResultBuildUpPet(packet);
        }
        else
        {
            DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            // On failure the error is shown, the pet data is verified, and the selection is
            // cleared.
            PlayerData.Instance.CheckVerifyData(VerifyDataErrorType.PET);
            Reset();
        }
    }

    private void OnResultBuildUpPet(PetBuildUpAnsPacket _result)
    {
        UIPetBuildUpResult.result = _result;
        UIPetBuildUpResult.afterPet = PlayerData.Instance.GetPetData((int)targetPet.UniqueId);
        // Compares the refreshed pet's grade with the copy taken before sending.
        if ((int)UIPetBuildUpResult.afterPet.m_grade == (int)UIPetBuildUpResult.beforePet.m_grade)
            isSuccess = false;
        else
            isSuccess = true;

        PlayerData.Instance.CheckPetGuide(_result.PetInfo.PetTableID);
        PetData.CreatePet(ref UIPetBuildUpResult.afterPet, _result.PetInfo);
        GALRALIX.UI.PushPage("PetBuildUp_Movie0");
    }

    private int CalculateCost()
    {
        
    	if(targetPet != null)
		{ 
			// The cost is read from the training-cost row for the base's grade; with no base it is
			// 0.
			return (int)DSTableDB.Pet_Training_Cost.rowsByGRADE[(int)targetPet.m_grade].STAT;
		}
		return 0;
    }

    #region UIPetSortWindow.OnPetSortTypeChanged callback
    private void OnSortChanged(PetSortType sorttype)
    {
        // Any sort change redraws the page and the inventory panel.
        UpdateUI();
    }
    #endregion
}
