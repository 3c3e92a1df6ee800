/*
 * Passes purchase and restore requests to an InAppPurchaseAndroid component on its own GameObject,
 * created in OnCreate. It relays the plugin's results as the base events, with the item name,
 * after logging the response code. Restore failures are only logged and raise no event. Restore is
 * not part of the base class, so callers need this concrete type.
 */
using UnityEngine;

public class InAppPurchaseAndroidAdapter : InAppPurchase {

    private InAppPurchaseAndroid inAppPurchase;
    private string iapName = "InAppPurchaseAndroid";

    void OnDestroy()
    {
        if (inAppPurchase != null)
            Destroy(inAppPurchase);
    }

    protected override void OnCreate()
    {
        inAppPurchase = new GameObject(iapName).AddComponent<InAppPurchaseAndroid>();
        Register(inAppPurchase);
    }

    private void Register(InAppPurchaseAndroid iap)
    {
        iap.OnFailed += OnFailedOperation;
        iap.OnSuccess += OnSuccessPurchase;
        iap.OnRestoreFailed += OnRestoreFailed;
    }

    /// <summary>
    /// Must run after OnCreate, which assigns the plugin component.
    /// </summary>
    public void Restore()
    {
        inAppPurchase.Restore();
    }

    public override void Purchase(string item)
    {
        inAppPurchase.Purchase(item);
    }

    private void OnSuccessPurchase(InAppPurchaseAndroid iap, string itemName)
    {
        NotifySuccess(itemName);
    }

    private void OnFailedOperation(InAppPurchaseAndroid iap, string itemName, InAppPurchaseAndroid.ResponseCode response)
    {
        Debug.Log(response);
        NotifyFailed(itemName);
    }

    private void OnRestoreFailed(InAppPurchaseAndroid iap, InAppPurchaseAndroid.ResponseCode response)
    {
        Debug.Log(response);
    }
}
