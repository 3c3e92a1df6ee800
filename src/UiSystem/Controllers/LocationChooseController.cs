/*
 * Drives the location menu, where each entry pairs a button with an optional indicator and a
 * LocationInfo. A click on a bought location stores it in Level.current.nextLevel and hands
 * control to the difficulty menu. A click on an unbought one sets up the buy dialog, subscribes to
 * its events and hands control to it. A purchase made there is recorded through
 * Level.current.AddBoughtLocation, and indicator states are recomputed whenever buttons are
 * registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LocationChooseController : MenuController
{
  [System.Serializable]
  public class UIPair
  {
    public UIButton uib;
    public UIIndicator uii;
    public LocationInfo li;
  }
  
  [SerializeField]
  public UIPair[] locations;
  public UIButton uibBack;

  public MenuController mcDifficulty;
  public BuyDialogController mcBuyDialog;
  
  public ProgressController progress;
  
  public ElementPath buyDialogPath;
  
  protected override void RegisterButtons ()
  {
    foreach (UIPair loition in locations)
    {
      loition.uib.onClicked += OnButtonClicked;
    }
    
    uibBack.onClicked += OnButtonClicked;
    
    // Refreshing on each registration lets the indicators reflect purchases made since the menu
    // was last shown.
    UpdateButtons ();
  }
  
  protected override void UnRegisterButtons ()
  {
    foreach (UIPair loition in locations)
    {
      loition.uib.onClicked -= OnButtonClicked;
    }
    
    uibBack.onClicked -= OnButtonClicked;
  }
  
  private void OnButtonClicked (UIButton b)
  {
    SoundManager.playOnce(SoundManager.Clip.Click);
    // Buttons are matched by Unity instance ID: the back button is tested first, and the location
    // buttons only if it did not match.
    int id = b.GetInstanceID();
    if (id == uibBack.GetInstanceID())
    {
      DelegateControl(mcParent);
    }
    else
    {
      foreach (UIPair lonation in locations)
      if (id == lonation.uib.GetInstanceID())
      {
        OnPushLocationButton(lonation.uib);
        break;
      }
    }
  }
  
  private void OnPushLocationButton (UIButton b)
  {
    LocationInfo li = null;
    int id = b.GetInstanceID();
    
    // There is no break here, so if several pairs share a button, the LocationInfo of the last
    // matching pair wins.
    foreach (UIPair l in locations)
    if (id == l.uib.GetInstanceID())
    li = l.li;
    
    
    if (li == null) return;
    
    IDictionary<Level.Type, bool> boughtLocations = Level.current.GetBoughtLocations();
    
    // The dictionary indexer throws if it has no entry for this location, so every listed location
    // needs one.
    if (boughtLocations[li.location])
    {
      Level.current.nextLevel = li.location;
      DelegateControl(mcDifficulty);
    }
    else
    {
      // A location can be bought only if the location just before it in Level.Type order is
      // bought; for example, a location whose value is 3 checks value 2.
      mcBuyDialog.accessable = boughtLocations[(Level.Type)((int)li.location-1)];
      mcBuyDialog.item = li;
      mcBuyDialog.mcNext = this;
      // The subscription is made before handing over, so the dialog's Back or Buy reaches this
      // controller; both paths remove the subscriptions again.
      RegisterBuyDialog(mcBuyDialog);
      DelegateControl(mcBuyDialog);
    }
  }
  
  private void OnBuyLocation (BuyDialogController mcBuy, IBuyable item)
  {
    UnregisterBuyDialiog(mcBuy);
    LocationInfo li = item as LocationInfo;
    if (li == null) return;
    Level.current.AddBoughtLocation(li.location);
  }
  
  private void UnregisterBuyDialiog (BuyDialogController mcBuy)
  {
    mcBuyDialog.BackClicked -= UnregisterBuyDialiog;
    mcBuyDialog.BuyItem -= OnBuyLocation;
  }
  
  private void RegisterBuyDialog (BuyDialogController mcBuy)
  {
    mcBuyDialog.BackClicked += UnregisterBuyDialiog;
    mcBuyDialog.BuyItem += OnBuyLocation;
  }
  
  private void UpdateButtons ()
  {
    IDictionary<Level.Type, bool> boughtLocations = Level.current.GetBoughtLocations();
    foreach (UIPair locationPair in locations)
    {
      LocationInfo l = locationPair.li;
      if (l == null) continue;
      
      progress.UpdatePath(l);
      
      if (locationPair.uii != null)
        locationPair.uii.ChangeState(boughtLocations[l.location] ? 0 : 1);
    }
  }
}
