/*
 * Lets the player pick the guide sort order from a modal. Each of the four sort buttons stores its
 * type in the static m_sorttype, closes the modal, refreshes the label and sends OnSortChanged
 * upwards, the message UIPetGuide handles by re-sorting.
 */
using UnityEngine;

public class UIPetGuideSortWindow : MonoBehaviour {
	
	public GameObject m_modal;
	public UILabel m_text;
	
	/// <summary>
	/// Static, so the choice persists for the process and UIPetGuide reads it when created.
	/// </summary>
	public static PetGuideSortType m_sorttype = PetGuideSortType.INDEX;
	
	void OnClickSort1()
	{
		SetSort(PetGuideSortType.INDEX);
	}
	
	void OnClickSort2()
	{
		SetSort(PetGuideSortType.CATEGORY);
	}	
	
	void OnClickSort3()
	{
		SetSort(PetGuideSortType.RANK_D);
	}
	
	void OnClickSort4()
	{
		SetSort(PetGuideSortType.RANK_A);
	}
	
	void OnEnable()
	{
		UpdateText();
	}
	
	void UpdateText()
	{
		string strsort = string.Empty;
		
		switch (m_sorttype)
		{
		case PetGuideSortType.INDEX: 
			strsort = "STR_UI_ITEM_INDEXSORT";
			break;
		case PetGuideSortType.CATEGORY :
			strsort = "STR_UI_ITEM_SORT2";
			break;
		case PetGuideSortType.RANK_D :
			strsort = "STR_UI_ITEM_SORT7";
			break;
		case PetGuideSortType.RANK_A:
			strsort = "STR_UI_ITEM_SORT8";
			break;
		}
		m_text.text = DSUtil.OutputString("STR_UI_ITEM_SORT", StringTableType.UI) + "[ffff00]" + DSUtil.OutputString(strsort, StringTableType.UI);
	}
	
	void SetSort(PetGuideSortType type)
	{
		m_sorttype = type;
		
		m_modal.SetActive(false);
		
		UpdateText();
		
		// DontRequireReceiver stops Unity logging an error when no ancestor handles the message.
		gameObject.SendMessageUpwards("OnSortChanged", m_sorttype, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnClickSort()
	{
		m_modal.SetActive(true);
	}
	
	void OnClickClose()
	{
		m_modal.SetActive(false);
	}
}
