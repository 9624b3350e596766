// Stand-in for the Unibill billing SDK: a store that answers unpaid and grants nothing.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Unibiller
{
	static List<string> owned = new List<string>();

	public static int GetPurchaseCount(string productId)
	{
		return owned.Count(p => p == productId);
	}

	public static void initiatePurchase(string productId, string developerPayload)
	{
		Console.WriteLine("[Unibiller] purchase of " + productId + ": unpaid, nothing granted");
	}

	public static void restoreTransactions()
	{
		Console.WriteLine("[Unibiller] restore: nothing to restore");
	}

	public static void clearTransactions()
	{
		owned.Clear();
	}

	// For tests only: records an owned item.
	public static void RecordPurchaseForTests(string productId)
	{
		owned.Add(productId);
	}
}
