/*
 * On Android only, asks the in-app purchase adapter to restore purchases and records each restored
 * item in the item store.
 */
using UnityEngine;

public class RestoreDecorator : Decorator 
{
	[SerializeField]
	private ItemStore itemStore;
	
	[System.Serializable]
	public class ItemInfo
	{
		public Item.ItemType itemType;
		public string itemName;
	}
	
	[SerializeField]
	private ItemInfo[] items;
	
	protected override void Job (MenuController mc)
	{
		if(RuntimeAppInfo.current.platform != RuntimePlatform.Android)
		{return;}
		
		InAppPurchaseAndroidAdapter iapAdapter = CreatableSingleton.Create<InAppPurchaseAndroidAdapter>();
		iapAdapter.OnSuccess += OnSuccess;		
		
		iapAdapter.Restore();
	}
	
	/// <summary>
	/// Compares the restored name with each configured entry; every match adds its item type, so
	/// duplicate names add the type more than once.
	/// </summary>
	private void OnSuccess(InAppPurchase iap, string itemName)
	{
		foreach(ItemInfo itemInfo in items)
		{
			if(itemInfo.itemName == itemName)
			{
				itemStore.AddBoughtItem(itemInfo.itemType);	
			}
		}
	}
}
