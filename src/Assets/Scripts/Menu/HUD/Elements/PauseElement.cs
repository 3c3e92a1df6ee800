using UnityEngine;


/// <summary>
/// Provide signal for going to Pause state
/// </summary>
public class PauseElement : HUDElementController
{

    #region Fields
    public UIButton uibPause;
    public MenuController mcGameMenu;
    #endregion
    
    #region Methods



    private void OnButtonClicked(UIButton b)
    {
        SoundManager.playOnce(SoundManager.Clip.Click);
        if ((b.name == uibPause.name) && (HUDController.current != null))
        {
            HUDController.current.DelegateControlTo(mcGameMenu);
        }
    }
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Support pause event handlers of the HUDController 
    /// </summary>
    public override void Register()
    {
        uibPause.onClicked += OnButtonClicked;
    }


    /// <summary>
    /// Disable support pause event handlers of the HUDController 
    /// </summary>
    public override void UnRegister()
    {
        uibPause.onClicked -= OnButtonClicked;
    }
    #endregion
}
