// Stand-in for in-app billing: always answers unpaid unless test code switches it to paid.
using System;

public static class BillingService {
	internal static bool paid;
	public static void Purchase(string sku, Action<string> onPaid, Action<string> onFail) {
		if (paid) onPaid(sku + ":" + Guid.NewGuid().ToString("N")); else onFail("unpaid");
	}
}
