/*
 * Runs only while the FirstTime preference is absent or 1. It clears the flag, resets the
 * accelerometer's default position and, in non-free builds, adds bonus money.
 */
using UnityEngine;

public class FirstTimeDecorator : Decorator 
{
	
	bool isFirstTime
	{
		get
		{
			return PlayerPrefs.GetInt("FirstTime", 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("FirstTime", value ? 1 : 0);
		}
	}
	
	
	protected override void Job (MenuController mc)
	{
		if(!isFirstTime)
		{return;}
		
		isFirstTime = false;
		
		Accelerometer.updateDefaultPosition();
		
		if(!RuntimeAppInfo.current.isFree)
		{
			Burse.current.AddSomeMoney(Constants.current.proBonusMony);
		}
	}
}
