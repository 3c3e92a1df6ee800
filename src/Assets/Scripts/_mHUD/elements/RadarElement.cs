/*
 * Drives a sweeping radar on the HUD. Once Register has created a fixed timer, each tick turns the
 * sweep line and adds up the swept angle. When that reaches minSector, the code collects fish
 * within radius of the player, scales and rotates them into radar space by the player's heading,
 * and puts a blip on those inside the newly swept slice. Each blip uses the predator, task or
 * other prefab and is removed after fishingTime. The timer callbacks share fishPointsPosition,
 * alphaAngle and sector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RadarElement : HUDElementController {
    /// <summary>
    /// Indices into fishPoint, so that array needs at least three prefabs: predator, task fish,
    /// other fish.
    /// </summary>
    private const int PREDATOR_INDEX = 0;
    private const int TASK_FISH_INDEX = 1;
    private const int OTHER_FISH_INDEX = 2;
    public float maxLevel = 60;
    public float minLevel = 60;
    public UIView[] fishPoint;
    public Radar radar;
    public UIView uivBack;
    public Transform line;
    public float velocity;
    public float radius;
    public float fishingTime;
    public float minSector;
    public Player player;
    /// <summary>
    /// Radar-space offsets of the fish not yet blipped in this revolution; shown fish are removed,
    /// so the map empties as the sweep goes round.
    /// </summary>
    private IDictionary<Fish, Vector3> fishPointsPosition;
    /// <summary>
    /// Live blips in creation order; every expiry timer removes index 0, the oldest blip, not
    /// necessarily the one it was created with.
    /// </summary>
    private IList<UIView> fishPoints = new List<UIView>();
    /// <summary>
    /// Start bearing in degrees, kept in [0,360), of the next slice to test.
    /// </summary>
    private float alphaAngle;
    private float sector;
    private IList<Fish.Type> taskFishes;
    private Timer timer;
    #region MONOBEHAVIOUR_FUNCTIONS
    // Awake is called when the script instance is being loaded.
    void Awake() {
        // The radar stays hidden until something activates it, for example ConfimRadar(true).
        show = false;
    }

    // Use this for initialization
    void Start() {
    }
    #endregion

    private void OnTimerTick(Timer t, float deltaTime) {
        float angleDelta = deltaTime * velocity;
        line.transform.Rotate(Vector3.back, angleDelta);

        sector += angleDelta;
        if (sector >= minSector) {
            // Refreshes the fish map when there is none, when it is empty, or when the sweep is
            // within half a slice of zero degrees. With minSector 10 that means alphaAngle above
            // 355 or below 5.
            if(fishPointsPosition == null || (fishPointsPosition != null && fishPointsPosition.Count == 0
                || (alphaAngle > 360 - minSector / 2 || alphaAngle < minSector / 2))) {
                fishPointsPosition = GetFishesInRadius();
                taskFishes = GetTaskFishes();
            }
            // The slice width is the accumulated sector, which can slightly exceed minSector;
            // alphaAngle advances by it inside, so the reset must come after.
            GetNextSectorFishes();
            sector = 0;
        }
    }

    public override void Register() {
        // A second Register keeps the existing timer, so OnTimerTick is not subscribed twice.
        if (timer) {
            return;
        }
        timer = Timer.Create<FixedTimer>(gameObject);
        timer.OnTick += OnTimerTick;
    }

    public override void UnRegister() {
        if(timer != null) {
            timer.Stop();
        }
    }

    private void GetNextSectorFishes() {
        LinkedList<Fish> list = new LinkedList<Fish>();
        foreach(Fish fish in fishPointsPosition.Keys) {
            if (fish == null) {
                continue;
            }
            Vector3 vector = fishPointsPosition[fish];
            // Converts the offset into a clockwise bearing from +z: (1,0,0) gives 90, and (-1,0,0)
            // is mirrored from 90 to 270 because it lies within 90 degrees of left.
            float alpha = Vector3.Angle(Vector3.forward, vector);
            if(Vector3.Angle(Vector3.left, vector) < 90) {
                alpha = (360 - alpha) % 360;
            }
            float extra = 0;
            // Handles a slice that crosses 360. With alphaAngle 355 and sector 10 the slice is
            // [355,365), so a fish at 3 degrees is lifted to 363 and falls inside.
            if(alphaAngle + sector >= 360 
                && alpha < sector) {
                extra = 360;
            }
            if (alpha + extra >= alphaAngle && alpha + extra < alphaAngle + sector) {
                int i = OTHER_FISH_INDEX;
                if(fish is Predator) {
                    i = PREDATOR_INDEX;
                } else if(isTaskFish(fish)) {
                    i = TASK_FISH_INDEX;
                }
                UIView point = (UIView)UnityEngine.Object.Instantiate(fishPoint[i], vector + uivBack.position, transform.rotation);
                point.transform.parent = uivBack.transform;
                point.show = true;
                fishPoints.Add(point);
                if(HUDController.current != null) {
                    HUDController.current.uilCurrent.AddElement(point);
                }
                list.AddLast(fish);
                // Each blip gets its own one-shot timer. Since every blip waits the same
                // fishingTime, removing index 0 takes the oldest blip first.
                DummyTimer t = Timer.Create<DummyTimer>(gameObject);
                t.SetTime(fishingTime);
                t.OnTimeIsUp += (Timer _t) => {
                    _t.Stop();
                    if (HUDController.current != null) {
                        HUDController.current.uilCurrent.RemoveElement(fishPoints[0]);
                    }
                    Destroy(fishPoints[0].gameObject);
                    fishPoints.RemoveAt(0);
                };
            }
        }
        // Shown fish are removed after the loop, because changing a Dictionary while enumerating
        // it throws.
        foreach(Fish fish in list) {
            fishPointsPosition.Remove(fish);
        }
        list.Clear();
        alphaAngle += sector;
        alphaAngle %= 360;
    }

    private IDictionary<Fish, Vector3> GetFishesInRadius() {
        Fish[] fishes = Population.current.fishes;
        Dictionary<Fish, Vector3> result = new Dictionary<Fish, Vector3>(fishes.Length);
        Vector3 playerDir = player.transform.forward;
        // Flattens the heading so the bearing depends only on yaw.
        playerDir.y = 0;
        var alpha = Vector3.Angle(Vector3.forward, playerDir);
        if (Vector3.Angle(Vector3.left, playerDir) < 90) {
            alpha = (360 - alpha) % 360;
        }
        var sinAlpha = Mathf.Sin(alpha * Mathf.Deg2Rad);
        var cosAlpha = Mathf.Cos(alpha * Mathf.Deg2Rad);
        foreach(Fish fish in fishes) {
            // Scales x and z by half the background width over radius and drops y. With radius 50
            // and width 200, a fish 25 units east lands 50 units right of centre. Add throws if
            // the population lists a fish twice.
            if((player.transform.position - fish.transform.position).sqrMagnitude < radius * radius) {
                result.Add(fish, RotVector(Vector3.Scale(fish.position - player.position, (Vector3.forward + Vector3.right) * uivBack.size.x / 2 / radius), cosAlpha, sinAlpha));
            }
        }
        return result; 
    }

    private Vector3 RotVector(Vector3 vector, float cosAlpha, float sinAlpha) {
        // Standard 2D rotation in the xz plane by the player's bearing, leaving y unchanged.
        return new Vector3(vector.x * cosAlpha - vector.z * sinAlpha, vector.y, vector.x *  sinAlpha + vector.z * cosAlpha);
    }

    public void ConfimRadar(bool arg) {
        if(arg) {
            activeMe(this);
        }else {
            deactiveMe(this);
        }
    }

    private IList<Fish.Type> GetTaskFishes() {
        return Population.current.taskFishes;
    }

    private bool isTaskFish(Fish fish) {
        // A Player entry ends the scan, so task types listed after it are never matched.
        foreach(Fish.Type type in taskFishes) {
            if (type == Fish.Type.Player) {
                break;
            }
            if (fish.type == type) {
                return true;
            }
        }
        return false;
    }
}
