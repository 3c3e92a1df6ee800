/*
 * Wraps text to a fixed width measured in characters. The width is the component's textWidth
 * divided by the text mesh's character size.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormaterProcessor : TextProcessor
{
	public float textWidth;

	protected override string Run(UITextView uitv, string text)
	{
		// For example, textWidth 10 with characterSize 0.5 allows 20 characters per line.
		return FormatText(text, Mathf.FloorToInt(textWidth / uitv.textMesh.characterSize));
	}

	string FormatText(string text, int maxLetersWidth)
	{
		var lineCounter = 0;
		var resultText = string.Empty;
		var words = new List<string>(text.Split(' '));

		for(int wordIndex = 0; wordIndex < words.Count; wordIndex++)
		{
			// A word that begins with a newline starts a fresh line count.
			if(words[wordIndex].IndexOf('\n') == 0)
				lineCounter = 0;

			// A newline inside a word splits it. The part from the newline onward becomes the next
			// word, which then resets the count on its own turn.
			if(words[wordIndex].IndexOf('\n') > 0)
			{
				var insertStr = words[wordIndex].Substring(words[wordIndex].IndexOf('\n'));

				if(wordIndex != words.Count - 1)
					words.Insert(wordIndex + 1, insertStr);
				else
					words.Add(insertStr);

				words[wordIndex] = words[wordIndex].Remove(words[wordIndex].IndexOf('\n'));
			}

			// This wraps before a word that would overflow. With a width of 10, "hello world"
			// gives "hello \nworld ", because "hello " counts 6 and 6 + 5 = 11.
			if(lineCounter + words[wordIndex].Length > maxLetersWidth && wordIndex != 0)
			{
				resultText += "\n";
				lineCounter = 0;
			}

			// A word longer than the width is cut where the current line ends, and the rest is
			// queued as the next word.
			if(words[wordIndex].Length > maxLetersWidth)
			{
				string rem = words[wordIndex].Substring(maxLetersWidth - lineCounter);

				if(wordIndex != words.Count - 1)
					words.Insert(wordIndex + 1, rem);
				else
					words.Add(rem);

				words[wordIndex] = words[wordIndex].Remove(maxLetersWidth - lineCounter);
			}

			// Every word, including the last, gets a trailing space, and that space counts toward
			// the line length.
			resultText += words[wordIndex] + " ";
			lineCounter += words[wordIndex].Length + 1;
		}

		return resultText;
	}
}
