// Stand-in for the Facebook Android plug-in: login with an app id succeeds and wall posts are kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookAndroid : MonoBehaviour
{
	public enum MethodField { message, picture, link, name, caption, description }
	public enum WritePermission { publish_actions, manage_friendlists }
	public enum UserReadPermission { user_friends }

	public static List<Dictionary<string, string>> posts = new List<Dictionary<string, string>>();

	public event Action<FacebookAndroid> onLoginSuccess;
	public event Action<FacebookAndroid> onLoginFailed;

	/// <summary>
	/// Answers at once with no login dialog, unlike the real plug-in; any non-empty app id
	/// succeeds.
	/// </summary>
	public bool Login(string appId, string[] permissions)
	{
		Action<FacebookAndroid> answer = string.IsNullOrEmpty(appId) ? onLoginFailed : onLoginSuccess;
		if (answer != null)
			answer(this);
		return true;
	}

	public bool Post(Dictionary<string, string> parameters)
	{
		posts.Add(new Dictionary<string, string>(parameters));
		return true;
	}
}
