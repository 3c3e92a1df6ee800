/*
 * Base class for fish movement strategies that steer a rally point. The constructor adds a
 * FixedTimer to the rally point owner's GameObject, whose ticks call OnDelayEnded each physics
 * step. Stop removes that timer.
 */
using UnityEngine;

public abstract class FishMovementStrategy
{
	protected RallyPoint rallyPoint;
	Timer timer;

	public FishMovementStrategy(RallyPoint rallyPoint)
	{
		this.rallyPoint = rallyPoint;

		timer = Timer.Create<FixedTimer>(rallyPoint.ownerTransform.gameObject);
		timer.OnTick += OnDelayEnded;
	}

	public virtual void Stop()
	{
		timer.Stop();
	}

	protected abstract void OnDelayEnded(Timer t, float deltaTime);
}
