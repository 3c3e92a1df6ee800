// Stand-in for the GREE platform SDK: sign-in, leaderboards and achievements kept in memory for the host to read.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gree
{
	public interface IAchievement
	{
	}

	public class User
	{
		public string userName;
	}

	public static class Authorizer
	{
		public static void Login(Action<User> callback)
		{
			// Calls back at once with a fixed user named Player instead of signing in.
			callback(new User { userName = "Player" });
		}
	}

	public class AchievementDescription
	{
		public string title;
		public Texture image;

		public void LoadIcon(Action<bool> callback)
		{
			// Reports success without loading anything, so image stays null.
			callback(true);
		}
	}

	public class Achievement : IAchievement
	{
		public static List<Achievement> all = new List<Achievement>();
		public static List<Achievement> reported = new List<Achievement>();

		public string id { get; private set; }
		public double percentCompleted { get; set; }
		public AchievementDescription achievementDescription { get; private set; }

		public Achievement(string id, string title)
		{
			this.id = id;
			achievementDescription = new AchievementDescription { title = title };
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(all.ToArray());
		}

		public void ReportProgress(Action<bool> callback)
		{
			bool online = NetworkErrorDialog.IsConnectedToInternet();
			if(online)
				reported.Add(this);
			callback(online);
		}
	}

	public class Score
	{
		public static List<Score> reported = new List<Score>();

		public string leaderboardID;
		public long value;

		public Score(string leaderboardID, long value)
		{
			this.leaderboardID = leaderboardID;
			this.value = value;
		}

		public void ReportScore(Action<bool> callback)
		{
			bool online = NetworkErrorDialog.IsConnectedToInternet();
			if(online)
				reported.Add(this);
			callback(online);
		}
	}

	public static class Dashboard
	{
		public static List<Hashtable> launched = new List<Hashtable>();

		public static void Launch(Hashtable param)
		{
			launched.Add(param);
		}
	}

	public static class NetworkErrorDialog
	{
		public static int timesShown;

		public static bool IsConnectedToInternet()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void Show()
		{
			timesShown++;
		}
	}
}
