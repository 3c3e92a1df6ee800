// Stand-in for the Inneractive ad SDK: a banner that keeps its position, size and shown state and draws nothing.
using UnityEngine;

public class Inneractive : MonoBehaviour
{
	public enum AdOrientation { LANDSCAPE }
	public enum AdPosition { TOP, BOTTOM, LEFT, RIGHT, CENTER }

	public AdOrientation orientation;
	public AdPosition position;
	public int width;
	public int height;
	public bool show;

	public static Inneractive Create(AdOrientation orientation, AdPosition position, int width, int height)
	{
		Inneractive ad = new GameObject("Inneractive").AddComponent<Inneractive>();
		ad.orientation = orientation;
		ad.position = position;
		ad.SetSize(width, height);
		return ad;
	}

	public void SetSize(int width, int height)
	{
		this.width = width;
		this.height = height;
	}
}
