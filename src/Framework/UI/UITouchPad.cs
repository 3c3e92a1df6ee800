/*
 * A touch pad that reports where a touch begins, moves and ends, in its quad's -1..1 space. Begin
 * is reported wherever the touch falls, while move and end only follow a touch that has begun.
 * SetEvent returns true while it holds the touch and on the ending phase.
 */
using System;
using UnityEngine;

public class UITouchPad : UIView, UIEvent
{
	public event Action<UITouchPad, Vector2> onTouchBegan;
	public event Action<UITouchPad, Vector2> onTouchMoved;
	public event Action<UITouchPad, Vector2> onTouchEnded;
	bool touched;

	public bool SetEvent(TouchPhase touchPhase, Ray ray)
	{
		Vector2 point = PointOf(ray);
		if(touchPhase == TouchPhase.Began)
		{
			touched = true;
			if(onTouchBegan != null)
				onTouchBegan(this, point);
		}
		else if(touchPhase == TouchPhase.Moved && touched)
		{
			if(onTouchMoved != null)
				onTouchMoved(this, point);
		}
		else if(touchPhase == TouchPhase.Ended && touched)
		{
			touched = false;
			if(onTouchEnded != null)
				onTouchEnded(this, point);
			return true;
		}
		return touched;
	}
}
