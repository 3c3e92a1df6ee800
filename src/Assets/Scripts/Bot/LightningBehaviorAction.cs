/*
 * Electric eel strike: plays a sound, spawns the lightning effect, switches the source to running
 * away from args[0], and damages every other fish within radius.
 */
using UnityEngine;

public class LightningBehaviorAction : TransitionBehaviorAction
{
	public float radius;
	public float nominalDemage;
	public GameObject lightning;
	
	public override void Action (Fish source, params object[] args)
	{
		var electricEel = source as Predator;
		
		SoundManager.playOnce (SoundManager.Clip.Lightning);
		Instantiate (lightning, electricEel.transform.position, electricEel.rotation);
		var sqrRadius = radius * radius;
		
		electricEel.moveStrategy.Stop ();
		electricEel.moveStrategy = new RunAwayStrategy (electricEel.rallyPointObj, (args [0] as IGameObject).go.transform, source.distance);
		
		if (null != Population.current) {
			foreach (var fish in Population.current.all) {
				if (fish == source) {
					continue;
				}
				var sqrDistance = (fish.go.transform.position - electricEel.transform.position).sqrMagnitude;
				if (sqrDistance < sqrRadius) {
					// Damage falls off as PI^(-d²/radius); with radius 10, a fish 5 away takes
					// about 0.057 of nominalDemage, and one at 0 takes all of it.
					fish.Hit (electricEel, nominalDemage * Mathf.Pow (Mathf.PI, -sqrDistance / radius));
				}
			}
		}
	}
}
