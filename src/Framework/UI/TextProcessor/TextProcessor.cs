/*
 * A chain of text processors. Each runs its own step, then hands the output to the next linked
 * processor.
 */
using UnityEngine;

public abstract class TextProcessor : MonoBehaviour
{
	public TextProcessor textProcessor;

	protected abstract string Run(UITextView uitv, string text);

	public string ProcessText(UITextView uitv, string text)
	{
		if(textProcessor == null)
			return Run(uitv, text);

		// This processor's Run happens first, and its output is what the next processor receives.
		return textProcessor.ProcessText(uitv, Run(uitv, text));
	}
}
