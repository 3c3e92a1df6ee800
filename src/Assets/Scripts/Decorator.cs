/*
 * Runs a chain of menu actions: each Job runs, then the linked next decorator.
 */
using UnityEngine;

public abstract class Decorator : MonoBehaviour
{
	public Decorator decorator;
	
	protected abstract void Job(MenuController mc);
	
	
	public void Run(MenuController mc)
	{
		Job(mc);
		
		if(decorator != null)
		{
			decorator.Run(mc);
		}
	}
}
