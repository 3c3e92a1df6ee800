/*
 * On start, hands the HUD to the inventory only if the Dino location is bought.
 */
using UnityEngine;

public class DinoFitBack : MonoBehaviour
{
    public InventoryController mcInventory;
    public HUDController mcHUD;

    void Start()
    {
        if (Level.current.GetBoughtLocations()[Level.Type.Dino])
            mcInventory.mcHUD = mcHUD;
    }
}
