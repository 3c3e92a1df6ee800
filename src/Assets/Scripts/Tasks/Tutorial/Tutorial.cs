/*
 * Runs an ordered array of tutorial steps. Each step is hooked and registered in turn. Its
 * completion event increments taskIndexValue, which unhooks and unregisters the current step
 * before registering the next one. Moving past the last step raises Finished in place of
 * registering a step.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public TutorialTask[] task;
	private int taskIndex;

	public TutorialTask currentTask { 
		get { return task[taskIndex]; }
	}

	public int taskIndexValue {
		get { return taskIndex; }
		set { 
			task[taskIndex].TaskCompleted -= TaskCompleted;			
			task[taskIndex].UnRegister();
			// A negative value becomes 0; a value past the end of the array finishes the tutorial.
			taskIndex = value < 0 ? 0 : value; 
			SetNewTask ();
		}
	}

	public event System.Action<Tutorial> Started;
	public event System.Action<Tutorial> Finished;
	public event System.Action<Tutorial> NewTask;

	public void StartTutorial () {
		if(Started != null) Started(this);
		SetNewTask ();
	}

	void TaskCompleted (TutorialTask tt) { 
		taskIndexValue ++;
	}
	
	void SetNewTask () {
		if(taskIndex > task.Length - 1) {
			if(Finished != null) Finished(this);
		} else {
			task[taskIndex].TaskCompleted += TaskCompleted;
			task[taskIndex].Register ();
			if(NewTask != null) NewTask(this);
		}		
	}
}
