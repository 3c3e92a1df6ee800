/*
 * Inventory menu that lists configured items and lets the player buy them or put them into the
 * item store and take them out. On the first RegisterButtons, it takes each item view from a UI
 * dictionary, places it at its position and indexes it by type name. A purchase unregisters all
 * buttons until the purchase controller reports success or failure. Either result re-registers the
 * buttons and refreshes the menu. Back hands control to mcHUD, which UnlockNextLocation can
 * replace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryController : MenuController {
    public UITextView fishBucks;
    public UIButton uibBack;
    public UITextView uitvWait;
    public UIDictionary uidItems;
    public Item.ItemType[] items;
    public Vector3[] positions;
    public PurchaseController purchaseController;
    public MenuController mcHUD;
    public ItemStore itemStore;
    private Dictionary<string, ItemInfo> itemInfo;

    private void Init() {
        // items and positions are parallel arrays, so positions needs at least as many entries as
        // items. Type names are the dictionary keys, so a duplicate type makes Add throw.
        itemInfo = new Dictionary<string, ItemInfo>(items.Length);
        for (int i = 0; i < items.Length; ++i) {
            ItemInfo item = uidItems.GetElement(items[i].ToString()) as ItemInfo;
            uilCurrent.AddElement(item);
            UIManager.current.AddElement(item);
            item.transform.parent = uilCurrent.transform;
            item.transform.localPosition = positions[i];
            itemInfo.Add(items[i].ToString(), item);
            uilCurrent.AddElement(item);
        }
    }

    private void OnGUI() {
        // Developer-only button that grants every unbought item without a purchase by calling
        // OnSuccess directly.
        if (RuntimeAppInfo.current.isDeveloper && GUI.Button(new Rect(80, Screen.height - 80, 80, 80), "Get All")) {
            foreach (ItemInfo item in itemInfo.Values) {
                if (!IsBought(item.item.type)) {
                    UnRegisterButtons();
                    OnSuccess(item.itemName);
                }
            }
        }
    }

    #region MonoActivity
    protected override void RegisterButtons() {
        uibBack.onClicked += OnButtonClicked;
        if (itemInfo == null) {
            Init();
        }
        foreach (ItemInfo item in itemInfo.Values) {
            item.uiButton.onClicked += OnButtonClicked;
        }
        UpdateButtons();
        UpdateText();
    }

    protected override void UnRegisterButtons() {
        foreach (ItemInfo item in itemInfo.Values) {
            item.uiButton.onClicked -= OnButtonClicked;
        }
        uibBack.onClicked -= OnButtonClicked;
    }

    private void OnButtonClicked(UIButton b) {
        SoundManager.playOnce(SoundManager.Clip.Click);

        int id = b.GetInstanceID();
        if(id == uibBack.GetInstanceID()) {
            DelegateControl(mcHUD);
        } else {
            foreach (ItemInfo item in itemInfo.Values) {
                if(id == item.uiButton.GetInstanceID()) {
                    // An item in the store is removed from it. An item already bought but not in
                    // the store is added back. An unbought item starts a purchase.
                    if (itemStore.ContainsItem(item.item.type)) {
                        itemStore.DeleteItem(item.item.type);
                    } else if (IsBought(item.item.type)) {
                        itemStore.BuyItem(item.item);
                    } else {
                        BuyItem(item.itemName);
                    }
                    UpdateButtons();
                    break;
                }
            }
        }
    }

    #endregion

    private bool IsBought(Item.ItemType type) {
        foreach (Item.ItemType item in itemStore.GetBoughtItems()) {
            if(item == type) {
                return true;
            }
        }
        return false;
    }

    #region CLASS_FUNCTIONS
    private void BuyItem(string item) {
        UnRegisterButtons();
        // Callbacks are set for each purchase, and either one re-registers the buttons, so the
        // menu stays locked until the purchase ends.
        purchaseController.OnPurchasedJob = OnSuccess;
        purchaseController.OnFailedJob = OnFailed;
        purchaseController.BuyItem(item);
    }

    private void OnFailed(string message) {
        RegisterButtons();
    }
    private void OnSuccess(string message) {
        foreach (ItemInfo item in itemInfo.Values) {
            // Results are matched by name, so the message must equal the itemName that was passed
            // to BuyItem.
            if(message == item.itemName) {
                itemStore.BuyItem(item.item);
            }
        }
        RegisterButtons();
    }

    private void UpdateButtons() {
        foreach (ItemInfo item in itemInfo.Values) {
            // isBought reflects whether the item is in the store, not whether it was ever
            // purchased.
            item.isBought = itemStore.ContainsItem(item.item.type);
        }
    }

    private void UpdateText() {
        fishBucks.text = String.Format(Constants.current.numFormat, Burse.current.ShowMoney());
    }
    #endregion
}
