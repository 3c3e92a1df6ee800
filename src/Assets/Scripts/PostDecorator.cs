/*
 * Posts the current result through a publisher and reports success or failure back to a posting
 * controller, which waits meanwhile; other controllers are ignored.
 */
using UnityEngine;

public class PostDecorator : Decorator 
{
	private PostingController mcPostingController;
	
	public Publisher publisher;
	
	
	protected override void Job (MenuController mc)
	{	
		if( !(mc is PostingController) )
		{return;}
		
		mcPostingController = mc as PostingController;
		
		mcPostingController.Wait();
		
		RegisterPublisher(publisher);
	
		publisher.PostResult(Statistic.current.result);
	}
	
	private void RegisterPublisher(Publisher p)
	{
		p.onFailed += OnFailed;
		p.onFailed += UnregisterPublisher;
		
		p.onPosted += OnPosted;
		p.onPosted += UnregisterPublisher;
	}
	
	/// <summary>
	/// Called on either outcome, this removes every handler so later events from the publisher no
	/// longer reach this decorator.
	/// </summary>
	private void UnregisterPublisher(Publisher p)
	{
		p.onFailed -= OnFailed;
		p.onFailed -= UnregisterPublisher;
		
		p.onPosted -= OnPosted;
		p.onPosted -= UnregisterPublisher;
	}
	
	private void OnPosted (Publisher p)
	{
		mcPostingController.Posted();
	}

	private void OnFailed(Publisher p)
	{
		mcPostingController.Failed();
	}
}
