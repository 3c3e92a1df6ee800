/*
 * Switches the texture rect to the listed state at the given index.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIIndicator : UIView
{
	public List<Rect> states;

	public void ChangeState(int state)
	{
		uv = states[state];
	}
}
