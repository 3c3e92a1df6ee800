/*
 * Base tutorial step: subclasses start in Register, stop in UnRegister, and call taskCompleted to
 * raise TaskCompleted.
 */
using UnityEngine;

public class TutorialTask : MonoBehaviour {
	public string description;

	public event System.Action<TutorialTask> TaskCompleted;

	public virtual void Register () {
	}

	public virtual void UnRegister () {
	}

	protected void taskCompleted (TutorialTask step) {
		if(TaskCompleted != null) TaskCompleted(step);
	}
}
