// Stand-in for the billing SDK: every purchase answers unpaid, restore finds nothing.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful (string Id);
	void PurchaseCanceled (string Id);
}

public class GSSInAppPurchases : MonoBehaviour
{
	[System.Serializable]
	public class SKU
	{
		public string ID;
	}

	public SKU[] SKUS;

	public static void PurchaseItem (string id, IGSSInAppPurchases listener)
	{
		Debug.Log ("billing: purchase " + id + " asked");
		listener.PurchaseCanceled (id);
	}

	public static void restorePurchases (IGSSInAppPurchases listener)
	{
		Debug.Log ("billing: restore: nothing to restore");
	}
}
