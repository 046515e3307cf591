/*
 * Handles one slot of a pet-set row. SetPet resolves the set group and minimum grade to a pet
 * table row and to a pet the player owns. UpdateUI draws the icon, class and grade, and IsOK
 * reports whether the slot can be filled. Clicking the icon opens the reward info dialog for that
 * table row.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetSetSlot : MonoBehaviour
{
    public UITexture m_petimage;
    public UISprite m_petclass;
    public UILabel m_petgrade;
    public GameObject m_glow;

    [System.NonSerialized]
    public PetData m_petdata;
    public Pet_Data m_pettabledata;
    public bool m_error;

    /// <summary>
    /// Fails for an unknown set group and passes for a slot with no table row. Otherwise it passes
    /// only when the player owns a matching pet.
    /// </summary>
    public bool IsOK()
    {
        if (m_error)
            return false;

        if (m_pettabledata == null)
            return true;

        return m_petdata != null;
    }

    public void SetPet(string setgroup, int grade)
    {
        m_error = false;
        m_petdata = null;
        m_pettabledata = null;

        List<Pet_Data> petdatalist = DSTableDB.Pet.SelectBySET_GROUP(setgroup);

        // A group other than "0" with no table rows is an error: the slot stays visible with a
        // blank icon and grade, and IsOK fails.
        if (setgroup != "0" && petdatalist.Count == 0)
        {
            m_error = true;
            gameObject.SetActive(true);
            UpdateUI();
            return;
        }

        // Picks the lowest GRADE at or above the requested one: rows of grade 2, 4 and 5 with
        // grade 3 requested give the grade 4 row.
        foreach (Pet_Data pettabledata in petdatalist)
        {
            if (pettabledata.GRADE >= grade)
            {
                if (m_pettabledata == null || pettabledata.GRADE < m_pettabledata.GRADE)
                {
                    m_pettabledata = pettabledata;
                }
            }
        }

        // With no qualifying row, the slot is hidden and IsOK passes.
        gameObject.SetActive(m_pettabledata != null);
        if (m_pettabledata != null)
        {
            m_petdata = PlayerData.Instance.GetPetBySetGroup(setgroup, grade);
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        m_petimage.gameObject.SetActive(m_pettabledata != null);
        m_petclass.gameObject.SetActive(m_pettabledata != null);
        if (m_pettabledata != null)
        {
            m_petimage.mainTexture = ResourceMgr.Instance.LoadData(m_pettabledata.ICON, ResourceType.MONSTER_ICON) as Texture;            
            m_petclass.spriteName = DSUtil.ClassSprName(DSUtil.Str2Class(m_pettabledata.CLASS));
            Pet_Stat_Adj_Data pet_stat_adj_data = DSTableDB.Pet_Stat_Adj.rowsByTYPE[m_pettabledata.STRING_TYPE];
            // The grade label is the stat-adjust row's COLOR text followed by the grade number.
            m_petgrade.text = pet_stat_adj_data.COLOR + m_pettabledata.GRADE;
        }
        else
        {
            m_petgrade.text = string.Empty;
        }
        // The glow shows only when an owned pet fills the slot.
        m_glow.SetActive(m_petdata != null);
    }

    void OnClickPetIcon()
    {
        if (m_pettabledata == null)
            return;
        DS_ServerClient.DropItemExDesc item = new DS_ServerClient.DropItemExDesc();
        item.Type = DS_ServerClient.DropItemType.PET;
        item.Id = m_pettabledata.ID;
        UISystemPage.Instance.m_rewardinfodlg.ShowDialog(item);
    }
}
