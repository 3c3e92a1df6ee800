using System;
using UnityEngine;


/// <summary>
/// HUD element of the GameOver event - call if Player has air <= 0 and livies count <= 0
/// </summary>
public class GameOverElement : HUDElementController
{
    #region Fields
    public Player player;
    public GameOverController mcGameOver;
    public string timeIsUp;
    public string gameOver;
    public string lastLife;
    #endregion

    #region Properties
    public event Action GameOvered;
    #endregion

    #region Methods
    protected override void OnStart()
    {
        base.OnStart();
        player.Died += OnPlayerDied;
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
    /// Event handler of die state of the Player model
    /// </summary>
    private void OnPlayerDied()
    {
        if(player.airValue == 0)
        {
            mcGameOver.uitvText.text = timeIsUp;
            mcGameOver.showExit = true;
            gameOvered();
        }
        else if(player.livesValue == 0)
        {
            mcGameOver.uitvText.text = gameOver;
            mcGameOver.showExit = true;
            gameOvered();
        }
        else if(player.livesValue == 1)
        {
            mcGameOver.uitvText.text = lastLife;
            mcGameOver.showExit = false;
        }
        else
        {
            return;
        }

        if (HUDController.current != null)
        {
            HUDController.current.DelegateControlTo(mcGameOver);
        }        
    }


    /// <summary>
    /// Event propagate
    /// </summary>
    protected void gameOvered()
    {
        if (GameOvered != null)
        {
            GameOvered();
        }
    }
    #endregion
}
