/*
 * Picks which menu comes after the current screen: the waiting menu when ads are on, the loading
 * menu otherwise. It then wires that menu into the game menu and into the first of the choosing,
 * ready or post controllers that is assigned.
 */
using UnityEngine;

public class ADController : MonoBehaviour
{
    public ChoosingController mcChoosing;
    public AreYouReady mcAreYouReady;
    public GameMenuController mcGameMenu;
    public PostController mcPost;
    public MenuController mcLoading;
    public MenuController mcWaiting;

    void Start()
    {
        // ADManager.current stays null until ADManager.Create runs, so before that the loading
        // menu is always picked.
        MenuController nextMc = ADManager.current != null && ADManager.current.useADs ? mcWaiting : mcLoading;
        // Only one of the three controllers is wired, checked in this order: choosing, then ready,
        // then post.
        if (mcChoosing != null)
            mcChoosing.mcLoading = nextMc;
        else if (mcAreYouReady != null)
                mcAreYouReady.mcNext = nextMc;
        else
            mcPost.mcChoosing = nextMc;
        mcGameMenu.mcLoading = nextMc;
    }
}
