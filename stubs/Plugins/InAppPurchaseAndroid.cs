// Stand-in for the Google Play billing plug-in: every purchase answers unpaid unless a test marks the item paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchaseAndroid : MonoBehaviour
{
	public enum ResponseCode
	{
		ITEM_UNAVAILABLE = 4,
		ITEM_NOT_OWNED = 8
	}

	private static readonly List<string> paid = new List<string>();

	public event Action<InAppPurchaseAndroid, string> OnSuccess;
	public event Action<InAppPurchaseAndroid, string, ResponseCode> OnFailed;
	public event Action<InAppPurchaseAndroid, ResponseCode> OnRestoreFailed;

	public static void MarkPaid(string item)
	{
		paid.Add(item);
	}

	public static void ClearPaid()
	{
		paid.Clear();
	}

	/// <summary>
	/// Answers at once with no store dialog: only items marked paid succeed, and every other item
	/// fails as ITEM_UNAVAILABLE.
	/// </summary>
	public void Purchase(string item)
	{
		if (paid.Contains(item))
		{
			if (OnSuccess != null)
				OnSuccess(this, item);
		}
		else if (OnFailed != null)
			OnFailed(this, item, ResponseCode.ITEM_UNAVAILABLE);
	}

	public void Restore()
	{
		if (paid.Count == 0)
		{
			if (OnRestoreFailed != null)
				OnRestoreFailed(this, ResponseCode.ITEM_NOT_OWNED);
			return;
		}
		foreach (string item in paid.ToArray())
			if (OnSuccess != null)
				OnSuccess(this, item);
	}
}
