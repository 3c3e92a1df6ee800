using UnityEngine;

/// <summary>
/// This HUD element controll event signal of the winning - ex: if player cought big fish (it tipe specified in parameter by default the Dino (stupid))
/// </summary>
public class GameWinElement : HUDElementController
{
    #region Fields
    public PlayerController pc;
    public GameOverController mcGameOver;
    public PlayerRunAway runAway;
    public PauseElement pause;
    public string winText;
    public Fish.Type fishType = Fish.Type.Dino;
    #endregion
    
    #region Methods
    private void Awake()
    {
        // Subscribed in Awake rather than Register, so catches are watched even while this element
        // is unregistered.
        pc.CoughtFish += OnCoughtFish;
    }
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Is empty logic
    /// </summary>
    public override void Register()
    {
    }


    /// <summary>
    /// Is empty logic
    /// </summary>
    public override void UnRegister()
    {
    }
    #endregion


    #region Service Methods
    /// <summary>
    /// This event listner logic for event of cought fish. This preparation for winning end event - Player runing away in this case
    /// </summary>
    /// <param name="fish"></param>
    private void OnCoughtFish(Fish fish)
    {
        // Only the configured fish type wins, Dino by default. Catches are ignored while there is
        // no current HUD.
        if (fish.type == fishType && HUDController.current != null)
        {
            Win();
        }
    }


    /// <summary>
    /// End winning event - setup and run RunAway event method
    /// </summary>
    private void Win()
    {
        // The game-over screen is set to offer exit but no back before the run-away starts.
        mcGameOver.uitvText.text = winText;
        mcGameOver.showBack = false;
        mcGameOver.showExit = true;

        RunAway();
    }


    /// <summary>
    /// Run event runaway (Player loosing in the dark lost forever and dead)
    /// </summary>
    private void RunAway()
    {
        runAway.RunAway();
    }
    #endregion

}
