/*
 * A tutorial step that takes 20 health from the player and attaches an arrow to go. On each timer
 * tick the arrow points at a MedKit in the scene. The step completes on a health change that does
 * not lower health, for example healing. UnRegister stops the timer, unhooks the health event and
 * destroys the arrow.
 */
using UnityEngine;

public class FindObjectTutorial : TutorialTask {
	public Transform go;
	public Arrow arrow;
	public string systemType;
	private Transform target;
	private Arrow currentArrow;
	private Timer timer;	
	private float playerHealth;

	public override void Register () {
		base.Register ();
		target = ((MedKit)GameObject.FindObjectOfType (typeof(MedKit))).GetComponent<Transform>();
		currentArrow = (Arrow)GameObject.Instantiate(arrow);
		Player.current.healthValue -= 20;
		// The baseline is taken after the damage, and the handler is hooked after it, so the drop
		// itself is never counted: 100 falls to 80, and healing back to 100 completes the step.
		playerHealth = Player.current.healthValue;
		Player.current.HealthChanged += OnPlayerHealthChanged;
		currentArrow.transform.parent = go;
		currentArrow.transform.localPosition = Vector3.zero;
		currentArrow.transform.localEulerAngles = Vector3.zero;
		timer = Timer.Create<FixedTimer>(gameObject);
		timer.OnTick += delegate(Timer t, float deltaTime) {
			currentArrow.arrow.transform.forward = (target.position - go.position).normalized;
		};
	}

	void OnPlayerHealthChanged (float health) {
		// A zero baseline never completes the step, and each change becomes the new baseline, so
		// taking damage lowers the bar.
		if(health >= playerHealth && playerHealth != 0) taskCompleted(this);
		playerHealth = health;
	}

	public override void UnRegister () {
		base.UnRegister ();
		timer.Stop ();
		Player.current.HealthChanged -= OnPlayerHealthChanged;
		Destroy (currentArrow.gameObject);
	}

}
