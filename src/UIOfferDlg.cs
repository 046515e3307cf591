/*
 * Shows queued drop rewards one at a time. ShowOffer displays the first entry of m_offerlist in a
 * pet or item bar built in Awake, then removes it, and OnOfferOK shows the next until the list is
 * empty. HideOffer closes the dialog and hands control back to the tutorial, running the gacha
 * tutorial check when no tutorial is active.
 */
using UnityEngine;
using System.Collections.Generic;
using DS_ServerClient;

public class UIOfferDlg : MonoBehaviour {

    public GameObject OfferImageRoot;
    public List<DropItem> m_offerlist;
    public UILabel      m_title;
    UIPetBar            m_offerpet = null;
    UIItemBar           m_offeritem = null;

    /// <summary>
    /// Both bars are created once under OfferImageRoot at local origin with unit scale; ShowOffer
    /// only toggles which one is visible.
    /// </summary>
    void Awake()
    {
        GameObject prefab = Resources.Load("UI/Prefab/PetBar") as GameObject;
        GameObject temp = Object.Instantiate(prefab) as GameObject;
        temp.transform.parent = OfferImageRoot.transform;
        temp.transform.localPosition = new Vector3(0f, 0f, 0f);
        temp.transform.localRotation = Quaternion.identity;
        temp.transform.localScale = Vector3.one;
        m_offerpet = temp.GetComponent<UIPetBar>();

        prefab = Resources.Load("UI/Prefab/ItemBar") as GameObject;
        temp = Object.Instantiate(prefab) as GameObject;
        temp.transform.parent = OfferImageRoot.transform;
        temp.transform.localPosition = new Vector3(0f, 0f, 0f);
        temp.transform.localRotation = Quaternion.identity;
        temp.transform.localScale = Vector3.one;
        m_offeritem = temp.GetComponent<UIItemBar>();
    }

    public void HideOffer()
    {
        gameObject.SetActive(false);

        // Closing the offer also ends the tutorial's offer step: it is flagged and its collider
        // turned off, then asked whether it was waiting on the offer.
        UISystemPage.Instance.m_tutorial.m_dungeonprocess = true;
        UISystemPage.Instance.m_tutorial.m_collider.enabled = false;

        UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitOffer);

        if (!UISystemPage.Instance.m_tutorial.IsRunning)
        {
            PlayerData.Instance.CheckTutorial(TutorialType.GACHA);
        }
    }

    public void ShowOffer()
    {
        // A null or empty list closes the dialog at once, still running the tutorial hand-off.
        if (m_offerlist == null)
        {
            HideOffer();
            return;
        }

        if (m_offerlist.Count == 0)
        {
            HideOffer();
            return;
        }

        gameObject.SetActive(true);

        // Only the first entry is shown; an entry that is neither ITEM nor PET leaves both bars as
        // they were.
        if (m_offerlist[0].Type == DropItemType.ITEM)
        {
            m_offeritem.gameObject.SetActive(true);
            m_offerpet.gameObject.SetActive(false);
            ItemData item = ItemData.CreateItem(m_offerlist[0].Id, 0, 1, 0, m_offerlist[0].Amount);
            m_offeritem.SetItemData(item);
        }
        else if (m_offerlist[0].Type == DropItemType.PET)
        {
            m_offeritem.gameObject.SetActive(false);
            m_offerpet.gameObject.SetActive(true);
            PetData petdata = new PetData();
            PetInfo info = new PetInfo();
            // The pet preview is level 1 with no training, and its grade comes from the first
            // table row for that pet id.
            info.PetTableID = (short)m_offerlist[0].Id;
            info.Lv = 1;

            List<Pet_Data> petslot = DSTableDB.Pet.SelectByID(info.PetTableID);
            info.Grade = (byte)petslot[0].GRADE;

            info.TrainingStep = 0;
            PetData.CreatePet(ref petdata, info);
            m_offerpet.SetPetData(petdata);
        }

        SoundMgr.Instance.PlaySound("Sound/UIEffect/B11-SE_UI_GachaResult_Success");

        // The title reads as an offer while a tutorial runs and as a reward otherwise.
        if (UISystemPage.Instance.m_tutorial.IsRunning)
        {
            m_title.text = DSUtil.OutputString("STR_UI_SHOWOFFER_OFFER", StringTableType.UI);
        }
        else
        {
            m_title.text = DSUtil.OutputString("STR_UI_SHOWOFFER_REWARD", StringTableType.UI);
        }

        // Removed after display so the next call shows the following entry.
        m_offerlist.RemoveAt(0);
    }

    void OnOfferOK()
    {
        // With entries left, the dialog is deactivated first and reactivated by ShowOffer for the
        // next entry.
        if (m_offerlist.Count > 0)
        {
            gameObject.SetActive(false);
            ShowOffer();
        }
        else
        {
            HideOffer();
        }
    }

}
