/*
 * Purchase dialog for one IBuyable item. It shows the price, the current balance and either a buy
 * button or an exchange button. Buying raises BuyItem and moves on to mcNext; exchange opens the
 * currency screen; back raises BackClicked and returns to the parent.
 */
using UnityEngine;
using System;

public class BuyDialogController : MenuController
{
	public UIButton uibBuy;
	public UIButton uibExchange;
	public UIButton uibBack;
	public UITextView uitvText;
	public UITextView uitvPrice;
	public UITextView uitvFishBucks;
	
	public MenuController mcNext;
	public ExchangeController mcExchange;
	
	/// <summary>
	/// Must be set before RegisterButtons runs, since its description and price are read there.
	/// </summary>
	public IBuyable item;
	public bool accessable = true;
	
	public event Action<BuyDialogController, IBuyable> BuyItem;
	public event Action<BuyDialogController> BackClicked;
	
	protected override void RegisterButtons(){
		uibBack.onClicked += OnButtonClicked;
		uibBuy.onClicked += OnButtonClicked;
		uibExchange.onClicked += OnButtonClicked;
		
		UpdateButtons();

		uitvText.text = item.description;
		uitvPrice.text = string.Format(Constants.current.numFormat, item.price);
	}
	
  protected override void UnRegisterButtons (){
		uibBack.onClicked -= OnButtonClicked;
		uibBuy.onClicked -= OnButtonClicked;
		uibExchange.onClicked -= OnButtonClicked;
	}
	
	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		int instanceID = b.GetInstanceID();
		if(instanceID == uibBuy.GetInstanceID()){
			// BuyItem is raised only when the Burse call returns true, and it needs a subscriber
			// because it is invoked without a null check.
			if(Burse.current.GetSomeMoney(item.price)){
				BuyItem(this, item);
			}
			// The balance is refreshed and control moves to mcNext whether or not the purchase
			// succeeded.
			UpdateText();
			DelegateControl(mcNext);
		}else if(instanceID == uibExchange.GetInstanceID()){
			DelegateControl(mcExchange);
		}else if(instanceID == uibBack.GetInstanceID()){
			if(BackClicked != null)
				BackClicked(this);
			DelegateControl(mcParent);
		}
	}

	private void UpdateButtons(){
		// Equal funds count as enough. For example, with a price of 500 and a balance of 300, only
		// Exchange shows. When accessable is false, neither button shows.
		bool hasMoney = Burse.current.ShowMoney() >= item.price;
		uibBuy.show = hasMoney && accessable;
		uibExchange.show = !hasMoney && accessable;
		UpdateText();
	}

	private void UpdateText(){
		uitvFishBucks.text = string.Format(Constants.current.numFormat, Burse.current.ShowMoney());
	}
}
