/*
 * Uploads locally stored results one at a time through the leaderboard publisher. Job copies the
 * stored results into a queue, subscribes to the publisher's events and posts the first result.
 * After each posted or failed callback, the head is dropped and the next result is posted, and the
 * handlers are unsubscribed when none remain. Only posted results are deleted locally, by
 * location, so failed ones stay stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynchronizeDecorator : Decorator 
{
	[SerializeField]
	private LocalLeaderboard 		leaderboard;
	[SerializeField]
	private Publisher 				publisher;
	
	private LinkedList<Statistic.Result> resultQueue;
	
	
	private void Awake()
	{
		leaderboard = CreatableSingleton.Create<LocalLeaderboard>();
		publisher = CreatableSingleton.Create<LeaderboardPublisher>();
	}
	
	protected override void Job (MenuController mc)
	{
		Debug.Log("SynchronizeDecorator::Job");
		Debug.Log("SynchronizeDecorator::Job::leaderboard.ResultsCount() == " + leaderboard.ResultsCount());
		if(leaderboard.ResultsCount() == 0)
		{return;}
		
		resultQueue = new LinkedList<Statistic.Result>(leaderboard.GetResults());
			
		RegisterPublisher(publisher);
		publisher.PostResult(resultQueue.First.Value);
		
	}
	
	private void RegisterPublisher(Publisher p)
	{
		p.onPosted += OnPosted;
		p.onFailed += OnFailed;
	}
	
	private void UnregisterPublisher(Publisher p)
	{
		p.onPosted -= OnPosted;
		p.onFailed -= OnFailed;
	}
	
	private void OnPosted(Publisher p)
	{
		Debug.Log("SynchronizeDecorator::OnPosted");
		
		// The result is deleted before the head is removed, because the location is read from the
		// head.
		leaderboard.DeleteResult(resultQueue.First.Value.location);
		resultQueue.RemoveFirst();
		
		if(resultQueue.Count > 0)
		{
			publisher.PostResult(resultQueue.First.Value);
		}
		else
		{
			UnregisterPublisher(p);
		}
	}
	
	private void OnFailed(Publisher p)
	{
		Debug.Log("SynchronizeDecorator::OnFailed");
		
		resultQueue.RemoveFirst();
		
		if(resultQueue.Count > 0)
		{publisher.PostResult(resultQueue.First.Value);}
		else
		{UnregisterPublisher(p);}
	}
	
	
}
