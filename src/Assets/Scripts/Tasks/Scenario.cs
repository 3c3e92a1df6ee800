/*
 * Runs the level's task loop and its tutorial. Awake hooks the task's events and arms a timer
 * which, after SUCCESS_DELAY, starts either the tutorial or the first task, based on
 * Level.current.param and the saved tutorial flag. For Resume the timer is stopped and Start loads
 * the saved data instead. A completed or failed task schedules the next task after its own delay.
 * save and load keep the difficulty and the task's packed state in one PlayerPrefs string, with
 * the difficulty first and the separator between them.
 */
using UnityEngine;

public class Scenario : MonoBehaviour, Storage {
	private const string SCENARIO = "Scenario";
	private const string seporator = "&";
	public Task task;
	public Tutorial tutorial;
	private Timer tutorialTimer;

	private readonly float SUCCESS_DELAY = 4f;
	private readonly float FAIL_DELAY = 6f;
	public float startTickSoundTime = 10;

	public static bool tutorialComplete {
		// A missing key reads as false, so the tutorial is offered until the setter stores "True".
		get { return PlayerPrefs.HasKey("Tutorial") ? bool.Parse(PlayerPrefs.GetString("Tutorial")) : false; }
		set { PlayerPrefs.SetString ("Tutorial", value.ToString ()); }
	}
	
	void Awake () {
		if(task != null) {
			task.Updated += OnTaskUpdated;
			task.Failed += OnTaskFailed;
			task.Completed += OnTaskCompleted;
		}
		
		FixedTimer timer = Timer.Create<FixedTimer> (gameObject);
		timer.SetTime (SUCCESS_DELAY);
		// Level and Localization share one branch; only an unfinished tutorial on a Lagoon level
		// switches to the tutorial.
		switch(Level.current.param) {
			case Level.Param.Level:					
			case Level.Param.Localization:
				if(!tutorialComplete && Level.current.type == Level.Type.Lagoon) {
					Level.current.param = Level.Param.Tutorial;
					timer.OnTimeIsUp += delegate {
						timer.Stop();
						InitTutorial();
					};									
				}else {
					timer.OnTimeIsUp += delegate {
						timer.Stop();
						InitTask ();
					};					
				}			
				break;
			case Level.Param.Tutorial:
				timer.OnTimeIsUp += delegate {
					timer.Stop();
					InitTutorial();
				};								
				break;
			case Level.Param.Resume:
				// On Resume nothing starts by itself; the saved state comes from DataStorage.load
				// in Start.
				timer.Stop();
				break;
		}
	}

	void Start () {
		// Loading happens in Start, after the Awake setup of the objects that are present when the
		// scene loads.
		if(Level.current.param == Level.Param.Resume) DataStorage.load ();
	}	
	
	private void InitTask () {
		if(task != null) task.GenNextTask ();
	}
	
	private void InitTutorial () {
		tutorial.Finished += OnTutorialEnded;
		tutorialTimer = Timer.Create<FixedTimer>(gameObject);
		// Air is refilled on every tick, so the player cannot run out of air during the tutorial;
		// OnTutorialEnded stops this timer.
		tutorialTimer.OnTick += delegate {
			Player.current.airValue = Player.current.MAX_AIR;
		};
		tutorial.StartTutorial ();
	}
	
	void OnTaskCompleted (Task t) {
		// Each completion creates a fresh timer, and the handler stops it so the next task is
		// generated once per timer.
		FixedTimer timer = Timer.Create<FixedTimer> (gameObject);
		timer.SetTime (SUCCESS_DELAY);
		timer.OnTimeIsUp += delegate {
			timer.Stop();
			InitTask ();
		};				
	}

	void OnTaskFailed (Task t) {
		FixedTimer timer = Timer.Create<FixedTimer> (gameObject);
		timer.SetTime (FAIL_DELAY);
		timer.OnTimeIsUp += delegate {
			timer.Stop();
			InitTask ();
		};		
	} 

	void OnTaskUpdated(Task t) {
		// The tick sound plays on each update while the time is under the threshold: with
		// startTickSoundTime 10, a timeLimit of 9.5 ticks and 10 does not.
		if(t.timeLimit < startTickSoundTime)SoundManager.playOnce (SoundManager.Clip.ClockTick);
	}

	void OnTutorialEnded (Tutorial t) {
		// The tutorial's statistics are cleared and param goes back to Level, and OnTaskFailed
		// schedules the first real task after FAIL_DELAY.
		Statistic.current.Clear ();
		Level.current.param = Level.Param.Level;
		tutorialTimer.Stop();
		tutorial.Finished -= OnTutorialEnded;
		if(Player.current != null) Player.current.Restore();
		OnTaskFailed (task);
		tutorialComplete = true;
		Player.current.healthValue = Player.current.MAX_HEALTH;
		Player.current.airValue = Player.current.MAX_AIR;
	}

	public void save () {
		// For difficulty 2 and packed task "abc" the stored string is "2&abc"; without a task it
		// is "2&".
		string data = 
			((int)Game.current.difficulty).ToString () + seporator +
			(task == null ? string.Empty : task.packing ());
		PlayerPrefs.SetString(SCENARIO, data);
	}

	public void load () {
		if(PlayerPrefs.HasKey (SCENARIO)) {
			string data = PlayerPrefs.GetString (SCENARIO);
			// The difficulty is the text before the first separator, and everything after it goes
			// to unpacking, so the task data may itself contain the separator.
			Game.current.difficulty = (Game.Difficulty)(int.Parse (data.Substring (0, data.IndexOf (seporator))));
			if(task == null) return;
			task.unpacking (data.Substring (data.IndexOf (seporator) + seporator.Length));
			// If the restored task has no active goal, the next task is scheduled as if one had
			// just been completed.
			if(!task.hasTask) OnTaskCompleted (task);
		}
	}

}
