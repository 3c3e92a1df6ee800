using UnityEngine;

public class CircleFormat : MonoBehaviour
{
	public string text;
	public float radius = 1;
	public float step = 10;

	// one glyph per character, centred on the top of the circle, running clockwise
	public void Run()
	{
		for(int i = 0; i < text.Length; i++)
		{
			float angle = (i - (text.Length - 1) / 2f) * step;
			UIElement glyph = UITextDictionary.current.GetElement(text[i].ToString());
			glyph.transform.parent = transform;
			glyph.transform.localPosition = new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad), 0) * radius;
			glyph.transform.localEulerAngles = new Vector3(0, 0, -angle);
			glyph.show = true;
		}
	}
}
