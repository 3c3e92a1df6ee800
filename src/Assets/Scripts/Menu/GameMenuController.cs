/*
 * A pause-style menu that hooks one shared click handler to four buttons. The handler plays a
 * click sound and hands control to the parent, gallery, settings or loading menu. The main-menu
 * path saves data and sets the next level first. RegisterButtons and UnRegisterButtons must stay
 * paired so the handler is not subscribed twice. A developer-only OnGUI strip adds buttons that
 * drain health or air or restore the player.
 */
using UnityEngine;


/// <summary>
/// This class provide logic for actions on select buttons
/// </summary>
public class GameMenuController : MenuController
{
    #region Fields
    public UIButton uibBack;
    public UIButton uibMainMenu;
    public UIButton uibGallety;
    public UIButton uibSettings;
    public MenuController mcSettings;
    public MenuController mcGallery;
    public MenuController mcLoading;
    #endregion


    #region Methods
    /// <summary>
    /// Register active UI elements for process (UIButton, UISlider etc)
    /// </summary>
    protected override void RegisterButtons()
    {
        // All four buttons share OnButtonClicked, which tells them apart by instance ID.
        uibBack.onClicked += OnButtonClicked;
        uibGallety.onClicked += OnButtonClicked;
        uibSettings.onClicked += OnButtonClicked;
        uibMainMenu.onClicked += OnButtonClicked;
    }

    private void OnGUI()
    {
        if (RuntimeAppInfo.current.isDeveloper)
        {
            if (GUI.Button(new Rect(80.0f, Screen.height - 30, 80.0f, 30.0f), "Die"))
            {
                // Subtracting MAX_HEALTH empties whatever health remains, e.g. 60 - 100 = -40.
                Player.current.healthValue -= Player.current.MAX_HEALTH;
            }

            if (GUI.Button(new Rect(160.0f, Screen.height - 30, 80.0f, 30.0f), "Loose"))
            {
                Player.current.airValue -= Player.current.MAX_AIR;
            }

            if (GUI.Button(new Rect(240.0f, Screen.height - 30, 80.0f, 30.0f), "Restore"))
            {
                Player.current.Restore();
            }

        }
    }

    /// <summary>
    /// Unregister active UI elements when process is over
    /// </summary>
    protected override void UnRegisterButtons()
    {
        uibBack.onClicked -= OnButtonClicked;
        uibGallety.onClicked -= OnButtonClicked;
        uibSettings.onClicked -= OnButtonClicked;
        uibMainMenu.onClicked -= OnButtonClicked;
    }

    /// <summary>
    /// Logic for actions on buttons of this type
    /// </summary>
    /// <param name="b"></param>
    private void OnButtonClicked(UIButton b)
    {
        SoundManager.playOnce(SoundManager.Clip.Click);
        // The first matching instance ID wins and returns, so each field must reference a distinct
        // button.
        int id = b.GetInstanceID();
        if (id == uibBack.GetInstanceID())
        {
            DelegateControl(mcParent);
            return;
        }
        if (id == uibGallety.GetInstanceID())
        {
            DelegateControl(mcGallery);
            return;
        }
        if (id == uibSettings.GetInstanceID())
        {
            DelegateControl(mcSettings);
            return;
        }
        if (id == uibMainMenu.GetInstanceID())
        {
            // Saving and setting nextLevel run before control passes to mcLoading.
            DataStorage.save();
            Level.current.nextLevel = Level.Type.MainMenu;
            DelegateControl(mcLoading);
            return;
        }
    }
    #endregion
}
