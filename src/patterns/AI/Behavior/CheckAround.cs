/// <summary>
/// Each Job raises Saw for the first object in the supplied list that the watcher can see, then
/// stops looking.
/// </summary>
public class CheckAround<T> : CheckBehavior<T> where T : IGameObject
{
	IWatcher watcher;

	public CheckAround(IWatcher watcher, GetAroundObjects getArounfObjects) : base(getArounfObjects)
	{
		this.watcher = watcher;
	}

	public override void Job()
	{
		foreach(var o in getArounfObjects())
		{
			if(watcher.CanSee(o.go.transform))
			{
				See(o);
				break;
			}
		}
	}
}
