/*
 * Underwater player controller that also serves as the single static instance. A late timer moves
 * it forward and turns it from the input delta set through rotationVector, while a fixed timer
 * drains air and updates depth. Health, air, lives and depth are set through properties that clamp
 * the value and raise change events; running out of air or losing a life raises Died. Hit scales
 * damage by armor, StopOnTime freezes movement for a while, and save/load round-trip position,
 * vitals and statistics through PlayerPrefs.
 */
using UnityEngine;
using System;

public class Player : AObject, Storage, IDamageable, IGameObject, IPredator, IPrey, IWatcher, IMovable {

	private const float BORDER = 20, MULTIPLYER = 12;
	private const int MAX_LIVES = 3;
	private const float FADE_DELAY = 0.5f;

	private const float PLAYER_BOUND = 2000;
	private const int DELAY = 10;
	private const float MIN_SPEED = 1, MAX_SPEED = 3;

	public Speargun speargun;

	public bool isBoost;

	private static Player player;

	public ItemStore itemStore;

	private float health;
	private float air;
	private float depth;

	private Vector2 deltaRotation;

	public float MAX_AIR = 360;
	public float MAX_HEALTH = 100;

	private int lives = MAX_LIVES;

	private float armor = 1;

	private float damage = 50;

	public float boostSpeed = 2;

	public float defaultSpeed = 1.1f;

	private string separator = ";";
	private const string PLAYER = "Player";

	private Timer moveTimer;
	private Timer fixedTimer;

	public event Action<IPrey, IPredator> GetScarry;
	public event Action<Player, IPredator> GetHit;

	public event Action<float> HealthChanged;
	public event Action<float> AirChanged;
	public event Action<int> LiveCountChanged;
	public event Action<float> DepthChanged;

	public event Action Died;

	public Vector2 rotationVector {
		set { deltaRotation = value; }
	}

	public float airValue {
		get { return air; }
		set {
			// Running out of air raises Died directly and does not cost a life.
			air = Mathf.Clamp(value, 0, MAX_AIR);
			if(AirChanged != null) AirChanged(air);
			if(air <= 0) Die();
		}
	}

	public float healthValue {
		get { return health; }
		set {
			health = Mathf.Clamp(value, 0, MAX_HEALTH);
			if(HealthChanged != null) HealthChanged(health);
			// Zero health costs a life and refills health, which reassigns the property and raises
			// HealthChanged a second time.
			if(health <= 0) {
				livesCount--;
				healthValue = MAX_HEALTH;
			}
		}
	}

	public float ArmoreValue {
		get { return armor; }
		set { armor = value; }
	}

	public float damageValue {
		get { return damage; }
		set { damage = value; }
	}

	public static Player current {
		get { return player; }
	}

	public bool disable {
		get { return !gameObject.active; }
		set { gameObject.active = !value; }
	}

	public ItemStore playerItemStore {
		get { return itemStore; }
	}

	private float depthValue {
		get { return depth; }
		set {
			depth = value < 0 ? 0 : value;
			if(DepthChanged != null) DepthChanged(depth);
		}
	}

	public int livesValue {
		get { return lives; }
	}

	private int livesCount {
		get { return lives; }
		set {
			int oldValue = lives;
			lives = Mathf.Clamp(value, 0, MAX_LIVES);
			if(LiveCountChanged != null) LiveCountChanged(lives);

			// Compares against the requested, unclamped value, so only a decrease raises Died;
			// Restore raising lives back to the maximum does not.
			if(oldValue > value) {
				Die();
			}
		}
	}

	public override float bound {
		get { return PLAYER_BOUND; }
	}

	protected override void onAwake() {
		player = this;
		health = MAX_HEALTH;
	}

	void Start() {
		// Unless the level is resumed, Start refills health, air and lives to their maximums.
		if(Level.current.param != Level.Param.Resume) {
			Restore();
		}

		moveTimer = Timer.Create<LateTimer>(this.gameObject);
		moveTimer.OnTick += OnMoveTimerTick;

		fixedTimer = Timer.Create<FixedTimer>(this.gameObject);
		fixedTimer.OnTick += OnFixedTimerTick;
	}

	private void OnCollisionStay(Collision collision) {
		rigidbody.velocity = Vector3.zero;
	}

	private void OnFixedTimerTick(Timer t, float deltaTime) {
		// Boosting drains air 1.5 times faster. Depth is 0.3 per unit below the water line,
		// truncated; 10 units down gives 3.
		airValue -= deltaTime * (isBoost ? 1.5f: 1);
		depthValue = (int) ((Environment.water - position.y) * 0.3f);
	}

	private void OnMoveTimerTick(Timer t, float deltaTime) {
		// Forward movement is scaled by speed and the global game speed factor, then passed
		// through Environment.CheckPosition before it is applied.
		position = Environment.CheckPosition(position + forward * speed * deltaTime * Constants.current.gameSpeedFactor);
		rotation *= ChangeRotation(rotation.eulerAngles, deltaRotation * deltaTime, BORDER);
	}

