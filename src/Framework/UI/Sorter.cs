using System;
using System.Collections.Generic;

// items in ascending key order, equal keys in the order they came
public class Sorter<T, K, L> where K : IComparable<K> where L : IList<T>, new()
{
	public readonly L sortedList = new L();
	private List<K> keys = new List<K>();

	public void Add(T item, K key)
	{
		int i = keys.Count;
		while(i > 0 && keys[i - 1].CompareTo(key) > 0)
			i--;
		keys.Insert(i, key);
		sortedList.Insert(i, item);
	}

	public void Remove(T item)
	{
		int i = sortedList.IndexOf(item);
		if(i < 0)
			return;
		keys.RemoveAt(i);
		sortedList.RemoveAt(i);
	}
}
