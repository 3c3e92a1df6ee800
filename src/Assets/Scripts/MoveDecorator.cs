/*
 * Before handing control to the next menu, moves a driven object along the path configured for
 * that target menu, or hands control over at once when no path is configured. Awake builds the
 * menu-to-path lookup from the serialized pairs. When a move starts, Job subscribes to the
 * driver's stop event, which delegates control and then removes both handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveDecorator : Decorator 
{
	[SerializeField] public Data[] pathes;
	public GODriver goDrimer;
	public float delay = 0.25f;	
	
	private MenuController mcCurrent;
	
	Dictionary<MenuController, ElementPath> dictinary = new Dictionary<MenuController, ElementPath>();
	
	
	
	private void Awake()
	{
		// A menu controller that appears twice in pathes makes Dictionary.Add throw.
		foreach(Data pair in	pathes)
		{dictinary.Add(pair.mc, pair.ePath);}
	}
	
	protected override void Job (MenuController mc)
	{
		mcCurrent = mc;
		
		if(dictinary.ContainsKey(mcCurrent.delegateController))
		{RegisterMove(goDrimer); goDrimer.MoveToPoint(dictinary[mcCurrent.delegateController], delay);}
		else
		{DelegateControl(goDrimer);}
	}

	#region logic
	private void DelegateControl(GODriver driver)
	{
		mcCurrent.delegateController.GetDelegateControl(mcCurrent);
	}
	
	
	private void RegisterMove(GODriver driver)
	{
		driver.MoveStoped += DelegateControl;
		driver.MoveStoped += UnregisterMove;
	}
	
	private void UnregisterMove(GODriver driver)
	{
		driver.MoveStoped -= DelegateControl;
		driver.MoveStoped -= UnregisterMove;
	}
	#endregion
	
	
	[System.Serializable]
	public class Data
	{
		public MenuController mc;
		public ElementPath ePath;
	}
	
}
