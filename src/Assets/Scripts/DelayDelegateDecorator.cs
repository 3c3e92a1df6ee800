/*
 * After a delay in seconds, hands control to the menu controller's delegate controller, if one is
 * set.
 */
using UnityEngine;

public class DelayDelegateDecorator : Decorator
{
	public float delay = 0.25f;
	
	
	protected override void Job (MenuController mc)
	{
		ClockTimer time = Timer.Create<ClockTimer>();
		time.SetTime(delay);
		time.OnTimeIsUp += (Timer t)=>
		{
			t.Stop(); 
			
			if(mc.delegateController)
			{mc.delegateController.GetDelegateControl(mc);}
			
		};
	}
}
