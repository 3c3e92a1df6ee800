/*
 * A quad UI element with a size and a texture rect that tests touch rays against itself; Contains
 * also needs the object active and its renderer enabled.
 */
using UnityEngine;

public class UIView : UIElement
{
	public Vector2 size;
	public Rect uv;

	public Renderer meshRenderer
	{
		get { return renderer != null ? renderer : gameObject.AddComponent<MeshRenderer>(); }
	}

	public bool Contains(Ray ray)
	{
		Vector2 point = PointOf(ray);
		return gameObject.active && meshRenderer.enabled && Mathf.Abs(point.x) <= 1 && Mathf.Abs(point.y) <= 1;
	}

	// where the ray crosses the quad's plane, -1..1 on each axis inside the quad
	protected Vector2 PointOf(Ray ray)
	{
		Vector3 origin = transform.InverseTransformPoint(ray.origin);
		Vector3 direction = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
		// Slides along the ray to local z = 0. Dividing by half the size then maps a point at
		// local x = size.x / 2 to 1.
		Vector3 point = origin - direction * (origin.z / direction.z);
		return new Vector2(2 * point.x / size.x, 2 * point.y / size.y);
	}
}
