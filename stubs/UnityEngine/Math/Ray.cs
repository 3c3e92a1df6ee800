// Stand-in for Unity's engine: Ray
namespace UnityEngine
{
	public partial struct Ray
	{
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		/// <summary>
		/// origin cannot be set here, unlike Unity's Ray.
		/// </summary>
		public Vector3 origin { get; }
		public Vector3 direction { get { return dir; } }

		public Vector3 GetPoint(float distance) { return origin + dir * distance; }

		public override string ToString() { return "Origin: " + origin + ", Dir: " + dir; }
	}
}
