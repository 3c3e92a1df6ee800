// Stand-in for the Android hardware-buttons plug-in: raises onBackClicked when the back key (Escape) is pressed.
using System;
using UnityEngine;

public class HardwareButtons : MonoBehaviour
{
	private static HardwareButtons instance;

	public event Action onBackClicked;

	public static HardwareButtons init()
	{
		if (instance == null)
		{
			instance = new GameObject("HardwareButtons").AddComponent<HardwareButtons>();
			DontDestroyOnLoad(instance.gameObject);
		}
		return instance;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && onBackClicked != null)
			onBackClicked();
	}
}
