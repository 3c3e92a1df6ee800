using UnityEngine;

public class GameOverController : MenuController {

	#region Fields
	public UIButton uibExit;
	public UIButton uibContinue;
    public UITextView uitvText;
    public UITextView uitvAchievement;
    public MenuController mcGallery;
    public AchievementsController achievementsController;
    public bool showBack = true;
    public bool showExit = true;
    #endregion
	
	#region Methods
	/// <summary>
	/// Register active UI elements for process (UIButton, UISlider etc)
	/// </summary>
	protected override void RegisterButtons()
	{
        if (Player.current != null)
        {
            if (Player.current.livesValue <= 0 || Player.current.airValue <= 0 || !showBack)
            {
                uibContinue.show = false;
            }
        }

        if (Player.current != null && (Player.current.livesValue > 0 && Player.current.airValue > 0) && !showExit)
        {
            uibExit.show = false;
        }

		uibExit.onClicked += OnButtonClicked;
		uibContinue.onClicked += OnButtonClicked;
	}


	/// <summary>
	/// Unregister active UI elements when process is over
	/// </summary>
	protected override void UnRegisterButtons()
	{
		uibExit.onClicked -= OnButtonClicked;
		uibContinue.onClicked -= OnButtonClicked;
	}
	
	/// <summary>
	/// Logic for actions on buttons of this type
	/// </summary>
	/// <param name="b"></param>
	private void OnButtonClicked(UIButton b)
	{
        SoundManager.playOnce(SoundManager.Clip.Click);
        if (b.GetInstanceID() == uibExit.GetInstanceID())
		{
            if (mcGallery as GalleryController)
            {
                (mcGallery as GalleryController).showFaceBook = false;
            }

			DelegateControl(mcGallery);
			return;
		}

        DelegateControl(mcParent);
	}
	#endregion
}
