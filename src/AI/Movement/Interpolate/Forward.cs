/*
 * Gives a point t units ahead of the object along its current forward direction; Init ignores any
 * points.
 */
using UnityEngine;

public class ForwardInterp : IMoveInterp
{
	Transform obj;

	public ForwardInterp(Transform obj)
	{
		this.obj = obj;
	}

	public bool Init(params Vector3[] points)
	{
		return true;
	}

	public virtual Vector3 PathInterpolation(float t)
	{
		return obj.position + obj.forward * t;
	}
}
