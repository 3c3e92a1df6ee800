/*
 * A swim step that forces a control type and attaches an arrow to go. The arrow points along a
 * direction fixed at Register, made by rotating go's forward by angle. The step completes once go
 * faces within error degrees of that direction.
 */
using UnityEngine;

public class SwimTutorial : TutorialTask {
	public Quaternion angle;
	private Arrow currentArrow;
	public Transform go;
	public Arrow arrow;
	public Control.Type control;
	private Vector3 direction;
	private Timer timer;

	public float error = 40f;

    void OnTimerTick(Timer t, float deltaTime) {
        currentArrow.arrow.transform.forward = direction;
        // With error 40, being 30 degrees off completes the step and 45 degrees does not; the
        // check runs on every tick.
        if (Vector3.Angle(direction, go.forward) < error) taskCompleted(this);
    }

	public override void Register () {
		base.Register ();
		currentArrow = (Arrow)GameObject.Instantiate(arrow);
		currentArrow.transform.parent = go;
		currentArrow.transform.localPosition = Vector3.zero;
		currentArrow.transform.localEulerAngles = Vector3.zero;
		// The direction is computed once, so later turns of go do not move the target.
		direction = (angle * go.forward).normalized;
		if(Control.current.type != control) Control.current.type = control;
		timer = Timer.Create<FixedTimer>(gameObject);
		timer.OnTick += OnTimerTick;
		
	}

	public override void UnRegister () {
		base.UnRegister ();
		timer.Stop();
		Destroy(currentArrow.gameObject);
	}
}
