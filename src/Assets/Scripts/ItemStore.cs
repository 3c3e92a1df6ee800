/*
 * Keeps the items the player owns, keyed by item type name. It stores two semicolon-separated
 * lists of type names in PlayerPrefs: bought types under "Items" and the current inventory under
 * "Inventory". Awake rebuilds the owned set by matching bought types against buyanleItems. The
 * first Update confirms each item's properties once and then turns itself off. In non-free builds
 * every type counts as bought and the bought list is never written. load drops any owned item
 * whose name is missing from the saved inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemStore : MonoBehaviour, Storage
{
	private const string ITEMS = "Items";
	private const string INVENTORY = "Inventory";

	public Item[] buyanleItems;

	private SortedList<string, Item> items;
	private string separator = ";";
	
	private void Awake() {
		items = new SortedList<string, Item>();

		foreach(Item.ItemType type in GetBoughtItems()) {
			foreach(Item item in buyanleItems) {
				if(item.type == type) {
					AddItem(item);
				}
			}
		}
	}

	private void Update() {
		foreach(Item item in items.Values) {
			item.ConfimProperties();
		}
		// Turning the component off makes this confirmation pass run on the first frame only.
		enabled = false;
	}

	public void BuyItem(Item item) {
		AddItem(item);
		AddBoughtItem(item.type);
		item.ConfimProperties();
	}

	private void AddItem(Item item) {
		string name = item.type.ToString();
		// An item already stored for this type has its properties deleted before it is replaced. A
		// new key is first added with null, then set to the item.
		if(items.ContainsKey(name)) {
			items[name].DeleteProperties();
		} else {
			items.Add(name, null);
		}
		items[name] = item;
	}

	public bool ContainsItem(Item.ItemType item) {
		return items.ContainsKey(item.ToString());
	}

	public void DeleteItem(Item.ItemType item) {
		string name = item.ToString();
		if(!items.ContainsKey(name)) {
			return;
		}
		items[name].DeleteProperties();
		items.Remove(name);
	}

	public void Clear() {
		foreach(Item item in items.Values) {
			item.DeleteProperties();
		}
		items.Clear();
	}

	public void save() {
		string equipmentItems = string.Empty;
		foreach(string type in items.Keys) {
			equipmentItems += type + separator;
		}

		if(equipmentItems.Length > 0) {
			// This trims the trailing separator, so keys "A" and "B" give "A;B;" and then "A;B".
			// An empty store writes an empty string.
			equipmentItems = equipmentItems.Remove(equipmentItems.Length - separator.Length);
		}

		PlayerPrefs.SetString(INVENTORY, equipmentItems);
	}

	public void load() {
		if(!PlayerPrefs.HasKey(INVENTORY)) {
			return;
		}

		// The work is done on a copy because DeleteItem removes entries from items, which can't be
		// changed while it is being enumerated.
		SortedList<string, Item> unitems = new SortedList<string, Item>();
		foreach(Item item in items.Values) {
			unitems.Add(item.type.ToString(), item);
		}

		// An empty saved string splits into one empty entry that matches no key, so every owned
		// item is deleted.
		string[] equipments = PlayerPrefs.GetString(INVENTORY).Split(separator[0]);
		foreach(string equipment in equipments) {
			if(unitems.ContainsKey(equipment)) {
				unitems.Remove(equipment);
			}
		}

		foreach(Item item in unitems.Values) {
			DeleteItem(item.type);
		}
	}

	public void AddBoughtItem(Item.ItemType item) {
		IList<Item.ItemType> items = GetBoughtItems();
		// A type that is already listed returns early, so each type is written once.
		foreach(Item.ItemType type in items) {
			if(item == type) {
				return;
			}
		}

		items.Add(item);
		WriteBoughtItems(items);
	}

	public IList<Item.ItemType> GetInventoryItems() {
		return GetItemsScope(INVENTORY);
	}

	private void WriteInventoryItems(IList<Item.ItemType> items) {
		WriteItemsScope(items, INVENTORY);
	}

	public IList<Item.ItemType> GetBoughtItems() {
		if(!RuntimeAppInfo.current.isFree) {
			return Item.types;
		}
		return GetItemsScope(ITEMS);
	}
	
	private void WriteBoughtItems(IList<Item.ItemType> items) {
		if(!RuntimeAppInfo.current.isFree) {
			return;
		}
		WriteItemsScope(items, ITEMS);
	}

	private IList<Item.ItemType> GetItemsScope(string name) {
		List<Item.ItemType> items = new List<Item.ItemType>();
		if(!PlayerPrefs.HasKey(name)) {
			return items;
		}

		Dictionary<string, Item.ItemType> types = new Dictionary<string, Item.ItemType>();
		foreach(Item.ItemType type in Item.types) {
			types.Add(type.ToString(), type);
		}

		// Names that match no current Item.types value, including empty entries, are dropped
		// without error.
		string[] equipments = PlayerPrefs.GetString(name).Split(";"[0]);
		foreach(string equipment in equipments) {
			if(types.ContainsKey(equipment)) {
				items.Add(types[equipment]);
			}
		}
		return items;
	}

	private void WriteItemsScope(IList<Item.ItemType> items, string name) {
		// An empty or null list writes nothing and leaves any earlier stored value in place.
		if(items == null || items.Count == 0) {
			return;
		}

		string equipmentItems = string.Empty;
		foreach(Item.ItemType type in items) {
			equipmentItems += type + ";";
		}

		equipmentItems = equipmentItems.Remove(equipmentItems.Length - ";".Length);
		PlayerPrefs.SetString(name, equipmentItems);
	}
}
