/*
 * A task to kill the one Dino predator. Start takes the Dino from the population, keeping the last
 * match. GenNextTask sets a goal of one Dino kill, runs its timer on the player's current air and
 * unpauses. complete and fail both pause, stop the timers and clear the goal, but only completion
 * confirms the bonus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DinoTask : Task {
	private Predator dino;

	public float dinoPrice = 500;

	public override bool hasAttempts {
		get {
			return true;
		}
	}
	
	public override int attemps {
		get {
			// Shots still needed, rounded up: 250 health against 100 damage gives 2.5, so 3. This
			// reads dino, which Start sets.
			return Mathf.CeilToInt(dino.healthValue/pc.pCurrent.damageValue);
		}
	}

	void Start () {
		foreach (Predator p in Population.current.predatorFishes) {
			if (p.type == Fish.Type.Dino) { dino = p; }
		}
	}

		public override void GenNextTask ()
		{

				taskPurpose = new SortedList<Fish.Type, int> { { Fish.Type.Dino, 1 } };
				taskProgress = new SortedList<Fish.Type, int> { 
						{ Fish.Type.Dino, 0 }
				};
				TaskInit ();
				// The timer is set after TaskInit from the air the player has left, not from
				// MAX_AIR.
				timer.SetTime (pc.pCurrent.airValue);
				newTask ();
				pauseTask = false;
		}

	protected override void CalcTimeAndPrice(){
		time = pc.pCurrent.MAX_AIR;
		price = dinoPrice;
	}
	
	protected override void complete () {		
		pauseTask = true;
		StopTimers();
		ConfimBonus();
		taskPurpose.Clear();		
	}

	protected override void fail () {
		pauseTask = true;
		StopTimers();
		taskPurpose.Clear();
	}
	
	public override void unpacking (string data) {
		base.unpacking(data);
		// A restored task that still has a goal resumes running.
		if(hasTask) pauseTask = false; 
	}
	
	private int CalculateShots () {
		// Gives 0 when either the player or the Dino is absent.
		if(Player.current == null || dino == null) return 0;
		return (int)Mathf.Ceil(dino.healthValue/Player.current.damageValue);
	}
	
}
