/*
 * Base timer whose subclasses choose the Unity callback and delta. Each nonzero-delta update
 * raises OnTick. When a period is set, the countdown raises OnTimeIsUp and restarts, repeating
 * indefinitely.
 */
using System;
using UnityEngine;

public abstract class Timer : MonoBehaviour
{
	public const string TimerName = "Timer";

	public event Action<Timer, float> OnTick;

	public event Action<Timer> OnTimeIsUp;

	float timeCounter = 0;
	float time = 0;

	static GameObject timer;

	float deltaTimeValue{ get { return CalculateDelta(); } }

	public float timeValue{ get { return this.time; } }

	/// <summary>
	/// This is 0 right after SetTime and climbs toward 1 as the countdown runs out.
	/// </summary>
	public float rate{ get { return Mathf.Clamp(1 - timeCounter / time, 0f, 1f); } }

	public static T Create<T>() where T : Timer
	{
		if(timer == null)
			timer = new GameObject(TimerName);

		return timer.AddComponent<T>();
	}

	public static T Create<T>(GameObject go) where T : Timer
	{
		return go.AddComponent<T>();
	}

	public void SetTime(float time)
	{
		timeCounter = time;
		this.time = time;
	}

	public void Pause(bool pause)
	{
		// A disabled component gets no Unity update calls, so ticking stops.
		enabled = !pause;
	}

	public void Stop()
	{
		// When this check matches, the whole GameObject is destroyed; otherwise only this
		// component is, leaving others on it.
		if(timer != null && timer.GetInstanceID() == GetInstanceID()) // if similar
			Destroy(gameObject);
		else
			Destroy(this);
	}

	protected abstract float CalculateDelta();

	protected void UpdateTimer()
	{
		if(deltaTimeValue == 0f)
			return;

		if(OnTick != null)
			OnTick(this, deltaTimeValue);

		// With no period set (time 0), the timer only ticks and never fires OnTimeIsUp.
		if(time == 0f)
			return;

		timeCounter -= deltaTimeValue;

		if(timeCounter <= 0f)
		{
			if(OnTimeIsUp != null)
				OnTimeIsUp(this);

			// The countdown resets to the full period, and any overshoot is dropped. For example,
			// period 2 with delta 0.5 fires every fourth tick.
			timeCounter = time;
		}
	}
}
