/*
 * A tutorial step that marks a touch pad with a cloned blinking indicator and completes when that
 * pad is touched. The clone sits just in front of the pad and is added to the HUD, and a timer
 * steps through the indicator's states. UnRegister unhooks the touch, removes and destroys the
 * clone, and stops the timer.
 */
using UnityEngine;

public class TapTutirial : TutorialTask {
	public UITouchPad uitpObj;
	public UIIndicator uiiBlinkTemp;
	public Vector2 buttonSize;
	private UIIndicator uiiBlink;
	private int stateCount;
	private int state;
	private Timer timer;
	public float delay = 0.2f;

	public override void Register () {
		base.Register ();
		uitpObj.onTouchBegan += OnTouchBegan;
		uiiBlink =(UIIndicator)uiiBlinkTemp.Clone();
		// A zero buttonSize falls back to the pad's own size.
		uiiBlink.size = buttonSize != Vector2.zero ? buttonSize : uitpObj.size;
	 	uiiBlink.transform.parent = uitpObj.transform;
	 	uiiBlink.transform.localPosition = Vector3.forward * 0.001f;
	 	uiiBlink.transform.localEulerAngles = Vector3.zero;
		stateCount = uiiBlink.states.Count;
		state = 0;
		if(HUDController.current != null)HUDController.current.uilCurrent.AddElement(uiiBlink);
		timer = Timer.Create<DummyTimer>(gameObject);
		timer.SetTime(delay);		
		timer.OnTimeIsUp += delegate {
			// The state wraps around the count of states, so the indicator cycles for as long as
			// the timer fires.
			uiiBlink.ChangeState((++state) % stateCount);
		};
	}

	public override void UnRegister () {
		base.UnRegister ();
		uitpObj.onTouchBegan -= OnTouchBegan;
		if(HUDController.current != null) HUDController.current.uilCurrent.RemoveElement(uiiBlink);
		timer.Stop();
		Destroy(uiiBlink.gameObject);
	}

	void OnTouchBegan (UITouchPad touchPad, Vector2 vector) {
		// Any pad with a matching name counts as the target.
		if(touchPad.name == uitpObj.name) taskCompleted (this);
	}

}
