/*
 * Publishes locally stored achievements that are not yet published, one at a time, through the
 * publisher's leaderboard. Job copies the unpublished ids into a queue, subscribes to the
 * leaderboard's four result events and sends the first id. Each success or failure callback drops
 * the head of the queue and sends the next id, then unsubscribes once the queue is empty. Only one
 * request is outstanding at a time, so each callback stands for exactly one sent id.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchivementDecorator : Decorator 
{
	[SerializeField]
	private LocalLeaderboard leaderboard;
	[SerializeField]
	private LeaderboardPublisher publisher;

	
	private LinkedList<string> achievementQueue;
	
	private void Awake()
	{
		leaderboard = CreatableSingleton.Create<LocalLeaderboard>();
		publisher = CreatableSingleton.Create<LeaderboardPublisher>();
	}
	
	
	protected override void Job (MenuController mc)
	{
		achievementQueue = new LinkedList<string>(leaderboard.UnPublishedAchievements());
		
		if(achievementQueue.Count == 0)
		{return;}
		
		RegisterLeaderboard(publisher.leaderboard);
		UnlockOrUpdate(achievementQueue.First.Value);
	}


	
	#region publihser registration
	private void RegisterLeaderboard(Leaderboard l)
	{
		l.onUnlocked += OnUnlocked;
		l.onUnlockFailed += OnUnlockedFailed;
		l.onUpdated += OnUpdated;
		l.onUpdateFailed += OnUpdatedFailed;
	}
	
	private void UnregisterLeaderboard(Leaderboard l)
	{
		l.onUnlocked -= OnUnlocked;
		l.onUnlockFailed -= OnUnlockedFailed;
		l.onUpdated -= OnUpdated;
		l.onUpdateFailed -= OnUpdatedFailed;
	}
	#endregion
	
	
	#region Leaderboard registration
	private void OnUpdated(Leaderboard l, string id, float progress)
	{
		if( PrepareReport(id) )
		{
			UnlockOrUpdate( achievementQueue.First.Value );
		}
		else
		{
			UnregisterLeaderboard(l);
		}
	}
	
	private void OnUnlocked(Leaderboard l, string id)
	{
		if( PrepareReport(id) )
		{
			UnlockOrUpdate( achievementQueue.First.Value );
		}
		else
		{
			UnregisterLeaderboard(l);
		}
	}
	
	private void OnUpdatedFailed(Leaderboard l, string id, float progress)
	{
		// A failed progress update is handled like a failed unlock: the id is dropped without
		// being marked published.
		OnUnlockedFailed(l, id);
	}
	
	private void OnUnlockedFailed(Leaderboard l, string id)
	{
		achievementQueue.RemoveFirst();
		
		if(achievementQueue.Count > 0)
		{UnlockOrUpdate( achievementQueue.First.Value );}
		else
		{UnregisterLeaderboard(l);}
	}
	
	private bool PrepareReport(string id)
	{
		// Only fully unlocked achievements (status 1) are marked published here. A partial
		// progress update is reported, but the id is not marked.
		if(leaderboard.GetAchievementStatus(id) == 1)
		{
			leaderboard.SetPublished(id);
		}
		
		achievementQueue.RemoveFirst();
		
		// Returns false when the queue has just emptied, which tells the caller to unsubscribe
		// instead of sending another id.
		return (achievementQueue.Count == 0) ? false : true;
	}
	#endregion
	
	private void UnlockOrUpdate(string id)
	{
		float status = leaderboard.GetAchievementStatus(id);
		
		// A status of exactly 1 is sent as an unlock. Any other value is sent as progress; for
		// example, 0.5 is reported as AchievementUpdate(id, 0.5).
		if(status == 1)
		{
			publisher.leaderboard.AchievementUnlock(id);
		}
		else
		{
			publisher.leaderboard.AchievementUpdate(id, status);
		}
	}
}
