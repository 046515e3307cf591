/*
 * Holds the purchase state that BillingMgr and a store backend share, plus store calls that
 * subclasses override; the defaults report failure. _isInited is static, so store readiness is
 * shared by every shop.
 */
using DS_ServerClient;
using UnityEngine;

public class ShopBase : MonoBehaviour {
	public CashShopType ShopType;
	public CashProgressState ProgressState;
	public int TableID;
	public string PurchasItem = string.Empty;
	public string AppId = string.Empty;
	public string ShopResponse = string.Empty;
	public string Signature = string.Empty;

	protected static bool _isInited = false;

	public virtual void PreProcess() { }

	public static bool isInited { get { return _isInited; } }

	#region 연관 프로그래밍 함수

	public virtual bool Request_Purchasable_Item() {
		return false;
	}

	public virtual bool Buy_Request_Shop() {
		return false;
	}

	public virtual bool Consume_Item_Request() {
		return false;
	}

	public virtual bool Request_ShopInventory() {
		return false;
	}


	/// <summary>
	/// Expects the five lines Write_BillingLog produces, in that order. Too few lines, or any
	/// exception while parsing, lands in the catch, which clears progress but leaves TableID and
	/// AppId untouched.
	/// </summary>
	public virtual void Read_BillingLog(string p_BillingLog) {
		try {
			string[] Lines = p_BillingLog.Split('\n');
			
			int Index = 0;
			ShopType = DSUtil.ParseEnum<CashShopType>(Lines[Index++]);
			ProgressState = DSUtil.ParseEnum<CashProgressState>(Lines[Index++]);
			PurchasItem = Lines[Index++];
			ShopResponse = Lines[Index++];
			Signature = Lines[Index++];
		} catch {
			ProgressState = CashProgressState.NONE;
			PurchasItem = string.Empty;
			ShopResponse = string.Empty;
			Signature = string.Empty;
		}
	}

	public virtual string Write_BillingLog() {
		System.Text.StringBuilder StringBuilder = new System.Text.StringBuilder();

		StringBuilder.AppendLine(ShopType.ToString());
		StringBuilder.AppendLine(ProgressState.ToString());
		StringBuilder.AppendLine(PurchasItem);
		StringBuilder.AppendLine(ShopResponse);
		StringBuilder.AppendLine(Signature);

		return StringBuilder.ToString();
	}

	/// <summary>
	/// The base version clears the pending purchase but keeps AppId and Signature.
	/// </summary>
	public virtual void CheckShopInven() {
		TableID = 0;
		PurchasItem = string.Empty;
		ShopResponse = string.Empty;
		ProgressState = DS_ServerClient.CashProgressState.NONE;
	}

	#endregion
}
