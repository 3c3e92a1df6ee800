/*
 * Blends the owner's forward direction toward the rally point's forward direction by t, with no
 * path needed.
 */
using UnityEngine;

public class RallyPointRotInterp : IMoveInterp
{
	RallyPoint rallyPoint;

	public RallyPointRotInterp(RallyPoint rallyPoint)
	{
		this.rallyPoint = rallyPoint;
	}

	public bool Init(params Vector3[] path)
	{
		return true;
	}

	public Vector3 PathInterpolation(float t)
	{
		// Every call first runs lookAt and then inverse on the rally point, before its forward
		// vector is read.
		rallyPoint.lookAt();
		rallyPoint.inverse();

		return Vector3.Lerp(rallyPoint.ownerTransform.forward, rallyPoint.forward, t);
	}
}
