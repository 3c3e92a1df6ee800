/*
 * Holds the screen's proportion and quality for the app, worked out once and cached in serialized
 * fields. The static accessor finds the existing instance, or creates one, and runs Init on first
 * access. The proportion comes from the app type through the Constants table. The quality comes
 * from screen pixel-count thresholds. SetTextures then swaps material textures to match the cached
 * quality.
 */
using System;
using UnityEngine;

public class ScreenInfo : MonoBehaviour
{
	static ScreenInfo screenInfo;

	public enum Proportion
	{
		FREE, PROP_4x3, PROP_3x2
	}

	public enum Quality
	{
		Usual, HD, Retirna
	}

	[SerializeField]
	Proportion proportionCache;

	[SerializeField]
	Quality qualityCache;

	bool inited;

	public static ScreenInfo current
	{
		get
		{
			// The lookup goes in order: cached static, then any scene instance, then a newly
			// created GameObject.
			if(screenInfo == null)
				screenInfo = FindObjectOfType(typeof(ScreenInfo)) as ScreenInfo;

			if(screenInfo == null)
				screenInfo = new GameObject("ScreenInfo").AddComponent<ScreenInfo>();

			// Init runs once per instance, so later reads return the cached values even if the
			// screen size changes.
			if(screenInfo != null && !screenInfo.inited)
				screenInfo.Init();

			return screenInfo;
		}
	}

	public Proportion proportion
	{
		get
		{
			return proportionCache;
		}
	}

	public Quality quality
	{
		get
		{
			return qualityCache;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	void OnDestroy()
	{
		// Clearing the static lets the next access find or create a fresh instance.
		screenInfo = null;
	}

	void Init()
	{
		screenInfo.proportionCache = screenInfo.GetProportionValue();
		screenInfo.qualityCache = screenInfo.GetQualityValue();
		inited = true;
	}

	public void SetTextures()
	{
		Quality quality = this.quality;

		// For each material, every entry whose key equals the current quality sets the texture, so
		// the last matching entry wins.
		foreach(var material in Constants.current.materialsQualityData)
		{
			foreach(var data in material.data)
			{
				if(quality == data.key)
					material.key.mainTexture = data.data;
			}
		}
	}

	Quality GetQualityValue()
	{
		var quality = Quality.Usual;
		var size = Screen.height * Screen.width;
		// Keys are pixel-count thresholds in ascending order. Assigning by key means a repeated
		// threshold keeps only its last quality.
		var list = new System.Collections.Generic.SortedList<int, Quality>();

		foreach(var qual in Constants.current.qualityes)
		{
			list[qual.key] = qual.data;
		}

		// The result is the quality of the largest threshold strictly below the pixel count. For
		// example, with thresholds 500000 and 2000000, a 1920x1080 screen (2073600 pixels) gets
		// the 2000000 entry. Below every threshold it stays Usual.
		foreach(var kv in list)
		{
			if(size > kv.Key)
				quality = kv.Value;
		}

		return quality;
	}

	Proportion GetProportionValue()
	{
		var type = RuntimeAppInfo.current.type;
		return Constants.GetDataFromPairArray<RuntimeAppInfo.Type, Proportion>(Constants.current.proportions, type);
	}
}
