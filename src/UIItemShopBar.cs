/*
 * Shop list entry that creates its item bar from a prefab under itself on first use, passes item
 * data to it, and shows only the buy price.
 */
using UnityEngine;

public class UIItemShopBar : UIItem
{
	public GameObject itemBarPrefab;

	ItemData data;

	private UIItemBar itemBar;

	public override ItemData GetItemData()
	{
		return data;
	}

	public override void SetItemData(ItemData _data, bool bDisableMaxCount)
	{
		data = _data;
		GetItemBar().SetItemData(data,bDisableMaxCount);
		itemBar.rubitOnSaleRoot.SetActive(false);
	}

	public UIItemBar GetItemBar()
	{
		if (!itemBar)
		{
			GameObject go = Instantiate(itemBarPrefab) as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			itemBar = go.GetComponent<UIItemBar>();

			itemBar.rubitOnBuyRoot.SetActive(true);
		}

		return itemBar;
	}
}
