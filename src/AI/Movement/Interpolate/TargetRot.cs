/*
 * Blends the object's current forward vector toward a stored target vector by t.
 */
using UnityEngine;

public class TargetRotInterp : IMoveInterp
{
	Transform obj;
	Vector3 target;

	public TargetRotInterp(Transform p)
	{
		obj = p;
	}

	public bool Init(params Vector3[] points)
	{
		// Init needs at least one point; only the first is kept as the target.
		if(points == null || points.Length == 0)
			return false;

		target = points[0];

		return true;
	}

	public Vector3 PathInterpolation(float t)
	{
		return Vector3.Lerp(obj.forward, target, t);
	}
}
