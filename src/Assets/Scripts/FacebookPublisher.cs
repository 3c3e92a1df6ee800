/*
 * Publishes a game result to Facebook through a platform adapter that OnCreate makes: the Android
 * adapter on Android, the iOS adapter otherwise. Each PostResult subscribes the result handlers,
 * builds a parameter map from the configured Facebook params, fills in the message and posts.
 * Success or failure is passed on to Publisher listeners, and the handlers then detach themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class FacebookPublisher : Publisher {
	private Facebook facebook;

	protected override void OnCreate() {
		if(RuntimeAppInfo.current.platform == RuntimePlatform.Android) {
			facebook = Create<FacebookAndroidAdapter>();
		} else {
			facebook = Create<FacebookIOSAdapter>();
		}
	}

	public override void PostResult(Statistic.Result result) {
		Register(facebook);

		Constants.FacebookMethodsPairStringParams[] excuteParams = Constants.current.facebookParams;
		Dictionary<string, string> dictionaryExcuteParams = new Dictionary<string, string>();
		foreach(Constants.FacebookMethodsPairStringParams p in excuteParams) {
			// Keys come from the configured params, so a repeated key makes Dictionary.Add throw
			// ArgumentException.
			dictionaryExcuteParams.Add(p.key.ToString(), p.data);
		}

		string key = Facebook.MethodField.message.ToString();
		if(dictionaryExcuteParams.ContainsKey(key)) {
			// The configured message is used as a format string, with {0} taking result.count and
			// {1} taking result.weight.
			dictionaryExcuteParams[key] = string.Format(dictionaryExcuteParams[key], result.count, result.weight);
		}
		
		facebook.Post(dictionaryExcuteParams);
	}

	private void OnPosted(Facebook fb) {
		NotifyPosted();
	}

	private void OnFailed(Facebook fb) {
		NotifyFailed();
	}

	private void Register(Facebook fb) {
		fb.onPosted += OnPosted;
		fb.onPosted += Unregister;
		fb.onFailed += OnFailed;
		fb.onFailed += Unregister;
	}

	private void Unregister(Facebook fb) {
		fb.onPosted -= OnPosted;
		fb.onPosted -= Unregister;
		fb.onFailed -= OnFailed;
		fb.onFailed -= Unregister;
	}
}
