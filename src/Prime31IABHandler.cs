/*
 * Initialises the Prime31 IAP plugin with a public key on Start, requests product data for two
 * identifier lists, and wraps non-consumable purchases.
 */
using UnityEngine;
using System.Collections.Generic;


public class Prime31IABHandler : MonoBehaviour {
	static System.Action<List<IAPProduct>> bi;
	// Use this for initialization
	void Start () {
		InitIAPSystem ();

		RequestProductData ();
	}

	private void InitIAPSystem(){
		string publicKey = "your public key from the Android developer portal here";
		publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

		IAP.init (publicKey);
	}

	private void RequestProductData(){
		string[] productIdentifiers = new string[]{"com.quaderex.mi_10000", "com.quaderex.mi_30000","com.quaderex.mi_100000","com.quaderex.mi_300000","com.quaderex.mi_1000000"};
		string[] productIdentifiers2 = new string[]{"anotherProduct", "tt", "testProduct", "sevenDays", "oneMonthSubsciber"};
		// The callback only logs the product list that comes back.
		IAP.requestProductData( productIdentifiers2, productIdentifiers, productList =>
		                       {
			Debug.Log("Product list received");
			Prime31.Utils.logObject(productList);
		});
	}

	public void PurchaseNonConsumable(string productID){

		string productId = "android.test.purchased2";
		productId = productID;
		// The result arrives later in the callback. It refreshes the product data whether or not
		// the purchase succeeded, and it logs the error on failure.
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		                                 {
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			RequestProductData();
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
			}
		});
	}
}
