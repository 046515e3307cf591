// Stands in for the Android native plug-in's Google Play billing: the store connects and lists the registered products, but a purchase is never paid unless a test sets one.
using System.Collections.Generic;

public class AndroidInAppPurchaseManager : Singletone<AndroidInAppPurchaseManager>
{
	const int RESPONSE_OK = 0;
	const int RESPONSE_ITEM_NOT_OWNED = 8;
	const int USER_CANCELLED = -1005;

	static GooglePurchase testPurchase;

	public AndroidInventory inventory = new AndroidInventory();
	List<string> products = new List<string>();
	List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void SetPaidPurchaseForTest(GooglePurchase purchase)
	{
		testPurchase = purchase;
	}

	public void addProduct(string SKU)
	{
		if (!products.Contains(SKU))
		{
			products.Add(SKU);
		}
	}

	public bool IsRegistedProduct(string SKU)
	{
		return products.Contains(SKU);
	}

	public void loadStore()
	{
		dispatch("on_billing_setup_finished", new BillingResult(RESPONSE_OK, "Setup successful."));
	}

	public void retrieveProducDetails()
	{
		// The inventory lists only purchases made through this instance that are not yet consumed.
		// Google Play's own query would also return items bought in earlier sessions.
		inventory.purchases = new List<GooglePurchase>(owned);
		dispatch("on_retrieve_produc_finished", new BillingResult(RESPONSE_OK, "Inventory refresh successful."));
	}

	public void purchase(string SKU)
	{
		if (testPurchase == null || testPurchase.SKU != SKU)
		{
			dispatch("on_product_purchased", new BillingResult(USER_CANCELLED, "User canceled."));
			return;
		}
		GooglePurchase paid = testPurchase;
		testPurchase = null;
		owned.Add(paid);
		inventory.purchases.Add(paid);
		dispatch("on_product_purchased", new BillingResult(RESPONSE_OK, "Success", paid));
	}

	public void consume(string SKU)
	{
		GooglePurchase item = owned.Find(p => p.SKU == SKU);
		if (item == null)
		{
			dispatch("on_product_consumed", new BillingResult(RESPONSE_ITEM_NOT_OWNED, "Item not owned."));
			return;
		}
		owned.Remove(item);
		inventory.purchases.Remove(item);
		dispatch("on_product_consumed", new BillingResult(RESPONSE_OK, "Successful consume of sku " + SKU, item));
	}
}
