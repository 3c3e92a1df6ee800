/*
 * A text element on a TextMesh, added if missing. Setting text keeps the raw value and shows it
 * through textProcessor when there is one, and Start shows stringID if nothing was set before.
 */
using UnityEngine;

public class UITextView : UIElement
{
	public string stringID;
	public TextProcessor textProcessor;
	string id;

	public TextMesh textMesh
	{
		get
		{
			TextMesh tm = GetComponent<TextMesh>();
			return tm != null ? tm : gameObject.AddComponent<TextMesh>();
		}
	}

	public string text
	{
		get { return id ?? stringID; }
		set
		{
			id = value;
			textMesh.text = textProcessor != null ? textProcessor.ProcessText(this, value) : value;
		}
	}

	void Start()
	{
		if(id == null && !string.IsNullOrEmpty(stringID))
			text = stringID;
	}
}
