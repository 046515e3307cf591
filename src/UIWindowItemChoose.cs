/*
 * Item choice popup whose sell button sends a sell request for the item. The clicked button's
 * child UIItem supplies the item. Equipped gear or consumables are refused with an error dialog,
 * and items above COMMON grade or in the COLLECT category need an OK/Cancel confirmation first.
 * SellItem sends a SellItemPacket with one id and closes the window.
 */
using System.Collections;
using GALRALIX;
using DS_ServerClient;
using UnityEngine;

public class UIWindowItemChoose : MonoBehaviour
{
	
	public bool isChoose;
	
	public UIButton buttonChoose;
	
	public UIButton buttonUnChoose;
	
	public UIButton buttonSell;
	
	public UIItemBar itemBar;

	private void OnEnable ()
	{
	}
	
	public void SetItemData (ItemData item, bool bDisableMaxCount)
	{
		// Selling starts disabled on every SetItemData call.
		buttonSell.isEnabled = false;
		
		itemBar.SetItemData (item, bDisableMaxCount);
	}
	
	private void OnSellButtonClicked (GameObject source)
	{
		var item = source.GetComponentInChildren<UIItem>().GetItemData();
		if(item != null)
		{	
			//장착중이면 팔수없음.
			if(PlayerData.Instance.IsEquipConsumeItem((int)item.UniqueId) || PlayerData.Instance.IsEquipItem((int)item.UniqueId))
			{
				string errorMsg = DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_SELL_EQUIPED_ITEM);
				UIManager.Instance.ShowDialog(DSDialog.Type.OK, errorMsg, null, true);
				return;
			}

			// Depends on grade ordering: anything ranked above COMMON asks for confirmation.
			if(item.ItemGrade > ItemGrade.COMMON || item.ItemCategory == ItemCategory.COLLECT)
			{
				StartCoroutine(ConfirmSellItem(item));
			}
			else
			{
				SellItem(item);
			}
		}
	}
	
	private IEnumerator ConfirmSellItem(ItemData item)
	{
		bool confirm = false;
		
		string msg = DSUtil.OutputString("STR_UI_COMMON_WINDOWSELLCONFIRM_CONTENT", StringTableType.UI);
		
		// Waits for the dialog, whose callback writes the choice into confirm; Cancel ends the
		// coroutine without selling.
		yield return StartCoroutine (UI.ShowDialogAndWait (UIDialog.Type.OK_CANCEL, msg, true, x => confirm = x));
		
		if (!confirm)
		{
			yield break;
		}

		SellItem (item);
	}
	
	private void SellItem(ItemData item)
	{
		var packet = new DS_ServerClient.CSPacket.SellItemPacket ();
		packet.ItemUniqueIdList = new System.Collections.Generic.List<int>();
		packet.ItemUniqueIdList.Add((int)item.UniqueId);
		GALRALIX.Server.Send (packet);
		// The window closes right after sending, without waiting for a reply.
		gameObject.SetActive (false);
	}
}
