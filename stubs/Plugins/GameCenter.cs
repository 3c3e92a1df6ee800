// Stand-in for the GameCenter plug-in: always available, the local player signs in, reports and shown screens are kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope { AllTime }

public class GameCenterManager : MonoBehaviour
{
	public delegate void GameCenterEventHandler();
	public delegate void GameCenterErrorEventHandler(string error);

	public static event GameCenterEventHandler playerAuthenticated;
	public static event Action<string> reportAchievementFinished;
#pragma warning disable 67 // off the device these never come
	public static event GameCenterErrorEventHandler playerFailedToAuthenticate;
	public static event Action<string> reportScoreFinished;
	public static event Action<string> reportScoreFailed;
	public static event Action<string> resetAchievementsFailed;
#pragma warning restore 67

	internal static void OnPlayerAuthenticated()
	{
		if (playerAuthenticated != null)
			playerAuthenticated();
	}

	internal static void OnAchievementReported(string id)
	{
		if (reportAchievementFinished != null)
			reportAchievementFinished(id);
	}
}

public static class GameCenterBinding
{
	public static Dictionary<string, float> achievements = new Dictionary<string, float>();
	public static List<string> shownLeaderboards = new List<string>();
	public static int achievementsShown;

	private static bool authenticated;

	/// <summary>
	/// Always true in this stub, where the real binding reports whether the device supports Game
	/// Center.
	/// </summary>
	public static bool isGameCenterAvailable()
	{
		return true;
	}

	public static bool isPlayerAuthenticated()
	{
		return authenticated;
	}

	/// <summary>
	/// Signs in at once and raises playerAuthenticated synchronously, with no Game Center dialog.
	/// </summary>
	public static void authenticateLocalPlayer()
	{
		authenticated = true;
		GameCenterManager.OnPlayerAuthenticated();
	}

	public static void showLeaderboardWithTimeScopeAndCategory(GameCenterLeaderboardTimeScope timeScope, string category)
	{
		shownLeaderboards.Add(category);
	}

	public static void reportAchievement(string identifier, float percentComplete)
	{
		achievements[identifier] = percentComplete;
		GameCenterManager.OnAchievementReported(identifier);
	}

	public static void showAchievements()
	{
		achievementsShown++;
	}
}
