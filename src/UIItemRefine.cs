/*
 * Runs the item refine screen: the player picks one target item, then up to six material items,
 * and the screen previews the expected level, experience bar and rubit cost. InventorySlotEnable
 * is the filter handed to UIItemInventoryPanel, and it reads targetItem and sourceItems, so
 * changes to those lists are followed by UpdateUI or a panel Init. Starting a refine checks the
 * selection, snapshots the target into beforeItem, seeds UIItemRefineEffect, asks for confirmation
 * and sends the request. The reply updates PlayerData, fills the static result and afterItem, and
 * pushes the page named ItemRefine_Movie0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DS_Enum;
using DS_ServerClient;
using DS_ServerClient.SCPacket;
using DS_ServerClient.CSPacket;
using UnityEngine;

public class UIItemRefine : MonoBehaviour 
{	
	/// <summary>
	/// Shared with the result screen: beforeItem is cloned once the start button's checks pass, and
	/// afterItem is cloned from PlayerData after a successful reply.
	/// </summary>
	public static ItemData beforeItem;	// 강화 전
	public static ItemData afterItem; // 강화 후

	public List<UIIconSlot> sourceSlots = new List<UIIconSlot>();
	public UIIconSlot targetSlot;
	public UIWindowItemChoose windowItemChoose;
	public UIButton buttonStart;
	
	private UILabel costRubit;
	private UISlider xpBar;
	private UIFilledSprite expectFill;

	private ItemData targetItem;
	/// <summary>
	/// Materials are kept in the order chosen; the pick handlers cap the list at six, the same
	/// count as the source icon roots the refine effect fills.
	/// </summary>
	private List<ItemData> sourceItems = new List<ItemData>();
	
	// UIItemStorage에서 미리 세팅된 아이템.
	public static ItemData m_reserveditem;
	
	//예상 레벨 표시 객체
	public UILabel m_expectedlevel;
	
	//MAX 표시 객체
	public GameObject m_maxlevel;
	
	//정렬 타입.
	ItemSortType m_sorttype = ItemSortType.UID_D;
	
	
	void Awake()
	{
		UIItemSortWindow.Create(this.transform, 85f, -50.0f);
		
		costRubit = DSUtil.FindChild<UILabel>(gameObject, "ItemRefineCostRubit");
		
		xpBar = DSUtil.FindChild<UISlider>(gameObject, "XPBar");
		expectFill = DSUtil.FindChild<UIFilledSprite>(gameObject, "ExpectFill");
		xpBar.value = 0.0f;
		expectFill.fillAmount = 0.0f;
	}

	void OnEnable()
	{
		// The tutorial check runs when the tutorial state is Stop, and it comes before the
		// inventory null check below.
		if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop)==true)
		{
			PlayerData.Instance.CheckAllTutorial();
		}
		
		//정렬 함수 초기화.
		m_sorttype = UIItemSortWindow.m_sorttype;
		
		if (PlayerData.Instance == null || PlayerData.Instance.ItemInventory == null)
			return;
		
		windowItemChoose.gameObject.SetActive(false);
		
		// UIItemStorage에서 미리 세팅된 아이템이 있으면 자동으로 넣어주기.
		if (m_reserveditem != null)
		{
			// The reserved item is used once and then cleared, so a later reopen starts with no
			// target unless something reserves an item again.
			targetItem = m_reserveditem;
			m_reserveditem = null;
		}
		else
			targetItem = null;
		sourceItems.Clear();

		// The panel is initialised after targetItem and sourceItems are reset because the filter
		// it registers reads both of them.
		UIItemInventoryPanel.Instance.Init(gameObject, InventorySlotEnable);
		UpdateUI();
	}
	
	/// <summary>
	/// The same predicate changes meaning with state: while targetItem is null it screens candidate
	/// targets, and once a target is set it screens materials. Either way, only the seven listed
	/// categories pass, NONE included.
	/// </summary>
	bool InventorySlotEnable(ItemData item)
	{
		// target과 source는 리스트에 표시되지 않음.
		if (item == targetItem)
			return false;
		foreach (var sitem in sourceItems)
		{
			if (sitem == item)
				return false;
		}

		if (item.ItemCategory != ItemCategory.NONE
			&& item.ItemCategory != ItemCategory.ONEHAND
			&& item.ItemCategory != ItemCategory.TWOHAND
			&& item.ItemCategory != ItemCategory.SHIELD
			&& item.ItemCategory != ItemCategory.CHEST
			&& item.ItemCategory != ItemCategory.LEG
			&& item.ItemCategory != ItemCategory.ACC
		)
			return false;
		
		
		if (targetItem == null)
		{
			// 특급 이하 아이템은 target 슬롯으로 들어갈 수 없음.
			if (item.MaxRefineLevel <= 1)
				return false;
			// 만렙 된 아이템은 target 슬롯으로 들어갈 수 없음.
			if (item.RefineLevel >= item.MaxRefineLevel)
				return false;
		}
		else
		{
			// 재료 목록으로 들어가는 경우. 재료로 못 쓰면 들어갈 수 없음.
			if (item.m_tabledata.NO_FEED == "TRUE")
				return false;
			
			
			// Locked items are rejected only as materials, so a locked item can still become the
			// target.
			if (PlayerData.Instance.CheckLock(item))
				return false;
			// 장비로 장착중인 아이템은 들어갈 수 없음.
			if (item.IsEquiped())
				return false;
		}
		

		return true;
	}
	
	void UpdateUI()
	{
		if (PlayerData.Instance == null || PlayerData.Instance.ItemInventory == null)
			return;
		
		// target slot 준비.
		targetSlot.SetItemData(targetItem, false);
		
		// source slot 준비.
		for (int i = 0; i < sourceSlots.Count; i++)
		{
			var slot = sourceSlots[i];
			// Slot i shows sourceItems[i] or null, e.g. two materials and four slots leave slots 2
			// and 3 empty.
			var item = (i < sourceItems.Count) ? sourceItems[i] : null;
			slot.SetItemData(item, false);
		}
		
		if (targetItem != null)
		{
			var addExp = CalculateEXP();
			
			// addExp is 0 when sourceItems is empty, but nextlevel is still used for the bar
			// below.
			var nextlevel = targetItem.GetExpectedLevel(addExp);
			// 현재 레벨
			if (sourceItems.Count > 0)
			{
				buttonStart.isEnabled = true;
				
				
				// 예상 레벨
				m_expectedlevel.alpha = 1.0f;
				
				string msg = string.Empty;
				// A rise over the current level is wrapped in an NGUI green color tag, e.g. level
				// 3 expecting 5 of 10 gives a green 5 followed by /10.
				if (nextlevel > targetItem.level)
					msg = "[00ff00]" + nextlevel.ToString() + "[-]/" + targetItem.maxlevel.ToString();
				else
					msg = nextlevel.ToString() + "/" + targetItem.maxlevel.ToString();
					
				UILabelFormat.Format(m_expectedlevel, msg);

				

				m_maxlevel.SetActive(nextlevel >= targetItem.maxlevel);
			}
			else
			{
				m_expectedlevel.alpha = 0.0f;
				buttonStart.isEnabled = false;
				m_maxlevel.SetActive(false);
				
				
			}
			// The current bar is full once the expected level reaches max, and otherwise shows EXP
			// over GetMaxExp. The expect fill adds addExp, e.g. EXP 30, max 100 and addExp 50 give
			// 0.3 and 0.8.
			var current = (nextlevel >= targetItem.maxlevel) ? 1.0f : (float)targetItem.EXP / (float)targetItem.GetMaxExp();
			var result = ((float)targetItem.EXP + (float)addExp) / (float)targetItem.GetMaxExp();
			TweenSlider.Begin(xpBar, 0.1f, current);
			TweenFilledSprite.Begin(expectFill.gameObject, 0.1f, result);
		}
		else
		{
			// 타겟 안 올려놨으면.
			
			m_expectedlevel.alpha = 0.0f;
			buttonStart.isEnabled = false;
			m_maxlevel.SetActive(false);
		
			
			TweenSlider.Begin(xpBar, 0.1f, 0.0f);
			TweenFilledSprite.Begin(expectFill.gameObject, 0.1f, 0.0f);
		}
		
		// 레벨업하는데 드는 코스트 
		UILabelFormat.Format(costRubit, CalculateCost());
		
		// choose window가 열려있지 않도록 해 준다.
		UIItemInventoryPanel.Instance.SetSelectedSlot(null);
	}
	
	void OnInventorySlotClicked(GameObject source)
	{
		var item = source.GetComponentInChildren<UIItem>().GetItemData();
		// 현재 고른 target이면 처리하지 않는다.
		if (item == targetItem)
			return;
		// 재료로 고른 item이면 처리하지 않는다.
		foreach (var sitem in sourceItems)
		{
			if (sitem == item)
				return;
		}
		
		// With the skip-info option on, the pick goes straight to OnRefineItemChoose. Otherwise
		// the choose window opens in choose mode and nothing is added here.
		if (item != null && sourceItems.Count < 6)
		{
			if (GALRALIX.UI.IsSkipInfo == true)
			{
				OnRefineItemChoose(source);
			}
			else
			{
				windowItemChoose.isChoose = true;
				windowItemChoose.gameObject.SetActive(true);
				windowItemChoose.SetItemData(item, false);
			}
		}
				
		
	}
	
	void OnSourceSlotClicked(GameObject source)
	{
		OnRefineItemUnChoose(source);
	}
	
	void OnTargetSlotClicked(GameObject source)
	{
		OnRefineItemUnChoose(source);
	}
	
	void OnRefineItemChoose(GameObject source)
	{
		var item = source.GetComponentInChildren<UIItem>().GetItemData();
		if (item == null)
			return;
		
		if (targetItem == null)
		{
			// choose 안했지만 강화 대상으로 들어감.
			UIItemInventoryPanel.resetPos = true;
			targetItem = item;
			sourceItems.Clear();			
			UpdateUI();
		}
		else if (sourceItems.Count < 6)
		{
			// Picks after the sixth material are dropped without a message.
			sourceItems.Add(item);
			UpdateUI();
		}
		
	}
	
	void OnRefineItemUnChoose(GameObject source)
	{
		var item = source.GetComponentInChildren<UIItem>().GetItemData();
		if (item == null)
			return;
		
		// 대상일 때 슬롯 눌렀을 경우 모조리 취소.
		if (targetItem == item)
		{	
			
			// Removing the target also drops every material, which returns the filter to its
			// target-picking rules.
			targetItem = null;
			sourceItems.Clear();
			
			//강화리스트 초기 위치.
			UIItemInventoryPanel.resetPos = true;
		}
		else if (sourceItems.Contains(item))
		{
			// source에 있으면 source에서 제외.
			sourceItems.Remove(item);	
		}
		
		UpdateUI();
	}
	
	void OnRefineStartButtonClicked(GameObject source)
	{
		// Checks run in order and stop at the first failure: a selection is present, rubit covers
		// the cost, the target is not maxed, no material is equipped and no material id repeats.
		if (targetItem == null || sourceItems.Count == 0)
			return;
		
		// The rubit check is skipped while the current tutorial id is ITEM_REFINE.
		if ((int)DungeonManager.Instance.m_tutorialid != (int)DS_Enum.TutorialFlag.ITEM_REFINE && PlayerData.Instance.Rubit < CalculateCost())
		{
			string message = DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_ENOUGH_RUBIT);
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, message, true, null);
			return;
		}
		
		// Maxed means both at MaxRefineLevel and with EXP at or above GetMaxExp, so a max-level
		// target with room left in its bar passes.
		if (targetItem.RefineLevel >= targetItem.MaxRefineLevel && targetItem.EXP >= targetItem.GetMaxExp())
		{
			string message = DSUtil.OuputShareErrorString(ContentsErrorCode.LEVEL_LIMIT_REFINE);
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, message, true, null);
			return;
		}
		
		// 장비 중인 아이템이 포함되어 있는지 파악이 필요함.
		foreach (var item in sourceItems)
		{
			if (PlayerData.Instance.IsEquipItem(item.UniqueId))
			{
				var message = DSUtil.OuputShareErrorString(ContentsErrorCode.CANNOT_WORK_WITH_EQUIPPED_ITEM);
				GALRALIX.UI.ShowDialog(UIDialog.Type.OK, message, true, null);
				return;
			}
		}
		
		// 날릴 재료의 id가 중복되는 예외처리
		for (int i=0; i<sourceItems.Count; ++i)
		{
			// Every ordered pair is compared. On a match, the dialog's callback
			// OnInvalidTargetResult resets the selection.
			for (int j=0; j<sourceItems.Count; ++j)
			{
				if( i == j )
					continue;
				var sitem1 = sourceItems[i];
				var sitem2 = sourceItems[j];
				
				if ( sitem1.UniqueId == sitem2.UniqueId)
				{
					var message = DSUtil.OuputShareErrorString(ContentsErrorCode.INVALID_TARGET);
					GALRALIX.UI.ShowDialog(UIDialog.Type.OK, message, true, OnInvalidTargetResult);
					return;
				}
				
			}
			
		}
		
		

		// The effect data and beforeItem are set before the confirmation dialog, so they hold this
		// selection even if the player cancels.
		UIItemRefineEffect.InitItem(targetItem, sourceItems);
		
		UIItemRefine.beforeItem = targetItem.Clone();
		RequestRefineItemPacket packet = new RequestRefineItemPacket();
		packet.TargetItemUniqueId = targetItem.UniqueId;
		packet.MaterialUniqueIdList = new List<Int32>();
		// The tutorial id travels with the request; ConfirmRefine resets it to 0 after sending.
		packet.TutorialId = DungeonManager.Instance.m_tutorialid;
		foreach (var item in sourceItems)
			packet.MaterialUniqueIdList.Add(item.UniqueId);
							
		StartCoroutine( ConfirmRefine(packet) );
	}
	
	IEnumerator ConfirmRefine(RequestRefineItemPacket packet)
	{
		// The rare warning text is chosen when any material's grade is above COMMON. If the player
		// cancels, targetItem and sourceItems stay as they were.
		bool confirm = false;
		bool rare = false;
		foreach (var item in sourceItems)
			if (item != null && item.ItemGrade > ItemGrade.COMMON) { rare = true; break; }
		var message = DSUtil.OutputString(
			rare ? "STR_UI_COMMON_WINDOWREFINECONFIRM_RARE" : "STR_UI_COMMON_WINDOWREFINECONFIRM_CONTENT"
		, StringTableType.UI);
		yield return StartCoroutine( GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, message, true, 299, (bool x)=>{ confirm = x; } ) );
		if (!confirm) yield break;
		
		// The selection is cleared once the player confirms, before the reply arrives, so the
		// reply handler works from the packet alone.
		targetItem = null;
		sourceItems.Clear();
		
		StartCoroutine( GALRALIX.Server.SendAndWait(packet, (JObject AnserString)=>RefineResultHandler(AnserString) ) );
		DungeonManager.Instance.m_tutorialid = 0;
	}
	
	void OnInvalidTargetResult(bool bResult)
	{
		targetItem = null;
		sourceItems.Clear();
		
		UIItemInventoryPanel.Instance.Init(gameObject, InventorySlotEnable);
	}
	
	public void RefineResultHandler(JObject p_Packet)
	{
		var result = p_Packet.ToObject<RefineResultPacket>();
		
		// Deleted materials are removed and saved whenever the list is present, regardless of the
		// error code.
		if( result.DeletedItemUniqueIdList != null )
		{
			foreach( Int32 removeItemUniqueId in result.DeletedItemUniqueIdList )
			{
				var deleteItem = PlayerData.Instance.GetItem(removeItemUniqueId);
				PlayerData.Instance.RemoveItem( deleteItem );
			}
			
			PlayerData.Instance.SaveDataToFile(false);
		}
		
		if( result.ErrorCode == ContentsErrorCode.SUCCESS )
		{
			// 강화시키고자 하는 아이템을 플레이어data에서 읽어와서 강화할 때 처리된 Level과 Amount, Exp 정보를 넘겨줌.
			var e = PlayerData.Instance.GetItem(result.TargetItem.ItemUniqueId);
			// The server's Level goes into RefineLevel along with Amount and Exp, and
			// UpdateItemInfo runs before the save.
			e.RefineLevel = result.TargetItem.Level;
			e.Amount = result.TargetItem.Amount;
			e.EXP = result.TargetItem.Exp;
			e.UpdateItemInfo();
			
			PlayerData.Instance.SaveDataToFile(false);
			OnResultItemRefine(result);			
		}
		else
		{	
			// A failure shows the error and resets the screen to an empty selection with a rebuilt
			// list.
			DSUtil.ShowShareErrorMessage(result.ErrorCode);
			
			targetItem = null;
			sourceItems.Clear();
			UIItemInventoryPanel.Instance.Init(gameObject, InventorySlotEnable);
			UpdateUI();
		}		
	}
	
	private void OnResultItemRefine(RefineResultPacket _result)
	{
		// The result page reads this static result in OnEnable.
		result = _result;
		
		afterItem = PlayerData.Instance.GetItem(result.TargetItem.ItemUniqueId).Clone();
		GALRALIX.UI.PushPage("ItemRefine_Movie0");
	}
	
	public static RefineResultPacket result = null;

	/// <summary>
	/// The target row's BASE_COST for its grade, scaled by REFINE_COST_REV percent, is paid once
	/// per material, plus each material's FEED_COST scaled by its own REFINE_COST_REV. Example:
	/// BASE_COST 200, rev 150 and three materials give 200*150/100*3 = 900, and a material with
	/// FEED_COST 50 and rev 100 adds 50.
	/// </summary>
	int CalculateCost()
	{
		int costSum = 0;
		
		// 타겟 하나당, 피드 하나당 비용 계산. (아이템별 또 배율 곱해줌.)
		if (targetItem != null)
		{
			// The row index is RefineLevel plus m_RequestLevel minus 1, e.g. 2 and 5 read row 6. A
			// negative index leaves the target part at 0 and skips that material.
			int costIndex = targetItem.RefineLevel + targetItem.m_RequestLevel - 1;
			int nextcost = 0;
			if (costIndex >= 0)
				nextcost = DSTableDB.Item_Refine.rowsByLEVEL[costIndex].BASE_COST[(int)targetItem.ItemGrade];
			// The whole target part is truncated to int once, not per material.
			costSum = (int)(nextcost * DSTableDB.Item.rowsByNAME[targetItem.Name].REFINE_COST_REV / 100.0 * sourceItems.Count);
		} 
		
		foreach (var item in sourceItems)
		{
			int costIndex = item.RefineLevel + item.m_RequestLevel - 1;
			if (costIndex < 0)
				continue;
			int nextcost = 0;
			nextcost = DSTableDB.Item_Refine.rowsByLEVEL[costIndex].FEED_COST[(int)item.ItemGrade];
			costSum += (int)(nextcost * DSTableDB.Item.rowsByNAME[item.Name].REFINE_COST_REV / 100.0);
		}
		
		return costSum;
	}
	
	/// <summary>
	/// Each material adds its grade's FEED_EXP times FEED_XP_REV percent times the category bonus
	/// between target and material, truncated per material. Example: 40, rev 120 and bonus 1.5 give
	/// 40*1.2*1.5 = 72. The result is 0 with no target.
	/// </summary>
	int CalculateEXP()
	{
		int expresult = 0;
		
		if (targetItem == null)
			return expresult;
		
		foreach (var item in sourceItems)
		{
			int expcostindex = item.RefineLevel + item.m_RequestLevel - 1;
			if (expcostindex < 0)
				continue;
			
			float nextexp = 0;
			nextexp = DSTableDB.Item_Refine.rowsByLEVEL[expcostindex].FEED_EXP[(int)item.ItemGrade];
			
			float revExp = DSTableDB.Item.rowsByNAME[item.Name].FEED_XP_REV * 0.01f;
			revExp *= ItemRefineHelper.GetRefineCategoryBonusExp(targetItem.ItemCategory, item.ItemCategory);
			
			nextexp = (int)(nextexp * revExp);
			
			expresult += (int)nextexp;
		}
		
		
		return expresult;
	}



	//정렬 함수를 사용함.
	void OnSortChanged( ItemSortType sorttype )
	{
		// Choosing the same sort type again does nothing.
		if( sorttype == m_sorttype )
			return ;
		
		m_sorttype = sorttype ;
		
		UpdateUI();
		
	}
};
