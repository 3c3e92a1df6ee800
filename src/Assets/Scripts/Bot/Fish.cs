/*
 * Base class for every bot fish, holding its health, size, speed, rally point and list of
 * behaviors. onAwake sets up the rally point, the two interpolators and the behavior list that the
 * timer callbacks use later. Start creates a move timer and a behavior timer. Each move tick turns
 * the fish toward its rally point and moves it forward. Each behavior tick counts down boost and
 * runs every behavior's Job. Hit lowers health and raises GetHit; at zero health die plays the
 * agony clip, removes all timers, raises Died and destroys the object after a delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public abstract class Fish : AObject, IControllable, IDamageable, IGameObject, IWatcher, IMovable
{
	/// <summary>
	/// While the fish is off-screen, the counter lets checks 0 to 3 return early, so behaviors run
	/// only on every fifth behavior tick.
	/// </summary>
	protected readonly int DELAY = 4;
	
	public static readonly int TYPES = 21;
	public static readonly string AgonyClip = "Agony";
	public static readonly string SwimClip = "Swim";
	
	public Type type;
	public GameObject blood;
	public float ratio;
	public float fishSize;
	public float distance = 40.0f;
	public float nominalSpeed = 0.0f;
	public float maxHealth;
	public string information;
	public FishMovementStrategy moveStrategy;
	public IList<IBehavior> behaviors;
	
	protected float boost = 0.0f;
	protected float health;
	int counter = 0;
	
	IMoveInterp moveInterp;
	IMoveInterp moveRotInterp;
	
	SkinnedMeshRenderer fishRenderer;
	
	RallyPoint rallyPoint;
	
	Timer moveTimer;
	Timer behaviorTimer;
	
	public event System.Action<Fish, IPredator> GetHit;
	public event System.Action<Fish> Died;
	
	protected Fish ()
	{
	}
	
	public RallyPoint rallyPointObj {
		get {
			return rallyPoint;
		}
	}
	
	/// <summary>
	/// Squared so CanSee can compare it with sqrMagnitude; distance 40 on Hard gives 1600 * 1.2 =
	/// 1920, a radius of about 43.8.
	/// </summary>
	protected virtual float vision {
		get {
			return distance * distance * DifficultyRatio ();
		}
	}
	
	public string description {
		get {
			return information;
		}
	}
	
	public static Type[] preys {
		get {
            var e = new System.Collections.ArrayList(new Type[] {
                Type.Grouper,
                Type.RedSnapper,
                Type.YellowFinTuna,
                Type.Amberjack,
                Type.Barracuda,
                Type.DolphinFish,
                Type.HogFish,
                Type.KingMackerel,
                Type.BlueMarlin,
                Type.JimboPerch,
                Type.Walleye,
                Type.NorthenPike
            });
			return (Type[])e.ToArray(typeof(Type));
		}
	}
	
	public static Type[] predators {
		get {
			return new Type[] {
				Type.WhiteShark,
				Type.JellyFish,
				Type.ElectricEel,
				Type.LionFish
			};
		}
	}
	
	public static Type[] additionals {
		get {
			return new Type[] {
				Type.Octopus, 
				Type.MantaRay,
				Type.Penguin,
				Type.Seal
			};
		}
	}

	/// <summary>
	/// Concatenates preys, predators and additionals in that order; Dino and Player appear in none
	/// of them.
	/// </summary>
	public static Type[] types {
		get {
			var e = new System.Collections.ArrayList (preys);
			e.AddRange (predators);
			e.AddRange (additionals);
			return (Type[])e.ToArray (typeof(Type));
		}
	}
	
	public enum Type
	{
		Grouper,
		RedSnapper,
		YellowFinTuna,
		Barracuda,
		BlueMarlin,
		JimboPerch,
		WhiteShark,
		MantaRay,
		HogFish,
		Amberjack,
		Octopus,
		DolphinFish,
		KingMackerel,
		JellyFish,
		Walleye,
		Seal,
		Penguin,
		NorthenPike,
		LionFish,
		ElectricEel,
		Dino,
		Player
	}
	
	/// <summary>
	/// Grows with the cube of the uniform scale, e.g. size 2 and ratio 0.5 give 8 * 0.5 = 4.
	/// </summary>
	public float weight {
		get {
			return size * size * size * ratio;
		}
	}
	
	public bool isVisible {
		get {
			return fishRenderer.isVisible;
		}
	}
	
	/// <summary>
	/// Reads only the x scale; the setter writes the same value to all three axes.
	/// </summary>
	public float size {
		get { return goTransform.localScale.x;}
		set { goTransform.localScale = Vector3.one * value;}
	}
	
	/// <summary>
	/// Before Start caches the renderer, this falls back to a fresh search of the hierarchy.
	/// </summary>
	public bool render {
		set {
			if (fishRenderer != null)
				fishRenderer.enabled = value;
			else
				getSkinnedMeshRenderer.enabled = value;
		}
	}
	
	public override float bound {
		get {
			return fishSize * fishSize;
		}
	}

	/// <summary>
	/// Requires at least one SkinnedMeshRenderer on this object or its children, since element 0 is
	/// read unchecked.
	/// </summary>
	protected SkinnedMeshRenderer getSkinnedMeshRenderer {
		get {
			var components = gameObject.GetComponentsInChildren (typeof(SkinnedMeshRenderer));
			return components [0] as SkinnedMeshRenderer;
		}
	}
	
	public Animation anim {
		get {
			var components = gameObject.GetComponentsInChildren (typeof(Animation));
			return components [0] as Animation;
		}
	}
	
	public float healthValue {
		get {
			return health;
		}
	}
	
	public virtual bool isBoost {
		get {
			return boost > 0.0f;
		}
	}
	
	/// <summary>
	/// Turn-rate multiplier passed to the rotation interpolator, 2.5 times faster while boosting.
	/// </summary>
	protected virtual float angle {
		get {
			return isBoost ? 2.5f : 1.0f;
		}
	}
	
	protected override void onAwake ()
	{
		health = maxHealth;
		rallyPoint = RallyPoint.create (goTransform);
		this.moveInterp = new ForwardInterp (transform);
		this.moveRotInterp = new RallyPointRotInterp (rallyPoint);
		behaviors = new List<IBehavior> ();
	}
	
	void Start ()
	{
		fishRenderer = getSkinnedMeshRenderer;
		// A zero fishSize means the size is taken from the renderer's half-height.
		if (fishSize == 0) {
			fishSize = fishRenderer.bounds.extents.y;
		}

		// init runs after fishSize is known but before any timer ticks.
		init ();
		
		moveTimer = Timer.Create<DummyTimer> (gameObject);
		moveTimer.OnTick += OnMoveTimerTick;
		
		behaviorTimer = Timer.Create<FixedTimer> (gameObject);
		behaviorTimer.OnTick += OnBehaviorTimerTick;
	}
	
	void OnBehaviorTimerTick (Timer t, float deltaTime)
	{
		if (boost > 0.0f) {
			boost -= deltaTime;
		}
		if (!isVisible) {
			if (counter++ < DELAY) {
				return;
			}
		}
		counter = 0;
		// Iterates over a copy, so a Job may add or remove behaviors without breaking the loop.
		foreach (var behavior in new List<IBehavior> (behaviors)) {
			behavior.Job ();
		}
	}
	
	void OnMoveTimerTick (Timer t, float deltaTime)
	{
		// The turn step is angle * deltaTime and the move step is speed * gameSpeedFactor *
		// deltaTime.
		transform.forward = moveRotInterp.PathInterpolation (angle * deltaTime);
		position = moveInterp.PathInterpolation (speed * Constants.current.gameSpeedFactor * deltaTime);
	}
	
	void OnDrawGizmosSelected ()
	{
		if (null != rallyPoint) {
			Gizmos.color = Color.red;
			Gizmos.DrawLine (position, rallyPoint.position);
		}
		Gizmos.color = Color.gray;
		Gizmos.DrawWireSphere (transform.position, fishSize);
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere (transform.position, distance);
	}

	public GameObject go {
		get { 
			// Uses Unity's overloaded null check, so a destroyed component yields null rather than
			// a dead object.
			return this != null ? gameObject : null;
		}
	}
	
	/// <summary>
	/// Returns true only for the hit that kills; GetHit fires first, so listeners already see the
	/// reduced health, possibly at or below zero.
	/// </summary>
	public virtual bool Hit (IPredator predator, float damage)
	{
		health -= damage;
		if (GetHit != null) {
			GetHit (this, predator);
		}
		if (null != blood && isVisible) {
			Instantiate (blood, transform.position, transform.rotation);
		}
		if (health > 0) {
			return false;
		}
		
		// Leaves the body in place for 2 seconds so the agony clip can play.
		die (2.0f);
		return true;
	}
	
	public virtual bool CanSee (Transform point)
	{
		return (transform.position - point.position).sqrMagnitude < vision;
	}
	
	public void AddBehavior (IBehavior behavior)
	{
		behaviors.Add (behavior);
	}
	
	public void RemoveBehavior (IBehavior behavior)
	{
		behaviors.Remove (behavior);
	}
	
	public virtual float speed {
		get {
			return nominalSpeed * DifficultyRatio ();
		}
	}
	
	/// <summary>
	/// Pauses both timers and starts a one-shot timer whose expiry resumes them.
	/// </summary>
	public void StopOnTime (float time)
	{
		moveTimer.Pause (true);
		behaviorTimer.Pause (true);
		var timer = Timer.Create<FixedTimer> (gameObject);
		timer.SetTime (time);
		timer.OnTimeIsUp += OnFrostTimerIsUp;
	}
	
	protected void OnFrostTimerIsUp (Timer t)
	{
		t.Stop ();
		moveTimer.Pause (false);
		behaviorTimer.Pause (false);
	}
	
	protected virtual void init ()
	{
	}
	
	protected void die (float arg)
	{
		PlayAnimAgony ();
		// Removing every Timer, including any pending frost timer, stops all further move and
		// behavior ticks.
		foreach (var timer in GetComponents<Timer>()) {
			Destroy (timer);
		}
		
		if (Died != null) {
			Died (this);
		}
		
		destroy (arg);
	}
		
	protected virtual void destroy (float arg)
	{
		// Child rally points are detached and left at the fish's position so they outlive it.
		removeRallyPoints ();
		rallyPoint.destroy ();
		Destroy (this);
		Destroy (this.gameObject, arg);
	}
	
	protected void removeRallyPoints ()
	{
		var points = gameObject.GetComponentsInChildren (typeof(RallyPoint));
		foreach (RallyPoint point in points) {
			point.parent = null;
			point.position = position;
		}
	}
	
	/// <summary>
	/// Scales both vision and speed; an unlisted difficulty falls back to 1.
	/// </summary>
	protected virtual float DifficultyRatio ()
	{
		switch (Game.current.difficulty) {
		case Game.Difficulty.Easy:
			return 1;
		case Game.Difficulty.Normal:
			return 1.1f;
		case Game.Difficulty.Hard:
			return 1.2f;
		}
		return 1;
	}
	
	protected void PlayAnimSwim ()
	{
		var theAnim = this.anim;
		theAnim.wrapMode = WrapMode.Loop;
		theAnim.Play (SwimClip);
	}
	
	protected void PlayAnimAgony ()
	{
		var theAnim = this.anim;
		theAnim.wrapMode = WrapMode.Once;
		theAnim.Play (AgonyClip);
	}
}
