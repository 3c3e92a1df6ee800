// Stand-in for Unity's engine: Random
namespace UnityEngine
{
	public static partial class Random
	{
		static System.Random r = new System.Random(System.Environment.TickCount);

		/// <summary>
		/// Unlike Unity, the seed cannot be read back.
		/// </summary>
		public static int seed { set { r = new System.Random(value); } }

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
	}
}
