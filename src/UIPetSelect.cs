/*
 * Drives a pet-picking page whose behaviour depends on the static m_mode. EQUIP fills one party
 * slot, MULTIEQUIP fills every slot of the current party, and SELL and BUNHAE build a batch that
 * is sent to the server. UpdateUICoroutine filters and sorts the player's pet inventory into the
 * static Pets list, which the recycled rows under PetIBundleRoot read. Clicks edit the static
 * m_selectedpetlist, after which UpdateSelectUI and UpdateSellUI refresh the buttons and totals.
 * Party changes are written into UIPetEquip.m_temppetlist at index m_temppetgroup * kMaxPetCount +
 * slot, and sell or BUNHAE answers arrive in OnAnsPacket, which clears the selection and rebuilds
 * the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPetSelect : MonoBehaviour 
{
	/// <summary>
	/// Filtered, sorted pets shown by the rows; it is static so UIPetSelectBundle can index it
	/// directly.
	/// </summary>
	public static List<PetData> Pets = new List<PetData>();
	/// <summary>
	/// In MULTIEQUIP, position i is party slot i, a null marks an empty slot, and slot 0 is the
	/// leader. In SELL and BUNHAE, pets are simply added and removed, so no nulls appear.
	/// </summary>
	public static List<PetData> m_selectedpetlist = new List<PetData>();

	public static PetSelectMode m_mode = PetSelectMode.EQUIP;

    public UIScrollView m_scrollview;

    public UIRecyclingContent PetIBundleRoot;

    public GameObject m_skipinforoot;
    public UISprite m_skipinfobut;
    public UILabel m_skipinfotext;
    public UIButton m_multifinish;

    public GameObject m_bunhaeroot;
    public UIButton m_bunhaeall;

    public UILabel m_inven;

    public GameObject m_sell;

    public UIButton m_sellall;
    public UILabel m_price;

    public UILabel m_titlelabel;

    /// <summary>
    /// Static, so the pet list is rebuilt on the next OnEnable only while this is true; OnEnable
    /// and UpdateUI clear it after starting a rebuild.
    /// </summary>
    public static bool m_dirty = true;

    void Awake()
    {
        UIPetSortWindow.Create(this.transform, 0.0f, 300.0f);    
    }

    void UpdateSelectUI()
    {
        // Counts only non-null entries, so a MULTIEQUIP list whose slots are all empty keeps the
        // finish button off.
        m_multifinish.isEnabled = SelectedPetCount > 0;
        PetIBundleRoot.ResetChild();
    }

	void OnEnable()
	{
        if (m_mode == PetSelectMode.EQUIP || m_mode == PetSelectMode.MULTIEQUIP)
        {
            m_titlelabel.text = DSUtil.OutputString("STR_UI_PET_INVENTORY_TITLE", StringTableType.UI);
        }
        else if (m_mode == PetSelectMode.SELL)
        {
            m_titlelabel.text = DSUtil.OutputString("STR_UI_PET_MENU_WAITINGROOM_TITLE", StringTableType.UI);
        }
        else if (m_mode == PetSelectMode.BUNHAE)
        {
            m_titlelabel.text = DSUtil.OutputString("STR_UI_PET_BUNHAE_BUTTON1", StringTableType.UI);
        }
		
        // The skip-info checkbox is hidden only in MULTIEQUIP, where the finish button takes its
        // place; the finish button starts disabled until a pet is chosen.
        m_skipinforoot.SetActive(m_mode != PetSelectMode.MULTIEQUIP);
        m_multifinish.gameObject.SetActive(m_mode == PetSelectMode.MULTIEQUIP);
        m_multifinish.isEnabled = false;

        if (m_mode == PetSelectMode.SELL)
        {
            m_sellall.isEnabled = false;
            m_skipinfotext.text = DSUtil.OutputString("STR_UI_ITEM_SELL_MULTI", StringTableType.UI);
            UpdateSellUI();
        }
        else if (m_mode == PetSelectMode.BUNHAE)
        {
            m_skipinfotext.text = DSUtil.OutputString("STR_UI_PET_BUNHAE_BUTTON", StringTableType.UI);
            UpdateSellUI();
        }
        else
        {
            m_sell.SetActive(false);
            m_skipinfotext.text = DSUtil.OutputString("STR_UI_ITEM_EQUIP_SKIPINFO", StringTableType.UI);
            // In the equip modes the count label shows the party name instead, built from a
            // 1-based key: m_temppetgroup 0 gives "STR_UI_PET_PARTY1".
            m_inven.text = DSUtil.OutputString("STR_UI_PET_PARTY" + (UIPetEquip.m_temppetgroup + 1).ToString(), StringTableType.UI);
        }

        // This also runs UpdateSellUI, so the sell and BUNHAE panels match the checkbox before the
        // rows are drawn.
        UpdateSkipInfoButton();

        // The inventory is refiltered only when marked dirty; otherwise the last Pets list is
        // reused and only the selection UI refreshes.
        if (m_dirty)
        {
            // Stopping first means an earlier rebuild cannot finish after this one and overwrite
            // Pets. It also stops any pending sell or BUNHAE confirmation running on this
            // component.
            StopAllCoroutines();
            StartCoroutine(UpdateUICoroutine());
            m_dirty = false;
        }
        UpdateSelectUI();
        UpdateSellUI();
	}

    void OnDisable()
    { 
        // Leaving the page marks every pet as shown through PlayerData.
        PlayerData.Instance.MarkAllPetShown();
    }

	/// <summary>
	/// Any user-data change rebuilds the list immediately, whatever m_dirty holds.
	/// </summary>
	void OnUserDataChanged(UserData data)
	{
		UpdateUI();
	}

	void UpdateUI()
    {
        StopAllCoroutines();
        StartCoroutine(UpdateUICoroutine());

        m_dirty = false;
        UpdateSelectUI();
		UpdateSellUI();				
	}

    void UpdateSellUI()
    {
        // Only SELL and BUNHAE use the count, price and batch buttons; other modes just hide the
        // BUNHAE panel.
        if (m_mode == PetSelectMode.SELL || m_mode == PetSelectMode.BUNHAE)
        {
            // The sell panel appears only in SELL with skip-info on, the only case in which clicks
            // build a sell batch.
            m_sell.SetActive(GALRALIX.UI.IsSkipInfo && m_mode == PetSelectMode.SELL);

            string str = DSUtil.OutputString("STR_UI_ITEM_INVEN", StringTableType.UI);
            // Over capacity, the count is wrapped in NGUI color markup: 52 pets with a maximum of
            // 50 gives the key text followed by "[ff0000]52[-]/50".
            if (PlayerData.Instance.PetInventory.Count > PlayerData.Instance.MaxPetInventory)
            {
                str += "[ff0000]";
                str += PlayerData.Instance.PetInventory.Count.ToString();
                str += "[-]";
            }
            else
            {
                str += PlayerData.Instance.PetInventory.Count.ToString();
            }
            str += "/";
            str += PlayerData.Instance.MaxPetInventory.ToString();

            m_inven.text = str;

			// The total price is the sum of SaleRubitPrice over the batch, so pets worth 100 and
			// 250 show 350. An empty batch shows 0 and disables both batch buttons.
			int sellamount = 0;
			foreach (var selectedpet in m_selectedpetlist)
			{
				sellamount += selectedpet.SaleRubitPrice;
			}

			UILabelFormat.Format(m_price, sellamount);
			
			m_sellall.isEnabled = m_selectedpetlist.Count > 0;
            
            m_bunhaeroot.SetActive(GALRALIX.UI.IsSkipInfo && m_mode == PetSelectMode.BUNHAE);
            m_bunhaeall.isEnabled = m_selectedpetlist.Count > 0;
        }
        else
        {
            m_bunhaeroot.SetActive(false);
        }
    }

	IEnumerator UpdateUICoroutine()
	{		
		// Leaves Pets with its previous contents if player data is not loaded or this page is
		// inactive.
		if(PlayerData.Instance == null || 
			PlayerData.Instance.PetInventory == null)
			yield break;
		
		if(!gameObject.activeInHierarchy || !enabled)
			yield break;

		// Pets is refilled in place, skipping null entries and pets that CheckSlot rejects, then
		// ordered with DSUtil.ComparePet.
		Pets.Clear();

		foreach(PetData data in PlayerData.Instance.PetInventory)
		{
            if (data == null)
                continue;

            if (CheckSlot(data) == false)
                continue;

			Pets.Add(data);
		}

        Pets.Sort(DSUtil.ComparePet);

        // The scroll reset and row re-sort run one frame after Pets is rebuilt.
        yield return null;

        m_scrollview.ResetPosition();
        PetIBundleRoot.SortAlphabetically();                               

        // Tells the tutorial that the list has updated, and locks scrolling while a tutorial is
        // running.
        UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitItemUpdate);
        
        if (m_scrollview != null)
            m_scrollview.enabled = !UISystemPage.Instance.m_tutorial.IsRunning;
	}

	/// <summary>
	/// In EQUIP mode, hides any pet whose EQUIP_GROUP matches a pet in another slot of the current
	/// party. The slot being replaced is skipped, so its own group stays selectable, and a uid of 0
	/// marks an empty slot. Example: replacing slot 1 while slot 0 holds a group X pet hides every
	/// group X pet. Other modes accept every pet.
	/// </summary>
	bool CheckSlot(PetData petdata)
	{
		if(m_mode == PetSelectMode.EQUIP)
		{
			for (int i = 0; i < UIPetEquip.kMaxPetCount; i++)
			{
                if (i == UIPetEquip.m_selectedslot)
                    continue;

				int petuid = UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup * UIPetEquip.kMaxPetCount + i];
				if(petuid == 0) continue;

				PetData data = PlayerData.Instance.GetPetData(petuid);

				if(data.m_tabledata.EQUIP_GROUP == petdata.m_tabledata.EQUIP_GROUP)
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// A new sort order only rebuilds Pets; m_dirty is left as it is.
	/// </summary>
	void OnSortChanged(PetSortType sorttype)
	{
		StopAllCoroutines();
		StartCoroutine(UpdateUICoroutine());
	}

    int SelectedPetCount
    {
        get
        {
            int count = 0;
            foreach (var petdata in m_selectedpetlist)
            {
                if (petdata == null)
                    continue;
                count++;
            }
            return count;
        }
    }

    /// <summary>
    /// Puts the pet into the first null slot of the MULTIEQUIP list, which must already hold
    /// kMaxPetCount entries. Nothing changes if every slot is full or a pet with the same table id
    /// or equip group is already chosen.
    /// </summary>
    void AddSelectedPet(PetData petdata)
    {
        // 선택되지 않은 펫만.
        if (m_selectedpetlist.Exists(temp => { return temp != null && temp.m_tableid == petdata.m_tableid; }))
            return;

        // 같은 장착그룹 펫이 없어야함.
        if (m_selectedpetlist.Exists(temp => { return temp != null && temp.m_tabledata.EQUIP_GROUP == petdata.m_tabledata.EQUIP_GROUP; }))
            return;

        for (int i = 0; i < UIPetEquip.kMaxPetCount; ++i)
        {
            if (m_selectedpetlist[i] == null)
            { 
                m_selectedpetlist[i] = petdata;
                return;
            }
        }
    }

	void OnInventorySlotClicked(GameObject source)
    {		
		PetData petdata = source.GetComponent<UIPetEx>().GetPetData();	

        if(petdata != null)
        {
            // EQUIP with skip-info writes the pet straight into the slot and closes the page.
            // Without skip-info, the info page opens and compares the clicked pet with the one now
            // in that slot.
            if (m_mode == PetSelectMode.EQUIP)
            {
                if (GALRALIX.UI.IsSkipInfo == true)
                {
                    OnPetEquip(petdata);
                    GALRALIX.UI.PopPage();
                }
                else
                {
                    PetData selectedpetdata = PlayerData.Instance.GetPetData(UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup * UIPetEquip.kMaxPetCount + UIPetEquip.m_selectedslot]);

                    UIPetInfomation.Init(UIPetInfomation.Mode.EQUIP, petdata, selectedpetdata, gameObject);
                    GALRALIX.UI.PushPage("Pet_Info");
                }
            }
            else if (m_mode == PetSelectMode.MULTIEQUIP)
            {
                // Deselecting sets the entry to null instead of removing it, so the other pets
                // keep their slot positions and the leader stays at index 0.
                if (m_selectedpetlist.Contains(petdata))
                {
                    m_selectedpetlist[m_selectedpetlist.IndexOf(petdata)] = null;
                }
                else
                {
                    AddSelectedPet(petdata);
                }
                UpdateSelectUI();

            }
            else if (m_mode == PetSelectMode.SELL || m_mode == PetSelectMode.BUNHAE)
            {
                if (GALRALIX.UI.IsSkipInfo == true)
                {
                    // Locked pets and pets in a deck cannot join a batch; clicking a selected pet
                    // again removes it.
                    if (!PlayerData.Instance.CheckLock(petdata) && !PlayerData.Instance.CheckPetInDeck(petdata))
                    {
                        if (m_selectedpetlist.Contains(petdata))
                            m_selectedpetlist.Remove(petdata);
                        else
                            m_selectedpetlist.Add(petdata);

                        UpdateSellUI();
                        UpdateSelectUI();
                    }
                }
                else
                {
                    // Without skip-info, a click opens the info page in the matching mode instead
                    // of toggling the selection.
                    UIPetInfomation.Init((m_mode == PetSelectMode.SELL) ? UIPetInfomation.Mode.SELL : UIPetInfomation.Mode.BUNHAE, petdata, null, gameObject);
                    GALRALIX.UI.PushPage("Pet_Info");
                }
            }
        }
	}

	/// <summary>
	/// Stores the pet's uid in the slot being edited within the current party's temporary list;
	/// nothing is sent to the server here.
	/// </summary>
	void OnPetEquip(PetData petdata)
	{
		UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup * UIPetEquip.kMaxPetCount + UIPetEquip.m_selectedslot] = petdata.UniqueId;
	}

    void UpdateSkipInfoButton()
    {
        if (GALRALIX.UI.IsSkipInfo)
        {
            m_skipinfobut.spriteName = "img_checkbox_full_001";
        }
        else
        {
            m_skipinfobut.spriteName = "img_checkbox_empty_001";
        }

        UpdateSellUI();
    }

    /// <summary>
    /// The selection is cleared before the toggle, so a batch never carries over between skip-info
    /// states.
    /// </summary>
    void OnClickSkipInfo()
    {
        m_selectedpetlist.Clear();
        UpdateSelectUI();
        GALRALIX.UI.m_skipinfo = !GALRALIX.UI.m_skipinfo;

        UpdateSkipInfoButton();
        UpdateSelectUI();
    }

    void OnMultiSelectFinish()
    {
        // Slot 0 is the leader, so finishing with an empty leader shows a warning and writes
        // nothing.
        if (m_selectedpetlist[0] == null)
        {
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_LEADER_PET_IS_EMPTY", StringTableType.UI), true, null);
            return;
        }

        // Copies every slot into the current party's block of m_temppetlist, writing 0 for empty
        // slots so that old pets are cleared.
        for (int i = 0; i < UIPetEquip.kMaxPetCount; ++i)
        {
            if (m_selectedpetlist[i] != null)
            {
                UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup * UIPetEquip.kMaxPetCount + i] = m_selectedpetlist[i].UniqueId;
            }
            else
            {
                UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup * UIPetEquip.kMaxPetCount + i] = 0;
            }
        }

        GALRALIX.UI.PopPage();

    }

    /// <summary>
    /// Asks for confirmation, with a stronger warning when any pet's grade is above LEGEND, then
    /// sends one SellPetReq carrying the uids of every selected pet. The sell button stays disabled
    /// until OnAnsPacket handles the answer, and the selection is cleared as soon as the request is
    /// sent.
    /// </summary>
    IEnumerator SellAllCoroutine()
    {
		bool result = false;

        bool rare = false;
        foreach (PetData pet in m_selectedpetlist)
        {
            if (pet.m_grade > (int)PetGrade.LEGEND)
            {
                rare = true;
                break;
            }
        }
        string str = DSUtil.OutputString(rare ? "STR_UI_COMMON_WINDOWSELLCONFIRM_CONTAINS_RAREPET" : "STR_UI_COMMON_WINDOWSELLCONFIRM_CONTENT", StringTableType.UI);
		
		// The coroutine waits here until the dialog callback stores the choice; declining leaves
		// the selection untouched.
		yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.YES_NO, str, true, (x) =>	{ result = x; }));
		
		if (!result)
			yield break;

        m_sellall.isEnabled = false;
        
        DS_ServerClient.CSPacket.SellPetReq packet = new DS_ServerClient.CSPacket.SellPetReq();
        packet.PetUIDList = new List<int>();

        foreach (var petdata in m_selectedpetlist)
        {
            packet.PetUIDList.Add(petdata.UniqueId);
        }

        GALRALIX.Server.Send(packet, this.gameObject);

        m_selectedpetlist.Clear();
    }

    void OnClickSellAll()
    {
        if (m_selectedpetlist.Count == 0)
            return;

		StartCoroutine(SellAllCoroutine());
    }

    /// <summary>
    /// Works like SellAllCoroutine, but the confirmation also lists the expected soulstones per
    /// grade. Each pet adds SOULSTONE * (1 + training step) to the bucket of its grade: a grade 3
    /// pet with SOULSTONE 10 at training step 2 adds 30 to soulstones[2]. Grades must lie between 1
    /// and 6 to fit the six buckets.
    /// </summary>
    IEnumerator BunhaeAllCoroutine() 
    {
		bool confirm = false;

        bool rareexists = false;
        int[] soulstones = new int[6];
        foreach (PetData pet in m_selectedpetlist)
        {
            if (pet.m_grade > (int)PetGrade.LEGEND)
                rareexists = true;
            soulstones[(int)pet.m_grade - 1] += pet.m_tabledata.SOULSTONE * (1 + (int)pet.m_trainingstep);
        }

        string soulformat = DSUtil.OutputString("STR_UI_PET_BUNHAE_SOULSTONE", StringTableType.UI);
        string expected = string.Empty;
        // Only grades with a nonzero total get a line, formatted with the 1-based grade and its
        // amount.
        for (int i = 0; i < soulstones.Length; i++)
        {
            if (soulstones[i] > 0)
                expected += string.Format(soulformat, i + 1, soulstones[i]) + "\n";
        }

        string str = DSUtil.OutputString(rareexists ? "STR_UI_PET_BUNHAE_CONFIRMRARE": "STR_UI_PET_BUNHAE_CONFIRM", StringTableType.UI);
        yield return StartCoroutine(GALRALIX.UI.ShowDialogVarAndWait(UIDialog.Type.YES_NO, string.Format(str, expected), true, (x) => { confirm = x; }));
        if (!confirm)
            yield break;

        m_bunhaeall.isEnabled = false;

        DS_ServerClient.CSPacket.DisassemblyPetReqPacket packet = new DS_ServerClient.CSPacket.DisassemblyPetReqPacket();
        packet.PetUIdList = new List<int>();

        foreach (var petdata in m_selectedpetlist)
        {
            packet.PetUIdList.Add(petdata.UniqueId);
        }

        GALRALIX.Server.Send(packet, this.gameObject);

        m_selectedpetlist.Clear();
    }

    void OnClickBunhaeAll()
    {
        if (m_selectedpetlist.Count == 0)
            return;

        StartCoroutine(BunhaeAllCoroutine());
    }

    /// <summary>
    /// Handles the answers to the sell and BUNHAE requests by packet id; other ids are ignored.
    /// </summary>
    void OnAnsPacket(DS_Client_Network.Network.Session.RecvPacket ans)
    {
        if (ans.ID == (int)DS_ServerClient.PacketIdEnum.SC_SellPetAnsId)
        {
            DS_ServerClient.SCPacket.SellPetAns packet = ans.PacketObject.ToObject<DS_ServerClient.SCPacket.SellPetAns>();
            // On success, only packet.PetUID is removed before the data is saved; on failure, the
            // shared error message is shown. Either way the sound plays and the selection and list
            // are reset.
            if (packet.ErrorCode == DS_ServerClient.ContentsErrorCode.SUCCESS)
            {
                PlayerData.Instance.RemovePet(packet.PetUID);
                PlayerData.Instance.SaveDataToFile(false);
            }
            else
            {
                DSUtil.ShowShareErrorMessage(packet.ErrorCode);
            }

            SoundMgr.Instance.PlayGUISound("SE10_Buy_Gold");

            m_selectedpetlist.Clear();
            m_sellall.isEnabled = false;
            StopAllCoroutines();
            StartCoroutine(UpdateUICoroutine());
            UpdateSellUI();
            UpdateSelectUI();

        }
        else if (ans.ID == (int)DS_ServerClient.PacketIdEnum.SC_DisassemblyPetAnsId)
        {
            DS_ServerClient.SCPacket.DisassemblyPetAnsPacket packet = ans.PacketObject.ToObject<DS_ServerClient.SCPacket.DisassemblyPetAnsPacket>();
            string soulformat = DSUtil.OutputString("STR_UI_PET_BUNHAE_SOULSTONE", StringTableType.UI);
            string expected = string.Empty;
            // The result dialog lists the six grade totals from ItemArray, the same way the
            // confirmation listed the expected ones.
            for (int i = 0; i < 6; i ++)
            {
                if (packet.ItemArray[i] > 0)
                    expected += string.Format(soulformat, i + 1, packet.ItemArray[i]) + "\n";                    
            }
            DSUtil.AddEffect(gameObject, "Chest/FX_CHEST_02");
            string format = DSUtil.OutputString("STR_UI_PET_BUNHAE_RESULT", StringTableType.UI);
            GALRALIX.UI.ShowDialogVar(UIDialog.Type.OK, string.Format(format, expected), true, null);

            m_selectedpetlist.Clear();
            m_bunhaeall.isEnabled = false;
            StopAllCoroutines();
            StartCoroutine(UpdateUICoroutine());
            UpdateSellUI();
            UpdateSelectUI();
        }
    }
}
