/*
 * Takes control points through Init, then gives a path position for parameter t.
 */
using UnityEngine;

public interface IMoveInterp
{
    bool Init(params Vector3[] points);
    Vector3 PathInterpolation(float t);
}
