/*
 * Wraps in-app purchasing: Awake picks the Android or iOS adapter. BuyItem subscribes to the
 * adapter's result events and requests the item with a suffix, looked up for the current
 * RuntimeAppInfo type, appended. Success or failure updates the status text and calls the matching
 * job with the suffix removed. OnResult then unsubscribes everything, so each request handles a
 * single result.
 */
using UnityEngine;

public class PurchaseController : MonoBehaviour {
  
  public System.Action<string> OnPurchasedJob;
  public System.Action<string> OnFailedJob;
  
  public UITextView uitvStatus;
  
  public string messageWait;  
  public string messageSuccess;
  public string messageFailed;
  
  private InAppPurchase inAppPurchase;
  
  private string itemSuffix
  {
    get{return Constants.GetDataFromPairArray<RuntimeAppInfo.Type,string>(
      Constants.current.itemSuffixes, RuntimeAppInfo.current.type);}
  }
  
  void Awake()
  {
    if (RuntimeAppInfo.current.platform == RuntimePlatform.Android)
    {
      inAppPurchase = CreatableSingleton.Create<InAppPurchaseAndroidAdapter>();
    }
    else
    {
      inAppPurchase = CreatableSingleton.Create<InAppPurchaseIOSAdapter>();
    }
  }
  
  protected void RegisterIAP ()
  {
    uitvStatus.text = messageWait;
    inAppPurchase.OnSuccess += OnSuccess;
    inAppPurchase.OnFailed += OnFailed;
    
    // OnResult is subscribed after the status handlers, so they run first and OnResult then
    // removes all four.
    inAppPurchase.OnSuccess += OnResult;
    inAppPurchase.OnFailed += OnResult;
  }
  
  protected void UnRegisterIAP ()
  {
    inAppPurchase.OnSuccess -= OnSuccess;
    inAppPurchase.OnFailed -= OnFailed;
    
    inAppPurchase.OnSuccess -= OnResult;
    inAppPurchase.OnFailed -= OnResult;
  }
  
  public void BuyItem (string item)
  {
    RegisterIAP();
    inAppPurchase.Purchase(item + itemSuffix);
  }
  
  private void OnFailed(InAppPurchase iap,string item)
  {
    uitvStatus.text = messageFailed;
    if (OnFailedJob != null) OnFailedJob(GetItemName(item));
  }
  
  private void OnSuccess(InAppPurchase iap, string item)
  {
    uitvStatus.text = messageSuccess;
    if (OnPurchasedJob != null) OnPurchasedJob(GetItemName(item));
  }
  
  private void OnResult(InAppPurchase iap, string item)
  {
    UnRegisterIAP();
  }
  
  private string GetItemName(string response)
  {
    string itemSuffix = this.itemSuffix;
    // Only a trailing suffix is stripped, cut at its last occurrence; for example, with suffix _x,
    // pack_x becomes pack and pack stays pack.
    if (itemSuffix == null ||
    itemSuffix == string.Empty ||
    !response.EndsWith(itemSuffix)) return response;
    return response.Remove(response.LastIndexOf(itemSuffix));
  }
}
