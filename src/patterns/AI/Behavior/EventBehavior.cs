/*
 * Polls a condition delegate on each Job and raises EventHappened whenever it returns true.
 */
using System;

public class EventBehavior : IBehavior
{
	public delegate bool EventChecker();

	EventChecker eventCheker;

	public event Action EventHappened;

	public EventBehavior(EventChecker eventCheker)
	{
		this.eventCheker = eventCheker;
	}

	public void Job()
	{
		// The checker runs on every Job, even when nothing is subscribed.
		if(eventCheker() && EventHappened != null)
			EventHappened();
	}
}
