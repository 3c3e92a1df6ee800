/*
 * Lists cash-purchasable currency packs. It starts a purchase through PurchaseController and
 * credits the balance on success. Buttons stay unregistered while a purchase is pending.
 */
using UnityEngine;

public class ExchangeController : MenuController{
	public UIButton uibBack;
	public OnlyCashItemInfo[] ociiItems;
	public UITextView uitvFishBucks;
	
	public PurchaseController purchaseController;

	protected override void RegisterButtons(){
		uibBack.onClicked += OnButtonClicked;
		foreach(OnlyCashItemInfo ocii in ociiItems)
			ocii.uibItem.onClicked += OnButtonClicked;
		UpdateText();
	}
	
  protected override void UnRegisterButtons (){
		uibBack.onClicked -= OnButtonClicked;
		foreach(OnlyCashItemInfo ocii in ociiItems)
			ocii.uibItem.onClicked -= OnButtonClicked;
	}
	
	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		int instanceID = b.GetInstanceID();
		if(instanceID == uibBack.GetInstanceID()){
			DelegateControl(mcParent);
		}else{
			foreach(OnlyCashItemInfo ocii in ociiItems)
			if(b.name == ocii.uibItem.name){
				BuyItem(ocii.itemName);
				return;
			}
		}
	}
	
	private void BuyItem(string item){
		// Unregistering stops repeated taps from starting a second purchase. Both callbacks
		// register the buttons again.
		UnRegisterButtons();
		purchaseController.OnPurchasedJob = OnSuccess;
		purchaseController.OnFailedJob = OnFailed;
		purchaseController.BuyItem( item );
	}
	
	private void OnFailed(string message){
		RegisterButtons();
	}
	
	private void OnSuccess(string message){
		foreach(Burse.FishBucks fb in Burse.GetFishBucks()){
			// The success message must equal a FishBucks name. Its integer value times 1000 is
			// added, so 5 gives 5000. An unmatched message adds nothing.
			if(fb.ToString()==message){
				Burse.current.AddSomeMoney( (int)fb * 1000 );
				break;
			}
		}
		RegisterButtons();
	}
	
	private void UpdateText(){
		uitvFishBucks.text = string.Format(Constants.current.numFormat, Burse.current.ShowMoney());
	}
}
