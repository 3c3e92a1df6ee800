/*
 * Buys an item on iOS through a new InAppPurchaseIOS object per call, with callbacks wired before
 * Buy. Cancel, failure and success each report the item name and then close that object.
 */
using UnityEngine;

public class InAppPurchaseIOSAdapter : InAppPurchase
{


    protected override void OnCreate()
    {
    }

    private void Register(InAppPurchaseIOS iap)
    {
        iap.onCanceled = OnFailedPurchase;
        iap.onFailed = OnFailedPurchase;
        iap.onSuccess = OnSuccessPurchase;
    }

    public override void Purchase(string item)
    {
        InAppPurchaseIOS iap = InAppPurchaseIOS.Create();
        Register(iap);
        iap.Buy(item);
    }

    private void OnSuccessPurchase(InAppPurchaseIOS iap, string itemName)
    {
        NotifySuccess(itemName);
        iap.Close();
    }

    private void OnFailedPurchase(InAppPurchaseIOS iap, string itemName)
    {
        NotifyFailed(itemName);
        iap.Close();
    }
}
