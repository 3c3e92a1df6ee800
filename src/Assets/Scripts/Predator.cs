/*
 * A fish that chases and bites damageable targets. Attack stores the target, sets a boost and
 * tells IPrey targets they are hunted. Bite clears the boost; if the target's object still exists,
 * it plays the attack animation, deals damage and raises Bited. LoseTarget raises Lose with the
 * old target. Both Bite and LoseTarget then clear the target.
 */
using System;
using UnityEngine;

public class Predator : Fish, IDamageable, IPredator, IWatcher {
	private static readonly float PREDATOR_BOOST = 10f;

	public static readonly string AttackClip = "Attack";

	public Transform jaw;
	public Collider boundCollider;
	public IDamageable target;
	public float damage = 50f;

	public event Action<IDamageable> Bited;
	public event Action<Predator,IDamageable> Lose;

	protected override float angle {
		get {
			return isBoost ? 2.8f : 1.8f; 
		}
	}

	public override bool isNear(Vector3 point) {
		return this.boundCollider.bounds.Contains(point);
	}

	public override bool CanSee(Transform point) {
		// This compares squared distance from the jaw with vision, so vision acts as a squared
		// range.
		return (jaw.position - point.position).sqrMagnitude < vision;
	}

	protected override float DifficultyRatio() {
		// Easy scales by 0.9, Normal by 1 and Hard by 1.1; any other value gives 1.
		switch(Game.current.difficulty) {
		case Game.Difficulty.Easy:
			return .9f;
		case Game.Difficulty.Normal:
			return 1f;
		case Game.Difficulty.Hard:
			return 1.1f;
		}

		return 1f;
	}

	public void Attack(IDamageable prey) {
		this.target = prey;
		this.boost = PREDATOR_BOOST;

		if(target is IPrey) {
			SetScarry(prey as IPrey);
		}
	}

	public void Bite() {
		boost = 0f;
		if(target != null && target.go != null) {
			PlayAnimAttack();
			target.Hit(this, damage);

			if(Bited != null) {
				Bited(target);
			}
		}
		SetTargetNull();
	}

	public void LoseTarget() {
		if(Lose != null) {
			Lose(this, target);
		}
		SetTargetNull();
	}

	public void SetTargetNull() {
		this.target = null;
	}

	private void SetScarry(IPrey prey) {
		if(prey != null) {
			prey.Scarry(this);
		}
	}

	protected void PlayAnimAttack() {
		Animation anim = base.anim;
		anim.wrapMode = WrapMode.Once;
		anim.Play(AttackClip);

		FixedTimer time = Timer.Create<FixedTimer>(this.gameObject);
		time.SetTime(anim[AttackClip].length);
		// Once the attack clip's length has passed, the timer stops itself and swimming resumes.
		time.OnTimeIsUp += delegate(Timer t) {
			t.Stop();
			this.PlayAnimSwim();
		};
	}
}
