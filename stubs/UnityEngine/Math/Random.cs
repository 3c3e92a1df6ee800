// Stand-in for Unity's engine: Random
namespace UnityEngine
{
	public static partial class Random
	{
		static int s = System.Environment.TickCount;
		static System.Random r = new System.Random(s);

		public static int seed { get { return s; } set { s = value; r = new System.Random(value); } }

		public static float value { get { return r.Next(0x1000001) / (float)0x1000000; } }

		public static int Range(int min, int max)
		{
			return min == max ? min : min < max ? r.Next(min, max) : r.Next(max + 1, min + 1);
		}

		public static float Range(float min, float max) { return min + (max - min) * value; }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1);
				return v;
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				Vector2 v;
				do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1);
				return v;
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				Vector3 v;
				do v = insideUnitSphere; while (v.sqrMagnitude < 1e-4f);
				return v.normalized;
			}
		}

		public static Quaternion rotation
		{
			get
			{
				float u1 = value, u2 = value * 2 * Mathf.PI, u3 = value * 2 * Mathf.PI;
				float a = Mathf.Sqrt(1 - u1), b = Mathf.Sqrt(u1);
				return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
			}
		}
	}
}
