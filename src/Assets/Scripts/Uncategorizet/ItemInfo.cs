/*
 * Item entry whose isBought setter switches the bought indicator to state 1 when true, else state
 * 0.
 */
using UnityEngine;

public class ItemInfo : UIElement {
    
    public UIIndicator uiiBought;
    public UIButton uiButton;
    public Item item;
    public string itemName;
    private int defaultState = 0;
    private int boughtState = 1;

    public bool isBought {
        set { uiiBought.ChangeState(value ? boughtState : defaultState); }
    }
}
