using System;
using UnityEngine;


/// <summary>
/// Abstract HUDElemetn this is only for HUD classification
/// </summary>
public abstract class HUDElementController : UIElement
{
    #region Constants
    public enum Type
    {
        Rotation,
        Boost,
        Shoot,
        Message,
        Health,
        Oxigen,
        Depth,
        Radar,
        FlashLight,
        Pause,
        BloodEffect,
        Tutorial,
        GameOver,
        Inventory,
        FishInfo,
    }
    #endregion

    #region Fields
    public Type type;
    public abstract void Register();
    public abstract void UnRegister();
    #endregion

    #region Properties
    public event Action<HUDElementController> DeactiveMe;

    public event Action<HUDElementController> ActiveMe;
    #endregion

    #region Methods

    /// <summary>
    /// Interface for HUDController - this element is DEACTIVATE
    /// </summary>
    /// <param name="element"></param>
    public virtual void deactiveMe(HUDElementController element)
    {
        if (DeactiveMe != null)
        {
            DeactiveMe(element);
        }
    }


    /// <summary>
    /// Interface for HUDController - this element is ACTIVATE
    /// </summary>
    /// <param name="element"></param>
    public virtual void activeMe(HUDElementController element)
    {
        if (ActiveMe != null)
        {
            ActiveMe(element);
        }
    }

    private void Start()
    {
        if (ActiveMe != null)
        {
            ActiveMe(this);
        }

        OnStart();
    }

    protected virtual void OnStart()
    {

    }
    #endregion
}
