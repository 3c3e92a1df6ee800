/*
 * Base class for menus that pass control to one another; subclasses supply only the button
 * registration.
 */
using UnityEngine;

public abstract class MenuController : MonoBehaviour
{
  public Decorator preDecorator;
  public Decorator postDecorator;
  
  public UILayer uilCurrent;
  public MenuController mcParent;
  public MenuController delegateController;
  
  public void GetDelegateControl(MenuController mc)
  {
    // mcParent changes when nothing has been delegated yet, or when mc differs from the last
    // delegate. Control that returns from a child therefore keeps the original parent.
    if ((mc != null && delegateController != null && mc.GetInstanceID() != delegateController.GetInstanceID()) ||
        delegateController == null)
    {
      mcParent = mc;
    }
    
    if (preDecorator != null)
    preDecorator.Run(this);
    
    RegisterButtons();
  }
  
  public void DelegateControl(MenuController mc)
  {
    UnRegisterButtons();
    delegateController = mc;
    if (postDecorator != null)
    postDecorator.Run(this);
  }
  
  protected abstract void RegisterButtons();
  protected abstract void UnRegisterButtons();
}
