// Stand-in for the Prime31 in-app billing plug-in: the store knows no products and every purchase
// answers unpaid. Nothing makes it answer paid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
	public string productId;
}

public static class IAP
{
	public static void init(string publicKey) { }

	/// <summary>The store knows no products: the callback gets an empty list.</summary>
	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		completionHandler(new List<IAPProduct>());
	}

	/// <summary>Always unpaid: false and an error text.</summary>
	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		completionHandler(false, "billing is not available: " + productId + " was not bought");
	}
}

namespace Prime31
{
	public static class Utils
	{
		/// <summary>Logs the object, or each item of a list.</summary>
		public static void logObject(object obj)
		{
			if (obj is IEnumerable items && !(obj is string))
				foreach (object item in items) Debug.Log(item);
			else
				Debug.Log(obj);
		}
	}
}
