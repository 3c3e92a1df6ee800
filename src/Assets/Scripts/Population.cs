/*
 * Tracks the scene's fish in three pools (additional, prey and predator), each keyed by fish type
 * name, and serves them as ordered or flat arrays. Awake registers the single instance, hooks task
 * events and files the fish placed in the scene. Start reads LocationConfig, creates lists for the
 * configured types, spawns the configured counts, then adds the Player marker to the priority
 * lists. Fish placed in the scene are just removed from their pool when they die. Spawned fish are
 * replaced in place by a new fish of the same type, except Dino. The priority lists set the order
 * of the typed queries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Population : MonoBehaviour {
	public Player playerOne;
	public SpawnerController fishSpawner;
	public Additional[] initAdditional;
	public Prey[] initPrey;
	public Predator[] initPredators;

	private Dictionary<string, IList<Prey>> sortedPreyPool;
	private Dictionary<string, IList<Predator>> sortedPredatorPool;
	private Dictionary<string, IList<Additional>> sortedAdditionalPool;

	private IList<Fish.Type>	preyPreority;
	private IList<Fish.Type>	predatorPreority;
	private IList<Fish.Type>	additionalrPreority;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so current is null before Awake and after the object
	/// is destroyed.
	/// </summary>
	private static Population population;

	public static Population current {
		get {
			return population;
		}
	}

	public IPrey[] preys {
		get {
			// The order follows preyPreority. The player takes the Player marker's slot unless it
			// is in a safe place.
			return GetIFishes<IPrey, Prey>(preyPreority, sortedPreyPool, GetPlayer()).ToArray();
		}
	}

	public IPredator[] predators {
		get {
			return GetIFishes<IPredator, Predator>(predatorPreority, sortedPredatorPool, GetPlayer()).ToArray();
		}
	}

	public Fish[] fishes {
		get {
			List<Fish> list = new List<Fish>(GetFishes<Additional, Fish>(sortedAdditionalPool));
			list.AddRange(GetFishes<Prey, Fish>(sortedPreyPool));
			list.AddRange(GetFishes<Predator, Fish>(sortedPredatorPool));
			return list.ToArray();
		}
	}

	public IDamageable[] all {
		get {
			List<IDamageable> list = GetIFishes<IDamageable, Predator>(predatorPreority, sortedPredatorPool, GetPlayer());
			// Only the predator pass is given the player; the prey and additional passes get null,
			// so the player appears at most once.
			list.AddRange(GetIFishes<IDamageable, Prey>(preyPreority, sortedPreyPool, null));
			list.AddRange(GetIFishes<IDamageable, Additional>(additionalrPreority, sortedAdditionalPool, null));
			return list.ToArray();
		}
	}

	public Prey[] preyFishes {
		get {
			return GetFishesFast<Prey>(sortedPreyPool).ToArray();
		}
	}

	public Predator[] predatorFishes {
		get {
			return GetFishesFast<Predator>(sortedPredatorPool).ToArray();
		}
	}

	public Fish[] visibleFish {
		get {
			List<Fish> list = GetRenderFish<Additional>(sortedAdditionalPool);
			list.AddRange(GetRenderFish<Prey>(sortedPreyPool));
			list.AddRange(GetRenderFish<Predator>(sortedPredatorPool));
			return list.ToArray();
		}
	}

	/// <summary>
	/// This is the live prey priority list itself, which includes the Player marker after Start.
	/// </summary>
	public IList<Fish.Type> taskFishes {
		get {
			return preyPreority;
		}
	}

	void Awake() {
		Population.population = this;

		Task mTask = (Task)FindObjectOfType(typeof(Task));
		if(mTask != null) {
			mTask.NewTask += ChangePreyPreority;
			mTask.PurposeChanged += ChangePreyPreority;
		}

		sortedAdditionalPool = new Dictionary<string, IList<Additional>>();
		foreach(Additional f in initAdditional) {
			string type = f.type.ToString();
			if(!sortedAdditionalPool.ContainsKey(type)) {
				sortedAdditionalPool.Add(type, new List<Additional>());
			}
			sortedAdditionalPool[type].Add(f);
			f.Died += OnInitFishDead;
		}

		sortedPreyPool = new Dictionary<string, IList<Prey>>();
		foreach(Prey f in initPrey) {
			string type = f.type.ToString();
			if(!sortedPreyPool.ContainsKey(type)) {
				sortedPreyPool.Add(type, new List<Prey>());
			}
			sortedPreyPool[type].Add(f);
			f.Died += OnInitFishDead;
		}

		sortedPredatorPool = new Dictionary<string, IList<Predator>>();
		foreach(Predator f in initPredators) {
			string type = f.type.ToString();
			if(!sortedPredatorPool.ContainsKey(type)) {
				sortedPredatorPool.Add(type, new List<Predator>());
			}
			sortedPredatorPool[type].Add(f);
			f.Died += OnInitFishDead;
		}
	}

	private void Start() {
		LocationConfig lc = LocationConfig.current;

		additionalrPreority = new List<Fish.Type>(lc.additionals);
		preyPreority = new List<Fish.Type>(lc.preys);
		predatorPreority = new List<Fish.Type>(lc.predators);

		foreach(Fish.Type type in additionalrPreority) {
			if(!sortedAdditionalPool.ContainsKey(type.ToString())) {
				sortedAdditionalPool.Add(type.ToString(), new List<Additional>());
			}
		}

		foreach(Fish.Type type in preyPreority) {
			if(!sortedPreyPool.ContainsKey(type.ToString())) {
				sortedPreyPool.Add(type.ToString(), new List<Prey>());
			}
		}

		foreach(Fish.Type type in predatorPreority) {
			if(!sortedPredatorPool.ContainsKey(type.ToString())) {
				sortedPredatorPool.Add(type.ToString(), new List<Predator>());
			}
		}

		SpawnFishes<Additional>(sortedAdditionalPool,	additionalrPreority,	lc.additionalsCount);
		SpawnFishes<Prey>(sortedPreyPool, preyPreority, lc.preysCount);
		SpawnFishes<Predator>(sortedPredatorPool, predatorPreority, lc.predatorsCount);

		// The marker is added after spawning so the round-robin spawn never picks Player. It goes
		// last for prey and first for predators.
		preyPreority.Add(Fish.Type.Player);
		predatorPreority.Insert(0, Fish.Type.Player);
	}

	void OnDestroy() {
		Population.population = null;
	}

	private void ChangePreyPreority(Task t) {
		preyPreority = new List<Fish.Type>();
		preyPreority.Add(Fish.Type.Player);

		IList<Fish.Type> keys =  t.purpose.Keys;
		foreach(Fish.Type type in LocationConfig.current.preys) {
			if(keys.IndexOf(type) >= 0) {
				// Types named in the task move to the front in reverse config order. For example,
				// preys [A,B,C] with task keys {A,C} gives [C,A,Player,B].
				preyPreority.Insert(0, type);
			} else {
				preyPreority.Add(type);
			}
		}
	}

	private void OnInitFishDead(Fish fish) {
		fish.Died -= OnInitFishDead;
		// Any fish that is neither Prey nor Predator is treated as Additional.
		if(fish is Prey) {
			sortedPreyPool[fish.type.ToString()].Remove(fish as Prey);
		} else if(fish is Predator) {
			sortedPredatorPool[fish.type.ToString()].Remove(fish as Predator);
		} else {
			sortedAdditionalPool[fish.type.ToString()].Remove(fish as Additional);
		}
	}

	private void OnFishDied(Fish fish) {
		fish.Died -= OnFishDied;

		Fish newFish = null;
		if(fish.type == Fish.Type.Dino) {
			// A dead Dino removes the whole Dino list from the predator pool and gets no
			// replacement.
			sortedPredatorPool.Remove(Fish.Type.Dino.ToString());
			return;
		}
		string type = fish.type.ToString();
		if(fish is Prey) {
			Prey f = fishSpawner.SpawnObject((int)fish.type).GetComponent<Prey>();
			// The new fish takes the dead fish's slot, so pool size and order stay the same.
			sortedPreyPool[type][sortedPreyPool[type].IndexOf(fish as Prey)] = f;
			newFish = f;
		} else if(fish is Predator) {
			Predator f = fishSpawner.SpawnObject((int)fish.type).GetComponent<Predator>();
			sortedPredatorPool[type][sortedPredatorPool[type].IndexOf(fish as Predator)] = f;
			newFish = f;
		} else if(fish is Additional) {
			Additional f = fishSpawner.SpawnObject((int)fish.type).GetComponent<Additional>();
			sortedAdditionalPool[type][sortedAdditionalPool[type].IndexOf(fish as Additional)] = f;
			newFish = f;
		}
		if(newFish != null) {
			newFish.Died += OnFishDied;
			newFish.transform.parent = this.transform;
		}
	}

	private Player GetPlayer() {
		// Returning null makes the typed queries skip the Player marker.
		return SafePlace.isPlayerInSafe ? null : this.playerOne;
	}

	private void SpawnFishes<T>(IDictionary<string, IList<T>> pool, IList<Fish.Type> types, int count) where T : Fish {
		for(int i = 0; i < count; i++) {
			// Types are used round-robin: count 5 over [A,B] spawns A,B,A,B,A. An empty type list
			// with a positive count throws DivideByZeroException.
			T fish = fishSpawner.SpawnObject((int)types[i % types.Count]).GetComponent<T>();
			// This relies on Start having created a list for every configured type.
			pool[types[i % types.Count].ToString()].Add(fish);
			fish.transform.parent = this.transform;
			fish.Died += OnFishDied;
		}
	}

	private List<Fish> GetRenderFish<T>(Dictionary<string, IList<T>> pool) where T: Fish {
		List<Fish> result = new List<Fish>();
		foreach(string key in pool.Keys) {
			foreach(T f in pool[key]) {
				if(f.isVisible) {
					result.Add(f);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Types with no pool entry are skipped, and the Player marker yields the player only when
	/// player is non-null.
	/// </summary>
	private List<T> GetIFishes<T, C>(IList<Fish.Type> sorter, Dictionary<string, IList<C>> sortedFish, T player) where C : T {
		List<T> result = new List<T>();
		foreach(Fish.Type type in sorter) {
			if(type == Fish.Type.Player) {
				if(player != null) {
					result.Add(player);
				}
				continue;
			}

			string typeS = type.ToString();
			if(sortedFish.ContainsKey(typeS)) {
				foreach(C f in sortedFish[typeS]) {
					result.Add(f);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Results follow dictionary enumeration order, not any priority list.
	/// </summary>
	private List<C> GetFishes<T, C>(Dictionary<string, IList<T>> sortedFish) where T : C {
		List<C> result = new List<C>();
		foreach(string key in sortedFish.Keys) {
			foreach(T f in sortedFish[key]) {
				result.Add(f);
			}
		}
		return result;
	}

	private List<T> GetFishesFast<T>(Dictionary<string, IList<T>> sortedFish) {
		List<T> result = new List<T>();
		foreach(string key in sortedFish.Keys) {
			result.AddRange(sortedFish[key]);
		}
		return result;
	}
}
