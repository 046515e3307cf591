/*
 * Lets the player pick a pet sort order from a modal list of eight buttons and shows the current
 * choice on a label. The choice is stored in a static field. Picking a button closes the modal and
 * sends OnSortChanged up the hierarchy, so an ancestor can re-sort. Create loads the prefab under
 * a parent at a given local position.
 */
using UnityEngine;

public class UIPetSortWindow : MonoBehaviour
{
	public GameObject m_modal;
	public UILabel m_text;
	/// <summary>
	/// Static, so the chosen order outlives any one window and is shared by every instance; it
	/// starts as UID_D.
	/// </summary>
	public static PetSortType m_sorttype = PetSortType.UID_D;

	void OnClickSort1()
	{
		SetSort(PetSortType.LOCK);
	}

	void OnClickSort2()
	{
		SetSort(PetSortType.CATEGORY);
	}

	void OnClickSort3()
	{
		SetSort(PetSortType.UID_D);
	}

	void OnClickSort4()
	{
		SetSort(PetSortType.UID_A);
	}

	void OnClickSort5()
	{
		SetSort(PetSortType.LEVEL_D);
	}

	void OnClickSort6()
	{
		SetSort(PetSortType.LEVEL_A);
	}

	void OnClickSort7()
	{
		SetSort(PetSortType.RANK_D);
	}

	void OnClickSort8()
	{
		SetSort(PetSortType.RANK_A);
	}

	void OnEnable()
	{
		UpdateText();
	}

	void UpdateText()
	{
		// The value key is the base key with the enum's integer value appended, so reordering
		// PetSortType changes which text appears.
		m_text.text = DSUtil.OutputString("STR_UI_ITEM_SORT", StringTableType.UI) + "[ffff00]" + DSUtil.OutputString("STR_UI_ITEM_SORT" + (int)m_sorttype, StringTableType.UI);
	}

	void SetSort(PetSortType type)
	{
		m_sorttype = type;
		m_modal.SetActive(false);
		UpdateText();
		// DontRequireReceiver means nothing fails when no ancestor handles the message.
		gameObject.SendMessageUpwards("OnSortChanged", m_sorttype, SendMessageOptions.DontRequireReceiver);
	}

	void OnClickSort()
	{
		m_modal.SetActive(true);
	}

	public static void Create(Transform parent, float x, float y)
	{
		// A null parent returns before the prefab is loaded.
		if (null == parent)
			return;

		Object res = Resources.Load("UI/Prefab/PetSortWindow");
		GameObject go = (GameObject)GameObject.Instantiate(res);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.one;
		// Refreshes the label right after the window is instantiated.
		go.SendMessage("UpdateText", SendMessageOptions.DontRequireReceiver);
	}


	void OnClickClose()
	{
		m_modal.SetActive(false);
	}
}
