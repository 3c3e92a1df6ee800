using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// This is menu controler for HUD elements
/// </summary>
public class HUDController : MenuController {
	
	#region Constants
	public const float DELAY = 0.25f;
	#endregion
	
	#region Fields
	public HUDElementController[] hudElementController;
	public Transform store;
	
	private static HUDController hud;
	protected bool isActive;
	#endregion
	
	#region Properties
	/// <summary>
	/// Returns current (reference) instance of the HUD menu controller
	/// </summary>
	public static HUDController current
	{
		get {return hud;}
	}
	
	public float delta
	{
		get{return DELAY;}
	}
	#endregion
	
	#region Methods
	/// <summary>
	/// It provides registration these HUD elements and unregistration another HUD element waits its turn
	/// </summary>
	private void Awake()
	{
		hud = this;
		foreach(HUDElementController hec in hudElementController)
		{
			hec.ActiveMe += OnRegisterElemet;
            hec.DeactiveMe += OnUnRegisterElement;
		}
	}
	
	
	/// <summary>
	/// Logic of this HUD compound event
	/// </summary>
	protected override void RegisterButtons ()
	{
		foreach(HUDElementController hec in useElements)
		{
			hec.Register();
		}
		isActive = !GetNextControler();
	}


	/// <summary>
	/// Done operation on end of this event/state
	/// </summary>
	protected override void UnRegisterButtons ()
	{
		isActive = false;
		foreach (HUDElementController hec in useElements)
		{
			hec.UnRegister();
		}
	}


    /// <summary>
    /// Register HUD of the current time
    /// </summary>
    /// <param name="element">HUD element</param>
    private void OnRegisterElemet(HUDElementController element)
    {
        if(element == null) return;
        if(isActive)
        {
            element.show = uilCurrent.show;
            element.Register();
        }
        element.transform.parent = transform;
        useElements.AddLast(element);
        uilCurrent.AddElement(element);
        element.show = uilCurrent.show;
    }


    /// <summary>
    /// Unregister HUD of the current time
    /// </summary>
    /// <param name="element">HUD element</param>
    private void OnUnRegisterElement(HUDElementController element)
    {
        if (element == null) return;
        element.UnRegister();
        uilCurrent.RemoveElement(element);
        element.transform.parent = store;
        useElements.Remove(element);
        element.show = false;
    }


    /// <summary>
    /// Create state of - only one element can be exist at the time of all
    /// </summary>
    /// <param name="e"> HUD element </param>
    public void DeactiveAllElemets(HUDElementController e)
    {
        foreach (HUDElementController hec in hudElementController)
        {
            if(hec.name != e.name)
            {
                OnUnRegisterElement(hec);
                hec.ActiveMe -= OnRegisterElemet;
                hec.DeactiveMe -= OnUnRegisterElement;
            }
        }
    }


    /// <summary>
    /// Checks whether a HUD element of the given type is in use at the current time
    /// </summary>
    /// <param name="type">type of HUD element</param>
    /// <returns>1 - found, -1 - not found</returns>
    public int FindHUDElementOfType(HUDElementController.Type type)
    {
        foreach (HUDElementController hec in useElements)
        {
            if(hec.type == type) return 1;
        }
        return -1;
    }


    /// <summary>
    /// Event propogate
    /// </summary>
    /// <param name="mc">Menu controller (event manager object)</param>
    public void DelegateControlTo(MenuController mc)
    {
        if(isActive)
        {
            DelegateControl(mc);
        }
        else
        {
            controlerQueue.AddLast(mc);
        }
    }
	#endregion


    #region Service Methods
    private bool GetNextControler()
    {
        if (controlerQueue.Count == 0) return false;

        DummyTimer dt = Timer.Create<DummyTimer>();
        dt.SetTime(delta*1.5f);
        dt.OnTimeIsUp += OnTimerIsUp;

        return true;
    }

    private void OnTimerIsUp(Timer t)
    {
        t.Stop();
        MenuController mc = controlerQueue.First.Value;
        controlerQueue.RemoveFirst();
        DelegateControl(mc);
    }
    #endregion

    #region Data
    /// <summary>
    /// Node with HUD elements in this state
    /// </summary>
    private LinkedList<HUDElementController> useElements = new LinkedList<HUDElementController>();


    /// <summary>
    /// Store of the event manager object
    /// </summary>
    private LinkedList<MenuController> controlerQueue = new LinkedList<MenuController>();
    #endregion
}
