/*
 * A tutorial step that marks a button with a cloned blinking indicator and completes when that
 * button is clicked. Register hooks the click, places the clone on the button just in front of it,
 * adds it to the HUD, and starts a timer that cycles the indicator's states. UnRegister undoes
 * these steps.
 */
using UnityEngine;

public class PushButtonTutorial : TutorialTask {
	public UIButton uibObj;
	public UIIndicator uiiBlinkTemp;
	public Vector2 buttonSize;
	private UIIndicator uiiBlink;
	private int stateCount;
	private int state;
	private Timer timer;
	public float delay = 0.2f;

	public override void Register () {
		base.Register ();
		uibObj.onClicked += OnButtonClicked;
		uiiBlink =(UIIndicator)uiiBlinkTemp.Clone();
		// A zero buttonSize means the indicator takes the button's own size.
		uiiBlink.size = buttonSize != Vector2.zero ? buttonSize : uibObj.size;
	 	uiiBlink.transform.parent = uibObj.transform;
	 	uiiBlink.transform.localPosition = Vector3.forward * 0.001f;
	 	uiiBlink.transform.localEulerAngles = Vector3.zero;
		stateCount = uiiBlink.states.Count;
		state = 0;
		if(HUDController.current != null)HUDController.current.uilCurrent.AddElement(uiiBlink);
		timer = Timer.Create<DummyTimer>(gameObject);
		timer.SetTime(delay);		
		timer.OnTimeIsUp += delegate {
			// Each firing moves to the next state and wraps around: with 3 states the sequence is
			// 1, 2, 0, 1 and so on.
			uiiBlink.ChangeState((++state) % stateCount);
		};
	}

	public override void UnRegister () {
		base.UnRegister ();
		uibObj.onClicked -= OnButtonClicked;
		if(HUDController.current != null) HUDController.current.uilCurrent.RemoveElement(uiiBlink);
		Destroy(uiiBlink.gameObject);
		timer.Stop();
	}

	void OnButtonClicked (UIButton b) {
		// The match is by name, so a click on a different button with the same name also completes
		// the step.
		if(b.name == uibObj.name) taskCompleted (this);
	}

}
