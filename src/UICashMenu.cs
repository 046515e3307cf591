/*
 * Shows the player's stamina item count and the item and pet inventory usage, and handles this
 * menu's buttons: stamina recovery, item or pet inventory expansion, and opening the cash shop
 * page. Each time the object is enabled, UpdateUI redraws the labels and UpdateCashList may ask
 * the server for the open-sale cash list. That request is throttled to once every three minutes.
 * The answer is stored in a static field on UIItemShopCash, where other code can read it.
 * OnStaminaUpdated is the public hook that redraws the labels after stamina changes.
 */
using UnityEngine;
using GALRALIX;
using System;
using System.Collections;
using DS_ServerClient;
using Newtonsoft.Json.Linq;
using DS_Client_Network;

public class UICashMenu : MonoBehaviour
{
	/// <summary>
	/// Only the first Awake assigns Instance, so any later copy of this menu leaves it pointing at
	/// the first one.
	/// </summary>
	public static UICashMenu Instance = null;
	public UILabel m_iteminventext;
	public UILabel m_petinventext;
	public UILabel m_staminaitemtext;

	void Awake()
	{
		if(Instance == null)
			Instance = this;
	}

	void OnEnable()
	{
		UpdateUI();
		UpdateCashList();
	}

	/// <summary>
	/// Starts at MinValue so the first enable always sends a request.
	/// </summary>
	private DateTime m_nextupdate = DateTime.MinValue;
	void UpdateCashList()
	{
		if(DateTime.Now > m_nextupdate) {
			// The next allowed time is set before the request is sent, so a failed or null answer
			// still blocks retries for three minutes. For example, a request at 10:00 blocks every
			// enable until just after 10:03.
			m_nextupdate = DateTime.Now.AddMinutes(3);
			StartCoroutine(UpdateCashListCoroutine());
		}
	}

	IEnumerator UpdateCashListCoroutine()
	{
		// 오픈 판매 리스트 요청
		DS_ServerClient.CSPacket.OpenSaleCashDataListReqPacket req = new DS_ServerClient.CSPacket.OpenSaleCashDataListReqPacket();
		req.ShopType = DS_ServerClient.CashShopType.GOOGLE;

		JObject jobj = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, (x) => jobj = x));
		// On a null answer the previously stored list is left unchanged.
		if(jobj == null)
			yield break;

		DS_ServerClient.SCPacket.OpenSaleCashDataListAnsPacket ans = jobj.ToObject<DS_ServerClient.SCPacket.OpenSaleCashDataListAnsPacket>();
		UIItemShopCash.m_opensalelist = ans.OpenSaleCashDataList;
	}

	public void UpdateUI()
	{
		string str = string.Empty;


		m_staminaitemtext.text = PlayerData.Instance.m_staminaitem.ToString();

		// A count above the maximum is wrapped in NGUI colour tags so it shows red. For example,
		// 52 items with a maximum of 50 gives "[ff0000]52[-] / 50", while exactly 50 gives plain
		// "50 / 50".
		if(PlayerData.Instance.ItemInventory.Count > PlayerData.Instance.MaxItemInventory)
			str += "[ff0000]" + PlayerData.Instance.ItemInventory.Count.ToString() + "[-]";
		else
			str += PlayerData.Instance.ItemInventory.Count.ToString();
		str += " / " + PlayerData.Instance.MaxItemInventory.ToString();
		m_iteminventext.text = str;

		str = string.Empty;

		if(PlayerData.Instance.PetInventory.Count > PlayerData.Instance.MaxPetInventory)
			str += "[ff0000]" + PlayerData.Instance.PetInventory.Count.ToString() + "[-]";
		else
			str += PlayerData.Instance.PetInventory.Count.ToString();
		str += " / " + PlayerData.Instance.MaxPetInventory.ToString();
		m_petinventext.text = str;
	}

	void OnClickStamina()
	{
		// At 999 or more only a caution dialog is shown and no recovery is started.
		if(PlayerData.Instance.m_Stamina >= 999) {
			UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_STAMINAFULL", StringTableType.UI), true);
			return;
		}
	
		StartCoroutine(PlayerData.RecoveryStamina());
	}

	void OnClickEnlargeItemInven()
	{
		PlayerData.InvenExpansionResult res = PlayerData.Instance.InventoryExpansionIsPossibleCheck(DropItemType.ITEM);
		PlayerData.InvenExpansionInfo info = PlayerData.Instance.GetInventoryExpansionInfo(DropItemType.ITEM);

		// Both ALL_FULL and FULL refuse expansion. Any other result opens a yes/no dialog filled
		// with the before and after capacity and the stone cost, and OnItemInvenExpansion is the
		// callback passed for the answer. The info is fetched even when it goes unused.
		if(res == PlayerData.InvenExpansionResult.ALL_FULL || res == PlayerData.InvenExpansionResult.FULL) {
			UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_PET_INVEN_NOMOREEXPANSION", StringTableType.UI), true);
		} else {
			string format = DSUtil.OutputString("STR_CAUTION_ITEM_INVEN_EXPANSION", StringTableType.UI);			
			UI.ShowDialog(UIDialog.Type.YES_NO, string.Format(format, info.beforeCapacity, info.afterCapacity, info.stoneCost), true, PlayerData.Instance.OnItemInvenExpansion);
		}
	}

	void OnClickEnlargePetInven()
	{
		PlayerData.InvenExpansionResult res = PlayerData.Instance.InventoryExpansionIsPossibleCheck(DropItemType.PET);
		PlayerData.InvenExpansionInfo info = PlayerData.Instance.GetInventoryExpansionInfo(DropItemType.PET);

		if(res == PlayerData.InvenExpansionResult.ALL_FULL || res == PlayerData.InvenExpansionResult.FULL) {
			UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_PET_INVEN_NOMOREEXPANSION", StringTableType.UI), true);
		} else {
			string format = DSUtil.OutputString("STR_CAUTION_PET_INVEN_EXPANSION", StringTableType.UI);
			UI.ShowDialog(UIDialog.Type.YES_NO, string.Format(format, info.beforeCapacity, info.afterCapacity, info.stoneCost), true, PlayerData.Instance.OnPetInvenExpansion);
		}
	}

	void OnBuyMagicStoneButtonClicked()
	{
		// A caution is shown if either LockPayment or EndPayment is set, and both show the same
		// message. The cash shop page is pushed only when both are false.
		switch (OptionData.Instance.LockPayment)
		{
		case true:
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSStr.Get(DSStrID.STR_CAUTION_LOCK_PAYMENT_MSG), true);
			break;

		case false:
			switch (OptionData.Instance.EndPayment)
			{
			case true:
				GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSStr.Get(DSStrID.STR_CAUTION_LOCK_PAYMENT_MSG), true);
				break;

			case false:
				GALRALIX.UI.PushPage("ItemShop_Cash");
				break;
			}
			break;
		}
	}

	public void OnStaminaUpdated()
	{
		UpdateUI();
	}
}
