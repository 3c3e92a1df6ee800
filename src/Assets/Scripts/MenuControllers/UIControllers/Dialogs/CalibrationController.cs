/*
 * Live accelerometer calibration: on each tick a clock timer moves a cursor inside a border, Set
 * stores the current tilt as the default position, and either button returns to the parent.
 */
using UnityEngine;

public class CalibrationController : MenuController {
	public UIButton uibSet;
	public UIButton uibBack;
	public UIView uivCursor;
	public UIView uivBorder;
	
	private Timer timer;
	
	private Vector2 cursorPosition{
		set{
			// Scales by half the free height: with a border of 200, a cursor of 40 and a value of
			// (1,0), the cursor lands at x 80. Both axes use the height.
			Vector3 position = V2toV3(value, 0) * (uivBorder.size.y - uivCursor.size.y) / 2;
			uivCursor.transform.localPosition = position;
		}
	}
	
	private void OnTimerTick(Timer t, float deltaTime){
		cursorPosition = Accelerometer.value;
	}
	
	protected override void RegisterButtons(){
		uibSet.onClicked += OnButtonClicked;
		uibBack.onClicked += OnButtonClicked;
		timer = Timer.Create<ClockTimer>(gameObject);
		timer.OnTick += OnTimerTick;
	}
	
  protected override void UnRegisterButtons (){
		uibSet.onClicked -= OnButtonClicked;
		uibBack.onClicked -= OnButtonClicked;
		timer.Stop();
  }
	
	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		if(b.GetInstanceID() == uibSet.GetInstanceID())
			Accelerometer.updateDefaultPosition();
		DelegateControl(mcParent);
	}
	
	private Vector3 V2toV3(Vector2 vector, float z){
		return new Vector3(vector.x, vector.y, z);
	}
}
