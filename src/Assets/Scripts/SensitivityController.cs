/*
 * Menu for tuning joystick sensitivity with a horizontal slider, while a test joystick turns the
 * main camera. RegisterButtons subscribes the touch handlers, places the slider knob at the
 * current sensitivity and starts a clock timer whose ticks rotate the camera by the last joystick
 * vector. UnRegisterButtons unsubscribes the handlers, recenters the joystick and stops the timer.
 * Releasing the slider maps its position, from -1 to 1, onto the sensitivity interval.
 */
using UnityEngine;

public class SensitivityController : MenuController 
{
	public UIButton uibBack;
	public UITouchPad uitpScroller;
	public UIView uivScrollerPoint;
	public UITouchPad uitpJoystic;
	public UIView uivJoysticPoint;
	public Camera mainCamera;
	
	public MenuController mcSettings;
	
	private Vector3 lastVector;
	private readonly float BORDER = 75;
	
	private Timer timer;
	
	
	protected override void RegisterButtons ()
	{
		uitpJoystic.onTouchBegan += OnTouchBeganJoystic;
		uitpJoystic.onTouchEnded += OnTouchEndedJoystic;
		uitpJoystic.onTouchMoved += OnTouchMovedJoystic;
		
		uitpScroller.onTouchBegan += OnTouchBeganScroller;
		uitpScroller.onTouchEnded += OnTouchEndedScroller;
		uitpScroller.onTouchMoved += OnTouchMovedScroller;
		
		uibBack.onClicked += OnButtonClicked;
		
		// This is the inverse of the release mapping: sensitivity at interval.x puts the knob at
		// the left edge and interval.y puts it at the right edge. For example, interval (1,3) with
		// sensitivity 2 gives 0, the center.
		uivScrollerPoint.transform.localPosition = Vector3.right * (2 * (Control.current.sensitivity - Constants.current.sensitivityInterval.x) /
															(Constants.current.sensitivityInterval.y - Constants.current.sensitivityInterval.x) - 1) *
															uitpScroller.size.x / 2f + Vector3.back * 0.01f;
		
		timer = Timer.Create<ClockTimer>(gameObject);
		timer.OnTick += OnTimerTick;
	}
	
	protected override void UnRegisterButtons ()
	{
		uitpJoystic.onTouchBegan -= OnTouchBeganJoystic;
		uitpJoystic.onTouchEnded -= OnTouchEndedJoystic;
		uitpJoystic.onTouchMoved -= OnTouchMovedJoystic;
		
		uitpScroller.onTouchBegan -= OnTouchBeganScroller;
		uitpScroller.onTouchEnded -= OnTouchEndedScroller;
		uitpScroller.onTouchMoved -= OnTouchMovedScroller;
		
		uibBack.onClicked -= OnButtonClicked;
		
		// Recenters the knob and clears lastVector before leaving the menu.
		OnTouchEndedJoystic(uitpJoystic, Vector2.zero);
		
		timer.Stop();
	}
	
	private void OnButtonClicked(UIButton b)
	{
		SoundManager.playOnce(SoundManager.Clip.Click);
		DelegateControl(mcSettings);
	}
	
	private void OnTimerTick(Timer t, float deltaTime)
	{
		// The joystick vector is scaled by frame time so the turn rate follows elapsed time.
		// BORDER is passed through to Player.ChangeRotation.
		mainCamera.transform.rotation *= Player.ChangeRotation( mainCamera.transform.eulerAngles, lastVector * deltaTime, BORDER );
	}
	
	private void OnTouchBeganJoystic(UITouchPad tp, Vector2 vector)
	{
		lastVector = vector;
		// Components from -1 to 1 map to the pad's half-width, so 1 puts the knob at the pad's
		// edge.
		uivJoysticPoint.transform.localPosition = uitpJoystic.size.x * new Vector3(vector.x, vector.y, -0.002f) / 2;
	}
	
	private void OnTouchEndedJoystic(UITouchPad tp, Vector2 vector)
	{
		OnTouchBeganJoystic(tp, Vector2.zero);
	}
	
	private void OnTouchMovedJoystic(UITouchPad tp, Vector2 vector)
	{
		// Clamps the vector to the unit circle, so dragging outside the pad gives full deflection
		// and no more.
		if(vector.sqrMagnitude > 1)
		{
			vector = vector.normalized;
		}
		OnTouchBeganJoystic(tp, vector);
	}
	
	private void OnTouchBeganScroller(UITouchPad tp, Vector2 vector)
	{
		uivScrollerPoint.transform.localPosition = Vector3.right * vector.x * uitpScroller.size.x / 2 + Vector3.back * 0.05f;
	}
	
	private void OnTouchEndedScroller(UITouchPad tp, Vector2 vector)
	{
		if(vector.x > 1)
		{
			vector.x = 1;
		}
		else if(vector.x < -1)
		{
			vector.x = -1;
		}
		
		OnTouchBeganScroller(tp, vector);
		// Maps -1 to interval.x and 1 to interval.y. For example, interval (1,3) with x 0.5 gives
		// 1 + 1 * 1.5 = 2.5.
		Control.current.sensitivity = Constants.current.sensitivityInterval.x + (Constants.current.sensitivityInterval.y - Constants.current.sensitivityInterval.x) / 2 * (vector.x + 1);
	}
	
	private void OnTouchMovedScroller(UITouchPad tp, Vector2 vector)
	{
		// Only the release commits a sensitivity value; moving the finger just repositions the
		// knob.
		if(vector.x > 1)
		{
			vector.x = 1;
		}
		else if(vector.x < -1)
		{
			vector.x = -1;
		}
		
		OnTouchBeganScroller(tp, vector);
	}
}
