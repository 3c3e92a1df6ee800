public static class Utils
{
	// moves from towards to by step, never past it
	public static float Lerp(float from, float to, float step)
	{
		// Lerp(1, 5, 3) gives 4, then 5; it stops at to.
		if(from < to)
			return from + step < to ? from + step : to;

		return from - step > to ? from - step : to;
	}
}
