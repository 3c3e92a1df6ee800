/*
 * In Awake, before StartMenuController.Start reads the pairs, points the recommendation entry to
 * the recommendation menu when SetNextItem succeeds, and to the inventory otherwise.
 */
using UnityEngine;

public class RecommendationStartUp : MonoBehaviour
{
    public StartMenuController start;
    public RecommendationController mcRecommendation;
    public InventoryController mcInventory;

    void Awake()
    {
        foreach (StartMenuController.Pair p in start.mcCase)
            if (p.param == Level.Param.Recomendation)
                p.mc = mcRecommendation.SetNextItem() ? mcRecommendation : (MenuController)mcInventory;
    }
}
