/*
 * End-of-level chooser: Main Menu and Retry set the next level and hand control to the loading
 * controller. Continue loads the next location when it is bought; otherwise it opens the buy
 * dialog and listens to its purchase and back events until one of them fires.
 */
using UnityEngine;

public class ChoosingController : MenuController{
	public UIButton uibMainMenu;
	public UIButton uibRetry;
	public UIButton uibContinue;
	public LocationInfo liNextLocation;
	
	public MenuController mcLoading;
	public BuyDialogController mcBuy;
	
	protected override void RegisterButtons(){
		uibMainMenu.onClicked += OnButtonClicked;
		uibRetry.onClicked += OnButtonClicked;
		uibContinue.onClicked += OnButtonClicked;
	}
	
	protected override void UnRegisterButtons(){
		uibMainMenu.onClicked -= OnButtonClicked;
		uibRetry.onClicked -= OnButtonClicked;
		uibContinue.onClicked -= OnButtonClicked;
	}

	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		int instanceID = b.GetInstanceID();
		if(instanceID == uibMainMenu.GetInstanceID()){
			Level.current.param = Level.Param.Level;
			Level.current.nextLevel = Level.Type.MainMenu;
			DelegateControl(mcLoading);
		}else if(instanceID == uibContinue.GetInstanceID()){
			if(Level.current.GetBoughtLocations()[liNextLocation.location]){
				Level.current.param = Level.Param.Level;
				Level.current.nextLevel = liNextLocation.location;
				DelegateControl(mcLoading);
			}else{
				RegisterBuyDialog(mcBuy);
			}
		}else if(b.name == uibRetry.name){
				Level.current.param = Level.Param.Level;
				Level.current.nextLevel = Level.current.type;
				DelegateControl(mcLoading);
		}
	}
	
	/// <summary>
	/// A purchase records the location as bought and sets it as the next level. The buy dialog was
	/// already given mcLoading as its next controller before it opened.
	/// </summary>
	private void OnBuy(BuyDialogController mcBuy, IBuyable item){
		UnRegisterBuyDialog(mcBuy);
		Level.current.AddBoughtLocation(liNextLocation.location);
		Level.current.nextLevel = liNextLocation.location;
	}

	private void OnBackClicked(BuyDialogController mcBuy){
		UnRegisterBuyDialog(mcBuy);
	}

	private void UnRegisterBuyDialog(BuyDialogController mcBuy){
		mcBuy.BuyItem -= OnBuy;
		mcBuy.BackClicked -= OnBackClicked;
	}
	
	/// <summary>
	/// Handlers are subscribed before delegating so the dialog's events reach this controller. Both
	/// exit paths unsubscribe both handlers, so reopening the dialog does not add duplicates.
	/// </summary>
	private void RegisterBuyDialog(BuyDialogController mcBuy){
		mcBuy.BuyItem += OnBuy;
		mcBuy.BackClicked += OnBackClicked;
		mcBuy.item = liNextLocation;
		mcBuy.accessable = true;
		mcBuy.mcNext = mcLoading;
		DelegateControl(mcBuy);
	}
}
