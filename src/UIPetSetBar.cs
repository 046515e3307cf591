/*
 * Shows one recycled row on the pet-set page: the set at Index in UIPetSet.m_petsetdatalist.
 * UpdateWrapContent fills one UIPetSetSlot per party slot from the set's PET_GROUP and PET_GRADE.
 * UpdateUI then shows the replacement skill and the set effect text, and enables the decide button
 * only when every slot passes IsOK. Deciding asks for confirmation and writes the slots' owned
 * pets into the current party in UIPetEquip.m_temppetlist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class UIPetSetBar : UIRecyclingUpdater 
{		
	public UILabel m_title;
	public GameObject m_leaderskillroot;
	public UILabel m_leaderskilldesc;
	public GameObject m_dfskillroot;
	public UILabel m_dfskilldesc;
	public GameObject m_effectlabel;
	public UILabel m_effectdesc;
	public UIButton m_decide;
	
	[System.NonSerialized]
	public Pet_Set_Data m_petsetdata;

    public UIPetSetSlot[] m_slot = new UIPetSetSlot[UIPetEquip.kMaxPetCount];

	/// <summary>
	/// Keeps rows from one before the first set to one past the end: Index -1 or Count + 1 is kept,
	/// while -2 or Count + 2 is dropped.
	/// </summary>
	public override bool IsExistenceContent(int Index)
	{
		if(Index < -1 || Index > UIPetSet.m_petsetdatalist.Count + 1)
		{
			return false;
		}
		
		return true;
	}
	
	public override void UpdateWrapContent(int Index)
	{
		// Rows with no set hide themselves and keep their previous m_petsetdata.
		if(Index >= 0 && Index < UIPetSet.m_petsetdatalist.Count)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
			return;
		}
		
		m_petsetdata = UIPetSet.m_petsetdatalist[Index];			

        for (int i = 0; i < UIPetEquip.kMaxPetCount; ++i)
        {
            m_slot[i].SetPet(m_petsetdata.PET_GROUP[i], (int)m_petsetdata.PET_GRADE[i]);
        }

		m_title.text = DSUtil.OutputString(m_petsetdata.STRING, StringTableType.NORMAL);
				
		UpdateUI();
	}

	void UpdateUI()
	{
		// "LEADER" edits skill slot kMaxPetCount + 1 and "CLASS1" edits slot 3; any other value
		// hides both skill panels.
		m_leaderskillroot.SetActive(m_petsetdata.REPLACE_SKILL_SLOT == "LEADER");
		m_dfskillroot.SetActive(m_petsetdata.REPLACE_SKILL_SLOT == "CLASS1");

		// A throwaway pet built from the first slot's table data shows the replacement skill. This
		// is shown only when slot 0 has resolved table data.
		PetData petdata = m_slot[0].m_pettabledata != null ? PetData.Create(m_slot[0].m_pettabledata.NAME) : null;
		if (petdata != null && m_petsetdata.REPLACE_SKILL_SLOT == "LEADER")
		{
			petdata.ReplaceSkill(UIPetEquip.kMaxPetCount + 1, m_petsetdata.REPLACE_SKILL_GROUP);
			m_leaderskilldesc.text = "[00ff00]" +
				DSUtil.OutputString(petdata.m_skilllist[UIPetEquip.kMaxPetCount + 1].m_skilldata.STRING_NAME, StringTableType.SKILL) + "\n" +
				UtilPet.GetSkillDescString(petdata, UIPetEquip.kMaxPetCount + 1, petdata.m_skilllist[UIPetEquip.kMaxPetCount + 1].m_skilldata.STRING_DESC2, null, false);
		}
		else if (petdata != null && m_petsetdata.REPLACE_SKILL_SLOT == "CLASS1")
		{
			petdata.ReplaceSkill(3, m_petsetdata.REPLACE_SKILL_GROUP);
			m_dfskilldesc.text = "[00ff00]" + 
				DSUtil.OutputString(petdata.m_skilllist[3].m_skilldata.STRING_NAME, StringTableType.SKILL) + "\n" +
				UtilPet.GetSkillDescString(petdata, 3, petdata.m_skilllist[3].m_skilldata.STRING_DESC2, null, false);
		}
		else
		{
			m_leaderskillroot.SetActive(false);
			m_dfskillroot.SetActive(false);
		}

		// A STRING_DESC of "0" hides the effect label.
		if (m_petsetdata.STRING_DESC == "0")
		{
			m_effectlabel.SetActive(false);
		}
		else
		{
			m_effectlabel.SetActive(true);
			m_effectdesc.text = GetPetSetEffectDesc(m_petsetdata);
		}

        m_decide.isEnabled = IsOK();
	}

    bool IsOK()
    {
        for (int i = 0; i < UIPetEquip.kMaxPetCount; ++i)
        {
            if (!m_slot[i].IsOK())
                return false;
        }
        return true;
    }

	void OnDecide()
	{
		// UIPetSet.m_clicked is shared by all rows, so only one confirmation can be open at a
		// time; it is cleared on cancel and after writing.
		if (UIPetSet.m_clicked)
			return;
		
		UIPetSet.m_clicked = true;
		
		StartCoroutine(SetPet());
	}

    IEnumerator SetPet()
	{
		bool ans = false;
		yield return StartCoroutine(GALRALIX.UI.ShowDialogVarAndWait(UIDialog.Type.YES_NO, DSUtil.OutputString("STR_UI_PETSET_CONFIRM", StringTableType.UI), true, (x) => { ans = x; }));
		
		if(ans == false)
		{		
			UIPetSet.m_clicked = false;
			yield break;
		}

        // Empty slots write 0, so the party's previous pets in those positions are removed.
        for (int i = 0; i < UIPetEquip.kMaxPetCount; ++i)
        {
            if (m_slot[i].m_petdata != null)
            {
                UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup * UIPetEquip.kMaxPetCount + i] = m_slot[i].m_petdata.UniqueId;
            }
            else
            {
                UIPetEquip.m_temppetlist[UIPetEquip.m_temppetgroup * UIPetEquip.kMaxPetCount + i] = 0;
            }
        }
		
		UIPetSet.m_clicked = false;
		GALRALIX.UI.PopPage();
	}

	/// <summary>
	/// Looks up the localized description, replaces the four #...# placeholders with the set's
	/// values, and wraps the result in NGUI green color markup.
	/// </summary>
	public static string GetPetSetEffectDesc(Pet_Set_Data petsetdata)
	{
		StringBuilder str = new StringBuilder();

		str.Append(DSUtil.OutputString(petsetdata.STRING_DESC, StringTableType.NORMAL));
		str.Replace("#DF_GAIN_ADJ#", petsetdata.DF_GAIN_ADJ.ToString());
		str.Replace("#MAX_DF#", petsetdata.MAX_DF.ToString());
		str.Replace("#PVP_ATK_ADJ#", petsetdata.PVP_ATK_ADJ.ToString());
		str.Replace("#PVP_DEF_ADJ#", petsetdata.PVP_DEF_ADJ.ToString());

		return "[00ff00]" + str.ToString() + "[-]";
	}
}
