using System;
using UnityEngine;


/// <summary>
/// This controller provide active boost indicator and select next geametic code of the indicator
/// </summary>
public class BoostElement : HUDElementController
{
    #region Fields
    // Links
    public UITouchPad uitpBoost;
    public UIIndicator uiiBoost;

    // Settings
    public int defaultState;
    public int boostState = 1;
    public event Action<bool> Boosted;

    // Links
    public PlayerController pc;
    #endregion

    #region Properties
    #endregion

    #region Methods
    private void Awake()
    {
        Boosted += pc.OnBoost;
        uiiBoost.ChangeState(defaultState);
    }
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Implement event listners registration for the TouchPad element - go to boost mode (Began, Moved, Ended)
    /// </summary>
    public override void Register()
    {
        uitpBoost.onTouchBegan += OnTouchBegan;
        uitpBoost.onTouchMoved += OnTouchMoved;
        uitpBoost.onTouchEnded += OnTouchEnded;
    }


    /// <summary>
    /// Implement event listners cancelation for the TouchPad element - back from boost mode (Began, Moved, Ended)
    /// </summary>
    public override void UnRegister()
    {
        uitpBoost.onTouchBegan -= OnTouchBegan;
        uitpBoost.onTouchMoved -= OnTouchMoved;
        uitpBoost.onTouchEnded -= OnTouchEnded;

        OnTouchEnded(null, Vector2.zero);
    }
    #endregion


    #region Service Methods
    /// <summary>
    /// Event logic for start touch - active boost mode
    /// </summary>
    /// <param name="uitp">TouchPad element</param>
    /// <param name="position">Touch position</param>
    private void OnTouchBegan(UITouchPad uitp, Vector2 position)
    {
        isBoost = true;
        uiiBoost.ChangeState(boostState);
        boosted(isBoost);
    }


    /// <summary>
    /// Event logic for touch moves over TouchPad element - do back from boost mode if the route closes that a limit of the TL
    /// </summary>
    /// <param name="uitp">TouchPad element</param>
    /// <param name="position">Touch position</param>
    private void OnTouchMoved(UITouchPad uitp, Vector2 position)
    {
        if (Mathf.Abs(position.x) > uitp.size.x / 2.0f || Mathf.Abs(position.y) > uitp.size.y / 2.0f)
        {
            OnTouchEnded(uitp, position);
        }
    }


    /// <summary>
    /// Event logic for end touch  - do back from boost mode
    /// </summary>
    /// <param name="uitp">TouchPad element</param>
    /// <param name="position">Touch position</param>
    private void OnTouchEnded(UITouchPad uitp, Vector2 position)
    {
        isBoost = false;
        uiiBoost.ChangeState(defaultState);
        boosted(isBoost);
    }


    /// <summary>
    /// Event propagate
    /// </summary>
    /// <param name="arg">Expand argument - boost mode</param>
    private void boosted(bool arg)
    {
        if (Boosted != null)
        {
            Boosted(isBoost);
        }
    }
    #endregion


    #region Data
    /// <summary>
    /// Stores current boost mode value
    /// </summary>
    bool isBoost;    
    #endregion
}
