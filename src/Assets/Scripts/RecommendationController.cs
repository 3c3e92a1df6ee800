/*
 * Menu that offers one not-yet-bought item from a fixed pool and remembers, per level type, which
 * pool slot to offer. SetNextItem moves the stored index to the first unbought item.
 * RegisterButtons then places that item's view inside this menu and wires the buy and continue
 * buttons. Buying unhooks both buttons until the purchase controller reports back: success records
 * the item and moves to the inventory menu, and failure rewires the buttons.
 */
using UnityEngine;

public class RecommendationController : MenuController
{
	public UIButton uibBuy;
	public UIButton uibContinue;
	public RecommendationController temp;
	public UIDictionary uidItems;
	public UITextView fishBucks;
	public ItemStore itemStore;
	public PurchaseController purchaseController;
	public Item.ItemType[] itemPool;
	private int index 
	{
		get
		{
			return PlayerPrefs.GetInt("Recommendation"+Level.current.type, 0);
		}
		set
		{
			PlayerPrefs.SetInt("Recommendation"+Level.current.type, value);
		}
	}
	
	public Vector3 itemPosition;
	
	public MenuController mcInventory;
	
	private ItemInfo itemInfo;
	
	
	public bool SetNextItem()
	{
		var boughtItems = itemStore.GetBoughtItems();
		// Scans itemPool.Length slots starting at the saved index and wraps with modulo. For
		// example, with a pool of 4 and index 3, it checks slots 3, 0, 1 and 2.
		for(var i = index; i < index + itemPool.Length; i++)
		{
			if( !boughtItems.Contains(itemPool[i % itemPool.Length]))
			{
				index = i % itemPool.Length;
				return true;
			}
		}
		
		// Every item in the pool is already bought, so the index stays unchanged.
		return false;
	}
	
	protected override void RegisterButtons ()
	{
		itemInfo = uidItems.GetElement(itemPool[index].ToString()) as ItemInfo;
		
		uibBuy = itemInfo.uiButton;
		
		uilCurrent.AddElement(itemInfo);
		
		UIManager.current.AddElement(itemInfo);
		
		itemInfo.transform.parent = transform;
		itemInfo.transform.localPosition = itemPosition;
		
		uilCurrent.AddElement(itemInfo);
		
		fishBucks.text = string.Format(Constants.current.numFormat, Burse.current.ShowMoney());
		
		Register();
	}
	
	protected override void UnRegisterButtons ()
	{
		uibBuy.onClicked -= OnButtonClicked;
		uibContinue.onClicked -= OnButtonClicked;
	}
	
	private void Register()
	{
		uibBuy.onClicked += OnButtonClicked;
		uibContinue.onClicked += OnButtonClicked;
	}
	
	private void OnButtonClicked(UIButton b)
	{
		SoundManager.playOnce(SoundManager.Clip.Click);
		
		// Continue always leads to the inventory. Buy does too when the item is already owned.
		if(b.GetInstanceID() == uibBuy.GetInstanceID() && !itemStore.ContainsItem(itemInfo.item.type))
		{
			BuyItem(itemInfo.itemName);
		}
		else
		{
			DelegateControl(mcInventory);
		}
	}
	
	private void BuyItem(string item)
	{
		UnRegisterButtons();
		
		purchaseController.OnPurchasedJob = OnSuccess;
		purchaseController.OnFailedJob = OnFailed;
		purchaseController.BuyItem(item);
	}
	
	private void OnFailed(string message)
	{
		Register();
	}
	
	private void OnSuccess(string message)
	{
		itemStore.BuyItem(itemInfo.item);
		
		DelegateControl(mcInventory);
	}
}
