/*
 * Shows shop items for one of three categories, picked by radio buttons, by filling a reusable
 * UIContainer from ItemShopManager's lists. OnEnable returns to the weapon tab unless
 * UIWindowBuyItem.IsBuyRubitCall is set, in which case the flag is cleared and the current tab
 * kept. It then hides the buy window, refreshes the manager data and starts the fill coroutine.
 * Clicking a bar opens windowBuy with that item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_Client_Network;
using DS_ServerClient.CSPacket;

public class UIItemShop : MonoBehaviour
{
	public enum Filter
	{
		WEAPON,
		ARMOR,
		ETC,
	};

	public UIScrollView draggablePanel;
	public UIContainer container;
	public UIWindowBuyItem windowBuy;
	public GameObject newWeapon;
	public GameObject newArmor;
	public GameObject newEtc;

	public UIRadioButton radioWeapon;
	public UIRadioButton radioArmor;
	public UIRadioButton radioEtc;
	
	Filter filter;

	/// <summary>
	/// Set whenever content changes; Update consumes it once, resetting the scroll view on the next
	/// frame.
	/// </summary>
	bool resetDraggablePanel = true;

	private static UIItemShop instance = null;
	public static UIItemShop Instance
	{
		get { return instance; }
	}

	private void Start()
	{
		filter = Filter.WEAPON;
		radioWeapon.Set(true);
	}

	void OnEnable()
	{
		if(UIWindowBuyItem.IsBuyRubitCall == false)
		{
			filter = Filter.WEAPON;
			radioWeapon.Set(true);
		}
		else
		{
			UIWindowBuyItem.IsBuyRubitCall = false;
		}

		windowBuy.gameObject.SetActive(false);
		resetDraggablePanel = true;
		
		ItemShopManager.Instance.UpdateData();

		StartCoroutine(UpdateUI());
	}

	void Update()
	{
		if (resetDraggablePanel == true)
		{
			draggablePanel.ResetPosition();
			resetDraggablePanel = false;
		}
	}

	/// <summary>
	/// Binds list entries to container items in order, adding new ones when the pool runs out, and
	/// yields one frame whenever the counter passes 3, so every four items. Pooled items beyond the
	/// list are hidden rather than destroyed. Afterwards the new badges are updated and every item
	/// in the current tab is marked shown.
	/// </summary>
	IEnumerator UpdateUI()
	{
		List<ItemData> list = null;
		switch (filter)
		{
		case Filter.WEAPON:
			list = ItemShopManager.Instance.listWeapon;
			break;
		case Filter.ARMOR:
			list = ItemShopManager.Instance.listArmor;
			break;
		case Filter.ETC:
			list = ItemShopManager.Instance.listEtc;
			break;
		}

		int loopCountOnCurFrame = 0;
		int dataSize = list.Count;
		int i;
		for (i = 0; i < dataSize; ++i)
		{
			GameObject item = container.GetItem(i);
			if (!item)
			{
				item = container.AddItem();
			}

			item.SetActive(true);
			item.GetComponent<UIItem>().SetItemData(list[i],true);

			++loopCountOnCurFrame;
			if (loopCountOnCurFrame > 3)
			{
				yield return null;
				loopCountOnCurFrame = 0;
			}
		}
		
		int uiSize = container.GetItemCount();
		for (; i < uiSize; ++i)
		{
			container.GetItem(i).SetActive(false);
		}
		
		resetDraggablePanel = true;

		newWeapon.SetActive(ItemShopManager.Instance.isNewWeapon);
		newArmor.SetActive(ItemShopManager.Instance.isNewArmor);
		newEtc.SetActive(ItemShopManager.Instance.isNewEtc);
		UIBotButtons.UpdateNewIcon_Item();

		switch (filter)
		{
		case Filter.WEAPON:
			foreach (ItemData item in ItemShopManager.Instance.listWeapon)
				item.MarkAsShown();
			break;

		case Filter.ARMOR:
			foreach (ItemData item in ItemShopManager.Instance.listArmor)
				item.MarkAsShown();
			break;

		case Filter.ETC:
			foreach (ItemData item in ItemShopManager.Instance.listEtc)
				item.MarkAsShown();
			break;
		}
	}


	void OnFilterClicked(GameObject source)
	{
		switch (source.name)
		{
		case "RadioWeapon":
			filter = Filter.WEAPON;
			// Any fill still running for the old tab is stopped before the new one starts.
			StopAllCoroutines();
			StartCoroutine(UpdateUI());
			break;
		case "RadioArmor":
			filter = Filter.ARMOR;
			StopAllCoroutines();
			StartCoroutine(UpdateUI());
			break;
		case "RadioEtc":
			filter = Filter.ETC;
			StopAllCoroutines();
			StartCoroutine(UpdateUI());
			break;
		}
	}

	void OnItemShopBarClicked(GameObject source)
	{
		windowBuy.gameObject.SetActive(true);
		windowBuy.SetItemData(source.GetComponent<UIItem>().GetItemData(),true);
	}
}
