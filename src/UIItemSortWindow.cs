/*
 * Lets the player pick an item sort order from a modal. The choice lives in a static field shared
 * by every instance, is shown in the label and is passed to ancestor objects through an
 * "OnSortChanged" message; Create places a new window from a prefab under a parent.
 */
using System;
using UnityEngine;

public class UIItemSortWindow : MonoBehaviour
{
	public GameObject m_modal;

	public UILabel m_text;

	public static ItemSortType m_sorttype = ItemSortType.UID_D;

	private void OnClickSort1()
	{
		this.SetSort(ItemSortType.LOCK);
	}

	private void OnClickSort2()
	{
		this.SetSort(ItemSortType.CATEGORY);
	}

	private void OnClickSort3()
	{
		this.SetSort(ItemSortType.UID_D);
	}

	private void OnClickSort4()
	{
		this.SetSort(ItemSortType.UID_A);
	}

	private void OnClickSort5()
	{
		this.SetSort(ItemSortType.LEVEL_D);
	}

	private void OnClickSort6()
	{
		this.SetSort(ItemSortType.LEVEL_A);
	}

	private void OnClickSort7()
	{
		this.SetSort(ItemSortType.RANK_D);
	}

	private void OnClickSort8()
	{
		this.SetSort(ItemSortType.RANK_A);
	}

	private void OnEnable()
	{
		this.UpdateText();
	}

	/// <summary>
	/// The name key is built from the enum's integer value, so each ItemSortType needs a matching
	/// "STR_UI_ITEM_SORT" key ending in that number; "[ffff00]" is label color markup that shows
	/// the chosen name in yellow.
	/// </summary>
	private void UpdateText()
	{
		this.m_text.text = DSUtil.OutputString("STR_UI_ITEM_SORT", StringTableType.UI) + "[ffff00]" + DSUtil.OutputString("STR_UI_ITEM_SORT" + (int)UIItemSortWindow.m_sorttype, StringTableType.UI);
	}

	/// <summary>
	/// DontRequireReceiver lets the message go unhandled without an error when no ancestor listens.
	/// </summary>
	private void SetSort(ItemSortType type)
	{
		UIItemSortWindow.m_sorttype = type;
		this.m_modal.SetActive(false);
		this.UpdateText();
		base.gameObject.SendMessageUpwards("OnSortChanged", UIItemSortWindow.m_sorttype, SendMessageOptions.DontRequireReceiver);
	}

	private void OnClickSort()
	{
		this.m_modal.SetActive(true);
	}

	/// <summary>
	/// A null parent creates nothing; the local scale is set back to one after reparenting.
	/// </summary>
	public static void Create(Transform parent, float x, float y)
	{
		if (parent == null)
		{
			return;
		}
		UnityEngine.Object original = Resources.Load("UI/Prefab/ItemSortWindow");
		GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, 0f);
		gameObject.transform.localScale = Vector3.one;
		gameObject.SendMessage("UpdateText", SendMessageOptions.DontRequireReceiver);
	}

	private void OnClickClose()
	{
		this.m_modal.SetActive(false);
	}
}
