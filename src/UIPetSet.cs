/*
 * Runs a pet-set browser page with three tabs, each of which changes which list is published in
 * the static m_petsetdatalist read by the UIPetSetBar rows. Recommended and All point it at the
 * shared lists themselves, while Exists builds a new filtered, sorted list. Every tab change
 * refreshes the tab buttons, rebuilds the rows and schedules a scroll reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetSet : MonoBehaviour 
{
    public static List<Pet_Set_Data> m_petsetdatalist = new List<Pet_Set_Data>();
    public static List<Pet_Set_Data> m_petsetdatalistrecommended = new List<Pet_Set_Data>();
    public static List<Pet_Set_Data> m_petsetdatalistall = new List<Pet_Set_Data>();

	public UIScrollView m_scrollview;
	bool m_resetscrollview;
	public UIRecyclingContent m_bundleroot;

    public UIButton m_tabrecommended;
    public UIButton m_taball;
    public UIButton m_tabexists;

    public enum Mode
    {
        Recommended,
        All,
        Exists,
    }
    Mode m_mode;

	/// <summary>
	/// Blocks a second set from being confirmed while a confirmation dialog is open; it is reset
	/// whenever the page is shown.
	/// </summary>
	public static bool m_clicked = false;

	void OnEnable()
    {
		m_clicked = false;

        OnClickRecommended();
	}

	void OnClickRecommended()
	{		
        m_mode = Mode.Recommended;
        m_petsetdatalist = m_petsetdatalistrecommended;
        UpdateUI();
	}

    void OnClickAll()
    {
        m_mode = Mode.All;
        m_petsetdatalist = m_petsetdatalistall;
        UpdateUI();
    }

    void OnClickExists()
    {
        m_mode = Mode.Exists;
        m_petsetdatalist = new List<Pet_Set_Data>();
        foreach (Pet_Set_Data pet_set in m_petsetdatalistall)
        {
            if (PlayerData.Instance.CheckPetSetAvailable(pet_set))
            {
                m_petsetdatalist.Add(pet_set);
            }
        }
        m_petsetdatalist.Sort(DSUtil.CompareAllPetSet);
        UpdateUI();
    }

    void UpdateTab()
    {
        // The active tab's button is disabled so it cannot be clicked again.
        m_tabrecommended.isEnabled = m_mode != Mode.Recommended;
        m_taball.isEnabled = m_mode != Mode.All;
        m_tabexists.isEnabled = m_mode != Mode.Exists;
    }

    void Update()
    {
        // The scroll reset waits until the first Update after UpdateUI.
        if (m_resetscrollview)
        {
            m_scrollview.ResetPosition();
            m_resetscrollview = false;
        }
    }

    void UpdateUI()
    {
        UpdateTab();
        m_bundleroot.WrapContent();
        m_bundleroot.ResetChild();
        m_bundleroot.SortAlphabetically();
        m_resetscrollview = true;
    }
}
