/*
 * Gives a position along a path through up to four points, for a parameter t that runs from 0 to
 * 1. Init picks the formula from the number of points and keeps a copy of them. PathInterpolation
 * then applies that formula to the copy. There are three formulas: a straight blend, a quadratic
 * Bezier, and a four-point cubic with a hand-written polynomial. Init must succeed before
 * PathInterpolation returns anything other than zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BezierCurvesInterp : IMoveInterp
{
	delegate Vector3 BezierCurves(IList<Vector3> pts, float t);

	List<Vector3> path;

	BezierCurves bezierCurves;

	public BezierCurvesInterp()
	{

	}

	public bool Init(params Vector3[] points)
	{
		if(points == null)
			return false;

		// Fewer than three points select the straight blend. More than four points return false
		// before anything is assigned, so any earlier path and formula stay in place.
		if(points.Length < 3)
		{
			bezierCurves = BezierCurves2;
		}
		else if(points.Length == 3)
		{
			bezierCurves = BezierCurves3;
		}
		else if(points.Length == 4)
		{
			bezierCurves = BezierCurves4;
		}
		else
		{
			return false;
		}

		path = new List<Vector3>(points);

		return true;
	}

	public Vector3 PathInterpolation(float t)
	{
		// Before any successful Init no formula is set, so every t gives Vector3.zero.
		if(bezierCurves == null)
			return Vector3.zero;

		return bezierCurves(path, t);
	}

	//точка должна быть в центре (4 точки которые проходит дуга)
	public static Vector3 BezierCurves4(IList<Vector3> pts, float t)
	{
		if(pts.Count < 4)
			return pts[0];

		var seg = pts.Count - 3;
		
		// With 4 points seg is 1, so index is 0 for every t from 0 to 1 and u equals t. The Min
		// keeps t = 1 from pushing index past the last segment.
		var index = Mathf.Min(Mathf.FloorToInt(t * seg), seg-1);
		var u = t * seg - index;

		Vector3 p0 = pts[index+1];		
		Vector3 p1 = pts[index];
		Vector3 p2 = pts[index + 3];
		Vector3 p3 = pts[index + 2];
		
		// At u = 0 this reduces to p1, which is pts[index]. At u = 1 it reduces to p2, which is
		// pts[index+3]. With four points the curve therefore starts at pts[0] and ends at pts[3].
		var result =
			 
			0.5F * (( -p0 + 3F * p1 - 3F * p2 + p3) * (u * u * u)
			
			+ ( 2F * p0 - 5F * p1 + 4F * p2 - p3) * (u * u)
			
			+ (-p0 + p2) * u
			
			+ 2F * p1);
		
		return result;
	}

	//точка должна быть конечной (3 точки которые проходит дуга)
	public static Vector3 BezierCurves3(IList<Vector3> pts, float t)
	{
		if(pts.Count < 3)
			return pts[0];

		// The endpoints pts[0] and pts[2] are hit at t = 0 and t = 1. At t = 0.5 the weights are
		// 0.25, 0.5 and 0.25, so pts[1] only pulls the curve toward itself.
		float omt = 1 - t;
		
		return omt * omt * pts[0]
		+ 2 * omt * t * pts[1]
		+ t * t * pts[2];
	}

	public static Vector3 BezierCurves2(IList<Vector3> pts, float t)
	{
		if(pts.Count < 2)
			return pts[0];

		return Vector3.Lerp(pts[0], pts[1], t);
	}
}
