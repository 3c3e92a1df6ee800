/*
 * Timer variants that differ only in the Unity update callback they tick from and in how they
 * measure frame delta.
 */
using UnityEngine;

public class FixedTimer : Timer
{
	void FixedUpdate()
	{
		UpdateTimer();
	}

	protected override float CalculateDelta()
	{
		return Time.fixedDeltaTime;
	}
}

public class DummyTimer : Timer
{
	void Update()
	{				
		// Frames with zero deltaTime, such as while paused, produce no tick.
		if(Time.deltaTime != 0f) // go to game
			UpdateTimer();
	}

	protected override float CalculateDelta()
	{
		return Time.timeScale == 0f ? 0 : Time.deltaTime;
	}
}

public class LateTimer : Timer
{
	void LateUpdate()
	{
		UpdateTimer();
	}

	protected override float CalculateDelta()
	{
		// A zero timeScale gives zero delta, which UpdateTimer treats as no tick.
		return Time.timeScale == 0f ? 0 : Time.deltaTime;
	}
}

public class ClockTimer : Timer
{
	float deltaTime;
	float lastTime;
	long frameCounter;

	/// <summary>
	/// Real time keeps advancing while timeScale is 0, so this timer still runs when the game is
	/// paused.
	/// </summary>
	void Start()
	{
		lastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		UpdateTimer();
	}

	protected override float CalculateDelta()
	{
		// The delta is computed once per frame and cached. UpdateTimer reads it several times in
		// one update, and each read must give the same value.
		if(frameCounter != Time.frameCount)
		{
			var prevTime = lastTime;
			lastTime = Time.realtimeSinceStartup;
			deltaTime = lastTime - prevTime;
			frameCounter = Time.frameCount;
		}

		return deltaTime;
	}
}

public class LateClockTimer : ClockTimer
{
	/// <summary>
	/// An empty Update replaces the inherited one, so ticks come only from LateUpdate.
	/// </summary>
	void Update(){} // silence!

	void LateUpdate()
	{
		if(Time.deltaTime != 0f) // go to game
			UpdateTimer();
	}
}
