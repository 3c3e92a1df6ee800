/*
 * Collects the UIElement children by their normalized names and hides each one on Start. Callers
 * get clones looked up by key, and an unknown key falls back to defaultKey. The text subclass
 * makes itself the static current instance and upper-cases each lookup key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDictionary : UIElement
{
	public string defaultKey;
	Dictionary<string, UIElement> dictionary;
	
	void Awake()
	{
		dictionary = new Dictionary<string, UIElement>();

		foreach(Transform child in transform)
		{
			var e = child.GetComponent<UIElement>();

			if(e == null)
				continue;

			// Dictionary.Add throws if two children have the same normalized name.
			dictionary.Add(e.name.Normalize(), e);
		}

		OnAwake();
	}

	void Start()
	{
		foreach(var element in dictionary.Values)
		{
			element.show = false;
		}
	}

	protected virtual void OnAwake(){}
	protected virtual void OnStart(){}

	public virtual UIElement GetElement(string ch)
	{
		// If neither the key nor defaultKey is present, the indexer throws KeyNotFoundException.
		return (UIElement) 
			(dictionary.ContainsKey(ch) ?
				dictionary[ch] : dictionary[defaultKey])
				.Clone();
	}

	public virtual IList<UIElement> GetAll()
	{
		return new List<UIElement>(dictionary.Values);
	}
}

public class UITextDictionary : UIDictionary
{
	static UIDictionary uid;

	public static UIDictionary current
	{
		get{ return uid; }
	}

	protected override void OnAwake()
	{
		// When several instances wake, the last one to wake becomes current.
		uid = this;

		foreach(CircleFormat format in FindObjectsOfType(typeof(CircleFormat)))
		{
			format.Run();
		}
	}

	public override UIElement GetElement (string ch)
	{
		// Lookups are upper-cased, so only child names stored in upper case can match.
		return base.GetElement (ch.ToUpperInvariant());
	}
}
