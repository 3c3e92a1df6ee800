/*
 * Saves and restores the control scheme around the tutorial through one static field shared by
 * every instance. A useSave step records the current type when it is unregistered. A useLoad step
 * puts the recorded type back when it is registered and when the tutorial finishes.
 */
using UnityEngine;

public class RememberControl : TutorialTask {
	public Tutorial tutorial;

	public bool useSave;
	public bool useLoad;

	private static Control.Type control;

	private void Awake () {
		// Each instance's Awake overwrites the shared value with the current type, so a load that
		// comes before any save restores this type.
		control = Control.current.type;
		tutorial.Finished += OnTutorialCompleted;
	}

	public override void Register () {
		base.Register ();
		if(useLoad && Control.current.type != control) Control.current.type = control;
	}

	public override void UnRegister () {
		base.UnRegister ();
		if(useSave) control = Control.current.type;
	}

	public void OnTutorialCompleted (Tutorial t) {
		if(useLoad && Control.current.type != control) Control.current.type = control;
	}

}
