/*
 * Each enable disables the portrait texture, asks the resource manager to load the player's
 * portrait cut into it and hides the ID popup.
 */
using UnityEngine;

public class UIMyInfo : MonoBehaviour {

    public UITexture m_pccut;
    public GameObject p_IDShowDialog;

    void OnEnable()
    {
        m_pccut.enabled = false;
        ResourceMgr.Instance.LoadPetImage(PlayerData.Instance.m_portraitCut, m_pccut);

        p_IDShowDialog.SetActive(false);
    }

    void OnShowID()
    {
        p_IDShowDialog.SetActive(true);
    }

    public void OnPetEquipSceneCall()
    {
        // Seeds the equip page's working group from the player's pet group before opening it.
        UIPetEquip.m_temppetgroup = PlayerData.Instance.m_petgroup;
        UIPetEquip.SetCurrentDeck();
        GALRALIX.UI.PushPage("Pet_Equip");
    }
}