	public void Restore() {
		healthValue = MAX_HEALTH;
		airValue = MAX_AIR;
		livesCount = MAX_LIVES;
	}

	void OnDestroy() {
		player = null;
	}

	#region IGameObject
	public GameObject go {
		get { return this != null ? gameObject : null ; }
	}
	#endregion

	#region IPredator
	public bool CanSee(Transform go) {
		return isNear(go.position);
	}

	public void Attack(IDamageable prey) {
	}

	public void Bite() {
	}

	public void Scarry(IPredator predator) {
		if(GetScarry != null) GetScarry(this, predator);
	}

	public bool Hit(IPredator predator, float damage) {
		if(GetHit != null) GetHit(this, predator);

		// Damage is divided by armor, so 50 damage at armor 2 removes 25. The return value uses
		// this pre-reset figure, because the health setter refills to maximum once health reaches
		// zero.
		float left = healthValue - damage / ArmoreValue;
		healthValue = left;
		Statistic.current.hitsTaken++;

		if(left <= 0) {
			return true;
		}

		return false;
	}

	public float speed {
		// Whichever speed is selected is kept within 1–3.
		get { return Mathf.Clamp(isBoost ? boostSpeed : defaultSpeed, MIN_SPEED, MAX_SPEED); }
	}
	#endregion

	#region IMovable
	public void StopOnTime(float time) {
		Timer timer = Timer.Create<FixedTimer>();
		// Only movement pauses; the fixed timer keeps draining air while the player is frozen.
		moveTimer.Pause(true);
		timer.SetTime(time);
		timer.OnTimeIsUp += OnFrostTimeIsUp;
	}

	private void OnFrostTimeIsUp(Timer t) {
		t.Stop();
		moveTimer.Pause(false);
	}
	#endregion

	private void Die() {
		if(Died != null) Died();
	}

	/// <summary>
	/// Vertical input drives pitch (negated) and horizontal input drives yaw, both scaled by
	/// sensitivity times 12. Pitch is cancelled when the new angle would land within border degrees
	/// below 90 or above 270; with a border of 20, 80 + 5 = 85 is blocked. The z term cancels
	/// current roll, and zero input yields identity.
	/// </summary>
	public static Quaternion ChangeRotation(Vector3 angles, Vector2 delta, float border) {
		Vector3 deltaVector = Vector3.zero;
		
		delta *= Control.current.sensitivity * MULTIPLYER;
		deltaVector.x = -delta.y;
		
		if(border > 0) {
			float sum = angles.x + deltaVector.x;
			if(sum > 90 - border && sum < 90) deltaVector.x = 0;
			if(sum < 270 + border && sum > 270) deltaVector.x = 0;
		}
		
		deltaVector.y =  delta.x;
		deltaVector.z = -angles.z;
		
		if(delta == Vector2.zero) {
			deltaVector = Vector3.zero;
		}
		return Quaternion.Euler(deltaVector);
	}

	#region Storage Implementation
	public void save() {
		string s = string.Empty;
		
		// A player just under the surface, within three minDistance of it, is pushed down by two
		// minDistance before the position is stored.
		if(transform.position.y > Environment.water - Environment.minDistance * 3f) { 
			if(transform.position.y < Environment.water) transform.position -= 2f * Environment.minDistance * Vector3.up;
		}
		
		if(transform.position.y > Environment.water + Environment.maxDistance) {
			if(transform.position.y > Environment.water) transform.position += Environment.maxDistance * Vector3.up;
		}
		
		// Stores five ';'-separated fields in this order: transform, health, air, lives and
		// statistics. load reads them back in the same order.
		s += DataStorage.packingTransform(goTransform) + separator;
		s += healthValue.ToString() + separator;
		s += airValue.ToString() + separator;
		s += livesCount.ToString() + separator;
		s += Statistic.current.packing();

		PlayerPrefs.SetString(PLAYER, s);
	}
	
	public void load() {
		if(PlayerPrefs.HasKey(PLAYER)) {
			string s = PlayerPrefs.GetString(PLAYER);
			
			string[] keys = s.Split(separator[0]);

			// A record with any other number of fields is ignored, leaving the current values
			// unchanged.
			if(keys.Length == 5) {
				int count = 0;
				DataStorage.unpackingTransform(goTransform, keys[count++]);
				healthValue = float.Parse(keys[count++]);
				airValue = float.Parse(keys[count++]);
				// Restoring a lower life count than the current one raises Died through the
				// livesCount setter.
				livesCount = int.Parse(keys[count++]);
				Statistic.current.unpacking(keys[count++]);
			}
		}
	}
	#endregion
}
