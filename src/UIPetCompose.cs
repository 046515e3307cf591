/*
 * Runs the pet feeding screen, where one target pet gains experience by consuming up to six source
 * pets. Inventory clicks flow into OnPetChoose: the first choice becomes the target and later ones
 * become sources. Every change calls UpdateUI to redraw the slots, the expected level, the
 * experience bars and the Rubit cost. Starting checks Rubit and duplicate sources, asks for
 * confirmation, sends a compose request and hands the answer to the result page through its static
 * fields. The statics needreset and m_reservedpet let other pages clear or preset the selection
 * before this page is enabled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class UIPetCompose : MonoBehaviour
{
    public UIIconSlot targetSlot;
    public UIButton buttonStart;
    

    public GameObject isLimitBreak;
    public UILabel cost;
    public UISlider xpBar;
    public UIFilledSprite expectFill;
    public GameObject m_maxlevel;

    public static bool needreset = true;

    private PetData targetPet;
    public static PetData m_reservedpet = null;

    public List<UIIconSlot> sourceSlots = new List<UIIconSlot>();
    private List<PetData> sourcePets = new List<PetData>();

    public UILabel m_expectedlevel;
    
    private static UIPetCompose instance;

    /// <summary>
    /// Looks the component up on the PetCompose page the first time it is needed and caches it; it
    /// stays null while that page is not found.
    /// </summary>
    public static UIPetCompose Instance
    {
        get
        {
            if (!instance)
            {
                UIPage page = DSSceneManager.Instance.GetPage("PetCompose");
                if (page)
                {
                    instance = page.GetComponent<UIPetCompose>();
                }
            }

            return instance;
        }
    }

    private void Awake()
    {
        UIPetSortWindow.Create(transform, 85, -46);
    }
     
    void OnEnable()
    {
        ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);//cache clear

        if (PlayerData.Instance == null || PlayerData.Instance.PetInventory == null)
            return; 

        if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
            PlayerData.Instance.CheckAllTutorial();

        // Reset runs before the reserved pet is applied, so a pet reserved by another page
        // survives the reset and becomes the target.
        if (needreset)
            Reset();

        if (m_reservedpet != null)
        {
            targetPet = m_reservedpet;
            m_reservedpet = null;
        }


        UIPetInventoryPanel.Instance.Init(gameObject, InventoryFilterFunc);
        UpdateUI();
    }
    /// <summary>
    /// Decides which pets the inventory panel shows, and hides pets that are already chosen. Before
    /// a target exists, it offers only pets that can still level up. Once a target exists, every
    /// further pick becomes a source, so deck and locked pets are hidden.
    /// </summary>
    private bool InventoryFilterFunc(PetData pet)
    {
        if (pet == targetPet)
            return false;

        foreach (PetData source in sourcePets)
            if (pet == source)
                return false;

        if(targetPet == null)
        {
            if (pet.levelupable == false)
                return false;
            if (pet.m_level >= pet.Limit_Level)
                return false;
        }
        else
        {
            if (PlayerData.Instance.CheckPetInDeck(pet))
                return false;
            if (PlayerData.Instance.CheckLock(pet))
                return false;
        }
        return true;
    }

    public void Reset()
    {
        if (xpBar)
            xpBar.value = 0;

        if (expectFill)
            expectFill.fillAmount = 0;

        targetPet = null;
        sourcePets.Clear();
        needreset = false;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Skipped while the page is inactive; OnEnable calls it again once the page is shown.
        if (!gameObject.activeInHierarchy)
            return;  

        if (PlayerData.Instance == null || PlayerData.Instance.PetInventory == null)
            return;

        targetSlot.SetPetData(targetPet);

        int index = 0;
        foreach (var slot in sourceSlots)
        {
            // Slots beyond the number of chosen sources are cleared with null.
            PetData pet = index < sourcePets.Count ? sourcePets[index] : null;
            slot.SetPetData(pet);
            ++index;
        }

        if(targetPet != null)
        {
            int realxp = CalculateEXP();

            int expectlv = targetPet.GetExpectedLevel(realxp);

            if (sourcePets.Count > 0)
            {
                buttonStart.isEnabled = true;
                m_expectedlevel.alpha = 1.0f;

                string levelstr = string.Empty;

                if (expectlv > targetPet.m_level)
                    levelstr = "[00ff00]" + expectlv.ToString() + "[-]/" + targetPet.Limit_Level;
                else
                    levelstr = expectlv.ToString() + "/" + targetPet.Limit_Level.ToString();

                UILabelFormat.Format(m_expectedlevel,levelstr);
                m_maxlevel.SetActive(expectlv >= targetPet.Limit_Level);
            }
            else
            {
                m_expectedlevel.alpha = 0.0f;
                buttonStart.isEnabled = false;
                m_maxlevel.SetActive(false);
            }

            // xp is the current fill, or full when the feed reaches the level limit; xp2 adds the
            // gained experience. For example, EXP 40, realxp 60 and MaxEXP 200 give xp 0.2 and xp2
            // 0.5.
            float xp = expectlv >= targetPet.Limit_Level ? 1f : (float)targetPet.m_EXP / (int)targetPet.m_MaxEXP;
            float xp2 = (float)(targetPet.m_EXP + realxp) / (int)targetPet.m_MaxEXP;

            TweenSlider.Begin(xpBar, 0.1f, xp);
            TweenFilledSprite.Begin(expectFill.gameObject, 0.1f, xp2);
        }
        else
        {
            m_expectedlevel.alpha = 0.0f;
            buttonStart.isEnabled = false;
            m_maxlevel.SetActive(false);

            TweenSlider.Begin(xpBar, 0.1f, 0);
            TweenFilledSprite.Begin(expectFill.gameObject, 0.1f, 0);
        }


        UILabelFormat.Format(cost, CalculateCost());
        
        UIPetInventoryPanel.Instance.UpdateUI();
    }

    private void OnInventorySlotClicked(GameObject source)
    {
        UIIconSlot slot = source.GetComponentInChildren<UIIconSlot>();

        PetData pet = slot.GetPetData();
        if (pet == targetPet)
            return;

        foreach (PetData source2 in sourcePets)
            if (pet == source2)
                return;


        if (pet != null)
        {
            // A pet is accepted as the target when none is set, or as a source while fewer than
            // six are chosen.
            if (targetPet == null || sourcePets.Count < 6)
            {
                if (GALRALIX.UI.IsSkipInfo)
                {
                    OnPetChoose(pet);
                }
                else
                {
                    // Without the skip option, the info page opens in choose mode, and m_feed
                    // tells it whether the pet would be fed.
                    UIPetInfomation.m_feed = (targetPet != null);
                    UIPetInfomation.Init(UIPetInfomation.Mode.CHOOSE, pet, null, gameObject);
                    GALRALIX.UI.PushPage("Pet_Info");
                }
            }
        }
    }

    private void OnTargetSlotClicked(GameObject source)
    {
        UIIconSlot slot = source.GetComponentInChildren<UIIconSlot>();

        PetData pet = slot.GetPetData();
        if (pet != null)
        {
            OnPetUnChoose(pet);
        }
    }

    private void OnSourceSlotClicked(GameObject source)
    {
        UIIconSlot slot = source.GetComponentInChildren<UIIconSlot>();

        PetData pet = slot.GetPetData();
        if (pet != null)
        {
            OnPetUnChoose(pet);
        }
    }
        
    void OnPetChoose(PetData pet)
    {
        if (targetPet == null)
        {
            targetPet = pet;
            UIPetInventoryPanel.resetPos = true;
            UpdateUI();
        }
        else if (sourcePets.Count < 6)
        {
            sourcePets.Add(pet);
            UpdateUI();
        }
    }

    void OnPetUnChoose(PetData pet)
    {

        // Removing the target keeps the chosen sources; they stay in sourcePets for the next
        // target.
        if(targetPet == pet)
        {
            UIPetInventoryPanel.resetPos = true;
            targetPet = null;
        }
        else if(sourcePets.Contains(pet))
        {
            sourcePets.Remove(pet);
        }

        UpdateUI();
    }

    private void OnStartButtonClicked(GameObject source)
    {
        // The pet level-up tutorial skips the Rubit check.
        if (DungeonManager.Instance.m_tutorialid != (int)TutorialType.PET_LEVEL_UP && PlayerData.Instance.Rubit < CalculateCost())
        {
            string str = DSUtil.OuputShareErrorString(DS_ServerClient.ContentsErrorCode.NOT_ENOUGH_RUBIT);
            
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, str, true);
            return ;
        }
        
        // Any two sources with the same UniqueId abort the start with an INVALID_TARGET dialog,
        // whose close handler resets the whole selection.
        for (int i = 0; i < sourcePets.Count; ++i)
        {
            for (int j = 0; j < sourcePets.Count; ++j)
            {
                if(i == j)
                    continue;
                
                PetData p1 = sourcePets[i];
                PetData p2 = sourcePets[j];
                
                if(p1.UniqueId == p2.UniqueId)
                {
                    string str = DSUtil.OuputShareErrorString(DS_ServerClient.ContentsErrorCode.INVALID_TARGET);
                    GALRALIX.UI.ShowDialog(UIDialog.Type.OK, str, true,OnInvalidTargetResult);
                    return;
                }
            }
        }

        UIItemRefineEffect.InitPet(targetPet, sourcePets, targetPet);
        DS_ServerClient.CSPacket.ComposePetReqPacket packet = new DS_ServerClient.CSPacket.ComposePetReqPacket();

        packet.BasePetUID = targetPet.UniqueId;
        packet.TutorialId = DungeonManager.Instance.m_tutorialid;

        #region Make Feed Pet List
        List<int> petUIDList = new List<int>();
        
        foreach (PetData pet in sourcePets)
            petUIDList.Add((int)pet.UniqueId);
        
        packet.FeedPetUIDList = petUIDList;
        
        #endregion
        // A copy of the target is taken now and stored as the before state for the result page.
        UIPetComposeResult.m_beforepetdata = targetPet.Clone();

        StartCoroutine(ConfirmCompose(packet));
    }

    private IEnumerator ConfirmCompose(DS_ServerClient.CSPacket.ComposePetReqPacket packet)
    {
        bool confirm = false;

        bool rare = false;

        foreach(PetData pet in sourcePets)
        {
            // Any source graded above E switches the confirmation text to the rare warning.
            if (pet == null || (int)pet.m_grade <= (int)PetGrade.E)
                continue;

            rare = true;
            break;
        }

        string msg = DSUtil.OutputString(rare ? "STR_UI_COMMON_WINDOWCOMPOSECONFIRM_RARE" : "STR_UI_COMMON_WINDOWCOMPOSECONFIRM_CONTENT", StringTableType.UI);

        yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, 299, delegate(bool x)
        {
            confirm = x;
        }));

        if (!confirm)
            yield break;

        // The send is started without waiting, and the tutorial id is cleared right after it; the
        // answer is handled in ComposePetAnsHandler.
        StartCoroutine(GALRALIX.Server.SendAndWait(packet, delegate(JObject AnserString)
        {
            ComposePetAnsHandler(AnserString);
        }));

        DungeonManager.Instance.m_tutorialid = 0;
    }

    private void OnInvalidTargetResult(bool bResult)
    {
        Reset();
    }

    public void ComposePetAnsHandler(JObject p_Packet)
    {
        DS_ServerClient.SCPacket.ComposePetAnsPacket recv = p_Packet.ToObject<DS_ServerClient.SCPacket.ComposePetAnsPacket>();


        // Pets listed in DeletePetUIDList are removed and the data saved before the error code is
        // checked, so the removal happens on either outcome.
        if(recv.DeletePetUIDList != null)
        {
            foreach (var id in recv.DeletePetUIDList)
            {
                PlayerData.Instance.RemovePet((int)id);
            }
            PlayerData.Instance.SaveDataToFile(false);
        }

        if (recv.ErrorCode == DS_ServerClient.ContentsErrorCode.SUCCESS)
        {
            // The stored pet is rebuilt from the returned PetInfo before the result page data is
            // filled.
            PetData pet = PlayerData.Instance.GetPetData(recv.PetInfo.PetUID);

            PetData.CreatePet(ref pet, recv.PetInfo);

            OnResultComposePet(recv);
        }
        else
        {
            DSUtil.ShowShareErrorMessage(recv.ErrorCode);
        }
    }
    
    void OnResultComposePet(DS_ServerClient.SCPacket.ComposePetAnsPacket _result)
    {
        UIPetComposeResult.result = _result;

        // The result page receives this answer and the after pet, rebuilt again from PetInfo,
        // before the movie page is pushed.
        UIPetComposeResult.m_afterpetdata = PlayerData.Instance.GetPetData(_result.PetInfo.PetUID);

        PetData.CreatePet(ref UIPetComposeResult.m_afterpetdata, _result.PetInfo);
        
        GALRALIX.UI.PushPage("PetCompose_Movie0");
    }

    // Costs

    private int CalculateCost()
    {
        int totalCost = 0;
        
        if (targetPet != null)
        {
            // The target's base cost for its level and grade is paid once per source, and each
            // source then adds its own feed cost. With a base cost of 50 and 3 sources, the target
            // part is 150. Grades are used as 1-based table indexes.
            int targetCost = (int)DSTableDB.Pet_Level_Up.rowsByLEVEL[targetPet.m_level].G_BASE_COST[targetPet.m_grade - 1];
            targetCost *= sourcePets.Count;

            totalCost += targetCost;
        }

        foreach (PetData sn in sourcePets)
            totalCost += (int)DSTableDB.Pet_Level_Up.rowsByLEVEL[(int)sn.m_level].G_FEED_COST[(int)sn.m_grade - 1];

        return totalCost;
    }

    private int CalculateEXP()
    {
        int totalEXP = 0;
        
        if (targetPet == null)
            return totalEXP;

        foreach (PetData sn in sourcePets)
        {
            float expect = 0.0f;
            expect += (int)DSTableDB.Pet_Level_Up.rowsByLEVEL[(int)sn.m_level].G_FEED_EXP[(int)sn.m_grade - 1];

            // Feed experience is scaled by the source pet's FEED_XP_REV percent and truncated,
            // then multiplied by 1.5 when the source shares the target's class, and floored. A
            // feed value of 100 with FEED_XP_REV 120 gives 120, or 180 for the same class.
            expect = (int)(expect * ((int)DSTableDB.Pet.rowsByNAME[sn.Name].FEED_XP_REV / 100f));

            totalEXP += Mathf.FloorToInt(expect * ((targetPet.m_class == sn.m_class) ? 1.5f : 1));
        }

        return totalEXP;

    }

    /// <summary>
    /// A sort change only needs a redraw, which also refreshes the inventory panel.
    /// </summary>
    void OnSortChanged(PetSortType sorttype)
    {
        UpdateUI();
    }
}
