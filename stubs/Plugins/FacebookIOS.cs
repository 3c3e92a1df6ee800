// Stand-in for the Facebook iOS plug-in: connecting with an app id lets wall posts through, and they are kept.
using System;
using System.Collections.Generic;

public class FacebookIOS
{
	public static List<Dictionary<string, string>> posts = new List<Dictionary<string, string>>();

	public Action<FacebookIOS> onPosted;
	public Action<FacebookIOS> onFailed;
	public Action<FacebookIOS> onCanceled;

	private bool connected;

	public static FacebookIOS Create()
	{
		return new FacebookIOS();
	}

	public void Connect(string appID)
	{
		connected = !string.IsNullOrEmpty(appID);
	}

	/// <summary>
	/// Stores the post instead of sending it, and fails at once if Connect got no app id.
	/// </summary>
	public void Post(string message, string name, string link, string picture, string caption, string description)
	{
		if (!connected)
		{
			if (onFailed != null)
				onFailed(this);
			return;
		}
		var post = new Dictionary<string, string>();
		post.Add("message", message);
		post.Add("name", name);
		post.Add("link", link);
		post.Add("picture", picture);
		post.Add("caption", caption);
		post.Add("description", description);
		posts.Add(post);
		if (onPosted != null)
			onPosted(this);
	}

	public void Close()
	{
		onPosted = onFailed = onCanceled = null;
	}
}
