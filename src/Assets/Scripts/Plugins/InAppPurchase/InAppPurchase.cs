/*
 * Base for a single-instance purchase service. Subclasses report the item name through
 * NotifySuccess or NotifyFailed, which raise events only when handlers are attached.
 */
using UnityEngine;

public abstract class InAppPurchase : CreatableSingleton {

    public event System.Action<InAppPurchase, string> OnSuccess;
    public event System.Action<InAppPurchase, string> OnFailed;

    public abstract void Purchase(string item);

    protected void NotifySuccess(string item)
    {
        if (OnSuccess != null)
            OnSuccess(this, item);
    }

    protected void NotifyFailed(string item)
    {
        if (OnFailed != null)
            OnFailed(this, item);
    }
}
