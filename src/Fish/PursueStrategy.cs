/*
 * Makes a fish chase a target by moving its rally point onto the target on every tick. When the
 * target gets too close relative to the jaw, the rally point is sent to the nearest zone point and
 * sweemOut is set. Once the rally point is reached, sweemOut is cleared.
 */
using UnityEngine;

public class PursueStrategy : FishMovementStrategy
{
	Transform target;
	Transform jaw;
	bool sweemOut;

	public PursueStrategy(RallyPoint rallyPoint, Transform jaw, Transform target) : base(rallyPoint)
	{
		this.jaw = jaw;
		this.target = target;
	}

	protected override void OnDelayEnded(Timer t, float deltaTime)
	{
		if(target == null)
			return;

		rallyPoint.position = target.position;

		if(sweemOut && rallyPoint.isNear())
		{
			sweemOut = false;
		}
		else if(SoClose())
		{
			sweemOut = true;
			rallyPoint.position = NearPlaceStrategy.NearestPointInZone(rallyPoint.ownerTransform.position);
		}
	}

	bool SoClose()
	{
		// Squared distances are compared. The target counts as too close when its distance is
		// below about 0.707 of the jaw's distance. For example, jaw 4 away (16, halved to 8) and
		// target 2.5 away (6.25) gives true, unless the rally point is near the jaw.
		return !rallyPoint.isNear(jaw.position) && (rallyPoint.ownerTransform.position - target.position).sqrMagnitude <
			(rallyPoint.ownerTransform.position - jaw.position).sqrMagnitude/2f;
	}
}
