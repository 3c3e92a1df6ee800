// Stand-in for the StoreKit purchase plug-in: every purchase answers unpaid unless a test marks the item paid.
using System;
using System.Collections.Generic;

public class InAppPurchaseIOS
{
	private static readonly List<string> paid = new List<string>();

	public Action<InAppPurchaseIOS, string> onSuccess;
	public Action<InAppPurchaseIOS, string> onFailed;
	public Action<InAppPurchaseIOS, string> onCanceled;

	public static void MarkPaid(string item)
	{
		paid.Add(item);
	}

	public static void ClearPaid()
	{
		paid.Clear();
	}

	public static InAppPurchaseIOS Create()
	{
		return new InAppPurchaseIOS();
	}

	public void Buy(string item)
	{
		Action<InAppPurchaseIOS, string> answer = paid.Contains(item) ? onSuccess : onFailed;
		if (answer != null)
			answer(this, item);
	}

	public void Close()
	{
		onSuccess = onFailed = onCanceled = null;
	}
}
