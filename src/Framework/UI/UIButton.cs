/*
 * A button that clicks when a touch that began on it ends while it is enabled and the ray still
 * hits it. SetEvent returns true while it holds the touch and on the ending phase.
 */
using System;
using UnityEngine;

public class UIButton : UIView, UIEvent
{
	public bool disable;
	public event Action<UIButton> onClicked;
	bool pressed;

	public bool SetEvent(TouchPhase touchPhase, Ray ray)
	{
		if(touchPhase == TouchPhase.Began)
			pressed = true;
		else if(touchPhase == TouchPhase.Ended && pressed)
		{
			pressed = false;
			if(!disable && Contains(ray) && onClicked != null)
				onClicked(this);
			return true;
		}
		return pressed;
	}
}
