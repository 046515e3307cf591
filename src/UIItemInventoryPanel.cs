/*
 * Builds the filtered, sorted item list that the inventory bundles display, and keeps a single
 * panel alive. The panel created by Instance, or the first to Awake, becomes the instance; later
 * copies destroy themselves in Start. Init must supply the slot filter, because the rebuild
 * coroutine exits without it. Setting the static dirty flag, or enabling the panel, restarts that
 * coroutine, which refills Items from the player inventory and then re-sorts or resets the
 * recycling content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ItemCategory = DS_ServerClient.ItemCategory;
public class UIItemInventoryPanel : MonoBehaviour
{
	public delegate bool SlotEnableFunc(ItemData item);
	
	public UIScrollView m_scrollview = null;
	public UIRecyclingContent ItemBundleRoot;
	
	public UILabel			countLabel;
	
	/// <summary>
	/// Shared with UIItemInventoryBundle, which reads it by index. After each rebuild it holds only
	/// non-null items that pass isSlotEnable.
	/// </summary>
	public static List<ItemData> Items = new List<ItemData>();
	
	public static ItemData selectedItem = null;
	
	public static bool dirty = true;
	public static SlotEnableFunc isSlotEnable = null;
	
	private bool needDestroy = false;
	
	public static bool resetPos = true;
	
	public List<ItemCategory> exceptCategories = new List<ItemCategory>();
	
	public UIItemInventoryPanel() {}
	
	
	public UISprite m_skipinfobutton;
	
	private static UIItemInventoryPanel instance = null;
	public static UIItemInventoryPanel Instance
	{
        get
		{
			// Lazily creates the panel from its prefab when no live instance exists; the !instance
			// test also treats a destroyed panel as missing.
			if (!instance)
			{
				GameObject prefab = Resources.Load("UI/Prefab/ItemInventoryPanel") as GameObject;
				GameObject go = Instantiate(prefab) as GameObject;
				go.name = "ItemInventoryPanel";
				instance = go.GetComponent<UIItemInventoryPanel>();
			}
			return instance;
		}
	}
	
	void Awake()
	{
		if (instance)
		{
			needDestroy = true;
		}
		else
		{
			needDestroy = false;
	        instance = this;
		}
	}

	void Start()
	{
		if (needDestroy)
		{
        	Destroy(gameObject);
		}
	}

	void Update()
	{
		if (dirty)
		{
			// coroutine is attached on page objcet, so make sure reset to stop all downloading job before start another one.
			StopAllCoroutines();
			StartCoroutine(this.UpdateUICoroutine());
			dirty = false;
		}
	}
	
	void OnDisable()
	{
		PlayerData.Instance.MarkAllItemShown();
	}
	
	void OnEnable()
	{
		// coroutine is attached on page objcet, so make sure reset to stop all downloading job before start another one.
		StopAllCoroutines();
		StartCoroutine(this.UpdateUICoroutine());
	}
	
	public void Init(GameObject parent, SlotEnableFunc df)
	{
		transform.parent = parent.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		isSlotEnable = df;
	}
	
	public void SetSelectedSlot(ItemData item)
	{
		selectedItem = item;
		dirty = true;
	}
	
	private IEnumerator UpdateUICoroutine()
	{
		if (isSlotEnable == null)
		{
			yield break;
		}
		
		SetSkipInfo();
		
		if (PlayerData.Instance == null || PlayerData.Instance.ItemInventory == null)
		{
			yield break;
		}
		
		if (!gameObject.activeInHierarchy || !enabled)
		{
			// don't try while it is deactivated
			yield break;
		}
		
		if (countLabel != null)
		{
			string color = "[ffffff]";
			// A count above the maximum turns the number red, so 105 items of 100 shows
			// "[ff0000]105[-] / 100".
			if (PlayerData.Instance.ItemInventory.Count > PlayerData.Instance.MaxItemInventory)
			{
				color = "[ff0000]";
			}
			
			countLabel.text = color + PlayerData.Instance.ItemInventory.Count + "[-] / " + PlayerData.Instance.MaxItemInventory;
		}
		
		Items.Clear();
		
		
		foreach (ItemData cur in PlayerData.Instance.ItemInventory)
		{
			ItemData info = cur;
            if (info == null)
			{
                continue;
            }
			
			if (!isSlotEnable(info))
			{
				continue;
			}
			
			Items.Add(info);
		}
		// Nulls and items rejected by the filter were skipped above, so only accepted items are
		// sorted with DSUtil.CompareItem.
		Items.Sort(DSUtil.CompareItem);
		
		yield return null;
		int Size = PlayerData.Instance.ItemInventory.Count;
		if(Size < PlayerData.Instance.MaxItemInventory)
			Size = PlayerData.Instance.MaxItemInventory;
		
		// resetPos triggers one full re-sort of the recycling content and then clears itself;
		// other rebuilds only reset the children.
		if (resetPos)
		{
			ItemBundleRoot.SortAlphabetically();
			resetPos = false;
		}
		else
		{
			ItemBundleRoot.ResetChild();
		}
		
		UISystemPage.Instance.m_tutorial.CheckWait( UITutorial.State.WaitItemUpdate );
		
		if( m_scrollview != null )
		{
			// Scrolling stays off while a tutorial is running.
			m_scrollview.enabled = ( !UISystemPage.Instance.m_tutorial.IsRunning );
		}
	}
	
	void SetSkipInfo()
	{
		if(GALRALIX.UI.IsSkipInfo)
		{
			m_skipinfobutton.spriteName = "img_checkbox_full_001";
		}
		else
		{
			m_skipinfobutton.spriteName = "img_checkbox_empty_001";
		}
	}
	
	void OnClickSkipInfo()
	{
		GALRALIX.UI.m_skipinfo = !GALRALIX.UI.m_skipinfo;
		SetSkipInfo();
	}
	
}
