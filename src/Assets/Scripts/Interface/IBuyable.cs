/*
 * Read-only description text and an integer price for buyable items.
 */
using UnityEngine;

public interface IBuyable
{
    string description { get; }
    int price { get; }
}
