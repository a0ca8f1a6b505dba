// Stand-in for the billing plug-in (IAP, AmazonIAP, IAPProduct, Prime31.Utils). No store is reached:
// every purchase answers unpaid. Only a test's own call to Answer can make it answer otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct
{
}

public static class IAP
{
	private static bool didSucceed = false;
	private static string error = "Billing is not available: no purchase was made";
	
	// For tests only: how the next purchases answer.
	internal static void Answer(bool succeed, string purchaseError)
	{
		didSucceed = succeed;
		error = purchaseError;
	}
	
	public static void init(string publicKey)
	{
	}
	
	public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
	{
		completionHandler(new List<IAPProduct>());
	}
	
	public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
	{
		completionHandler(didSucceed, didSucceed ? null : error);
	}
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] skus)
	{
	}
	
	public static void initiateGetUserIdRequest()
	{
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			List<string> items = new List<string>();
			foreach (object item in (IEnumerable)obj)
				items.Add(item.ToString());
			Debug.Log("[" + string.Join(", ", items) + "]");
		}
	}
}
