/*
 * Pairs a button with an item name.
 */
using UnityEngine;

public class OnlyCashItemInfo : MonoBehaviour
{
    public UIButton uibItem;
    public string itemName;
}
