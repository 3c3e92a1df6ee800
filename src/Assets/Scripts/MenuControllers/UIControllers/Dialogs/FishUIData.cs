/*
 * At Awake, builds a lookup of child FishUIInfo templates keyed by fish type name and exposes it
 * through a static current instance, handing out copies on request.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class FishUIData : MonoBehaviour {
	
	private IDictionary<string, FishUIInfo> data;
	private static FishUIData fishUIData;
	
	public static FishUIData current
	{
		get{
			return fishUIData;
		}
	}
	
	void Awake(){
		data = new Dictionary<string, FishUIInfo>(transform.GetChildCount());
		
		foreach(FishUIInfo fiu in GetComponentsInChildren<FishUIInfo>())
			data.Add(fiu.type.ToString(), fiu);
		
		fishUIData = this;
	}
	
	public FishUIInfo get(Fish.Type type){
		return (FishUIInfo) data[type.ToString()].Copy();
	}
}
