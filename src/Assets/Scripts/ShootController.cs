/*
 * Menu active while a spear is in flight. Entering it hides the listed objects, disables the
 * player and fires. A miss returns control to the parent at once; a hit returns it after a short
 * timer. Leaving the menu restores the hidden objects.
 */
using UnityEngine;

public class ShootController : MenuController 
{
	public Player player;
	
	public static readonly float PREDATOR_DELAY = 0.2f;
	public static readonly float PREY_DELAY = 1.5f;

	
	public GameObject[] hideOnShoot;
	
	
	
	
	protected override void RegisterButtons ()
	{
		player.speargun.spear.SpearMissed += OnSpearMissed;
		player.speargun.spear.SpearHit += OnSpearHit;
		
		foreach(GameObject go in hideOnShoot)
		{go.SetActiveRecursively(false);}
		
		player.disable = true;
		player.speargun.shot();
	}
	
	protected override void UnRegisterButtons ()
	{
		player.speargun.spear.SpearMissed -= OnSpearMissed;
		player.speargun.spear.SpearHit -= OnSpearHit;
		
		foreach(GameObject go in hideOnShoot)
		{go.SetActiveRecursively(true);}
	}
	
	private void OnSpearHit (IDamageable target)
	{
		Statistic.current.spearsHit++;
		
		DummyTimer time = Timer.Create<DummyTimer>();
		// A predator target waits PREDATOR_DELAY; any other target waits PREY_DELAY.
		time.SetTime( (target is IPredator) ? PREDATOR_DELAY : PREY_DELAY);
		
		time.OnTimeIsUp += (Timer t)=>{t.Stop(); DelegateControlToParent(); };
	}
	
	private void OnSpearMissed ()
	{
		DelegateControlToParent();
	}
	
	private void DelegateControlToParent()
	{
		// Reloads and re-enables the player before leaving, so this happens on both hit and miss.
		player.speargun.reload();
		player.disable = false;
		DelegateControl(mcParent);
	}
}
