// Stands in for the Android native plug-in's billing result, purchase record and cached inventory.
using System.Collections.Generic;

public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchase purchase;

	public BillingResult(int response, string message, GooglePurchase purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess
	{
		get { return response == 0; }
	}
}

public class GooglePurchase
{
	public string SKU;
	public string packageName;
	public string OriginalJson;
	public string Signature;
}

public class AndroidInventory
{
	public List<GooglePurchase> purchases = new List<GooglePurchase>();
}
