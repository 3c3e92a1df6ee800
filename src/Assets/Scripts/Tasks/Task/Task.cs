/*
 * Runs the diver's fishing task. GenNextTask or unpacking builds a purpose of fish counts per prey
 * kind, and TaskInit prices it and starts a paused timer. Catches reported by the player
 * controller then advance the progress until every kind is met. Meeting the purpose pays the
 * reward plus a time bonus and raises taskIndex, up to 5; running out of time fails the task. Both
 * outcomes clear the purpose, so hasTask stays false until a new task is made. packing and
 * unpacking save and restore the index, the time left, and each kind's purpose and progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class Task : MonoBehaviour {
	private const int MAX_INDEX = 5;
	private const int MAX_KINDS = 3;

	public PlayerController pc;
	public float fishTime = 30;
	public float fishPrice = 25;

	protected SortedList<Fish.Type, int> taskPurpose;
	protected SortedList<Fish.Type, int> taskProgress;
	protected Timer timer;
	protected float time;
	protected float price;
	private float timeLeft;
	private int taskIndex = 1;
	private bool paused;

	public event System.Action<Task> NewTask;
	public event System.Action<Task> PurposeChanged;
	public event System.Action<Task> Updated;
	public event System.Action<Task> Completed;
	public event System.Action<Task> Failed;
	public event System.Action<bool> Paused;

	public SortedList<Fish.Type, int> purpose { get { return taskPurpose; } }
	public SortedList<Fish.Type, int> progress { get { return taskProgress; } }
	public int timeLimit { get { return Mathf.CeilToInt(timeLeft); } }
	public int taskIndexValue { get { return taskIndex; } }
	public int reward { get { return Mathf.RoundToInt(price); } }
	public int bonus { get; private set; }

	public bool hasTask {
		get { return taskPurpose != null && taskPurpose.Count > 0; }
	}

	public virtual bool hasAttempts {
		get { return false; }
	}

	public virtual int attemps {
		get { return 0; }
	}

	public bool pauseTask {
		get { return paused; }
		set {
			paused = value;
			timer.Pause(value);
			if(Paused != null) Paused(value);
		}
	}

	void Awake () {
		pc.CoughtFish += OnCoughtFish;
	}

	public virtual void GenNextTask () {
		Fish.Type[] fishes = LocationConfig.current.preys;
		int start = Random.Range(0, fishes.Length);
		taskPurpose = new SortedList<Fish.Type, int>();
		taskProgress = new SortedList<Fish.Type, int>();
		// The number of kinds is min(taskIndex, 3, prey count), taken from a random start with
		// wrapping. With 3 prey, index 2 and start 2, it picks prey 2 and then prey 0.
		for(int i = 0; i < Mathf.Min(taskIndex, MAX_KINDS, fishes.Length); i++) {
			Fish.Type type = fishes[(start + i) % fishes.Length];
			if(taskPurpose.ContainsKey(type)) continue;
			// Each kind needs taskIndex plus 0 to difficulty more fish, because the integer
			// Random.Range leaves out its upper bound.
			taskPurpose.Add(type, taskIndex + Random.Range(0, 1 + (int)Game.current.difficulty));
			taskProgress.Add(type, 0);
		}
		TaskInit();
		newTask();
	}

	protected virtual void CalcTimeAndPrice () {
		int count = 0;
		foreach(int n in taskPurpose.Values) count += n;
		// With 4 fish at difficulty 1, time is 4 * 30 * 0.8 = 96 s and price is 4 * 25 * 1.5 =
		// 150.
		time = count * fishTime * (1 - 0.2f * (int)Game.current.difficulty);
		price = count * fishPrice * (1 + 0.5f * (int)Game.current.difficulty);
	}

	protected void TaskInit () {
		CalcTimeAndPrice();
		bonus = 0;
		timer = Timer.Create<DummyTimer>(gameObject);
		timer.SetTime(time);
		timer.OnTick += OnTimerTick;
		timer.OnTimeIsUp += OnTimeIsUp;
		// A new task starts paused, and OnCoughtFish ignores catches until pauseTask is set false.
		pauseTask = true;
	}

	protected void newTask () {
		timeLeft = timer.timeValue;
		if(NewTask != null) NewTask(this);
		if(PurposeChanged != null) PurposeChanged(this);
	}

	protected void StopTimers () {
		timer.Stop();
		timer = null;
	}

	protected void ConfimBonus () {
		// The bonus is the share of the price matching the time left: a price of 150 with 48 of 96
		// s left gives 75.
		bonus = Mathf.RoundToInt(price * timeLeft / time);
		Burse.current.AddSomeMoney(reward + bonus);
	}

	protected virtual void complete () {
		pauseTask = true;
		StopTimers();
		ConfimBonus();
		taskPurpose.Clear();
	}

	protected virtual void fail () {
		pauseTask = true;
		StopTimers();
		taskPurpose.Clear();
	}

	void OnCoughtFish (Fish fish) {
		// A fish is ignored if its kind is not in the purpose or that kind's count is already met.
		if(!hasTask || pauseTask || !taskPurpose.ContainsKey(fish.type) || taskProgress[fish.type] >= taskPurpose[fish.type]) return;
		taskProgress[fish.type]++;
		if(Updated != null) Updated(this);
		foreach(Fish.Type type in taskPurpose.Keys) {
			if(taskProgress[type] < taskPurpose[type]) return;
		}
		complete();
		if(Completed != null) Completed(this);
		if(taskIndex < MAX_INDEX) taskIndex++;
	}

	void OnTimerTick (Timer t, float deltaTime) {
		int last = timeLimit;
		// Updated fires only when the rounded-up seconds drop: going from 9.2 to 8.9 moves
		// timeLimit from 10 to 9.
		timeLeft = Mathf.Max(0, timeLeft - deltaTime);
		if(timeLimit < last && Updated != null) Updated(this);
	}

	void OnTimeIsUp (Timer t) {
		timeLeft = 0;
		fail();
		if(Failed != null) Failed(this);
	}

	public string packing () {
		// The layout is the index and the time left, then one entry per kind holding type, purpose
		// and progress, with sub-separators between entries and separators inside them.
		string data = taskIndex + Constants.subSeporator + timeLeft;
		if(hasTask) {
			foreach(Fish.Type type in taskPurpose.Keys) {
				data += Constants.subSeporator + (int)type + Constants.seporator + taskPurpose[type] + Constants.seporator + taskProgress[type];
			}
		}
		return data;
	}

	public virtual void unpacking (string data) {
		string[] items = data.Split(Constants.subSeporator[0]);
		taskIndex = int.Parse(items[0]);
		taskPurpose = new SortedList<Fish.Type, int>();
		taskProgress = new SortedList<Fish.Type, int>();
		// Entries start at 2 because item 0 is the index and item 1 is the time left.
		for(int i = 2; i < items.Length; i++) {
			string[] item = items[i].Split(Constants.seporator[0]);
			taskPurpose.Add((Fish.Type)int.Parse(item[0]), int.Parse(item[1]));
			taskProgress.Add((Fish.Type)int.Parse(item[0]), int.Parse(item[2]));
		}
		// A save with no kinds leaves the task empty, with no timer made.
		if(!hasTask) return;
		TaskInit();
		// Only the timer gets the saved time left; time keeps the freshly computed full value, so
		// the bonus ratio is taken against it.
		timer.SetTime(float.Parse(items[1]));
		newTask();
	}
}
