/*
 * Blends in a straight line between the first and last points given to Init.
 */
using UnityEngine;

public class LinearInterp : IMoveInterp
{
	Vector3 from;
	Vector3 to;

	public LinearInterp()
	{
		
	}

	public bool Init(params Vector3[] points)
	{
		if(points.Length < 2)
			return false;

		from = points[0];
		// Middle points are ignored. Fewer than two points make Init return false and leave both
		// ends unchanged.
		to = points[points.Length - 1];

		return true;
	}

	public Vector3 PathInterpolation(float t)
	{
		return Vector3.Lerp(from, to, t);
	}
}
