using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// This is HUD element with information of event - Player model runing away for winning end or GameOver state
/// Note: be carefull - if Player model is moving runing away it must be sure that path calculate correct
/// it maseage and call fish are absolutly different action - fish go in direction can change path for Player moving
/// </summary>
public class PlayerRunAway : HUDElementController
{
    #region Fields
    public Player player;
    public float runTime;
    public Transform endPoint;
    public float angle = 0.05f;
    public GameObject bloodTemp;
    public Transform bloodPoint;
    public Vector2 shiver;
    public MenuController mcMenu;
    #endregion

    #region Properties
    private RallyPoint rallyPoint;
    #endregion

    #region Methods
    private void Awake()
    {
        gameObject.SetActiveRecursively(false);
    }


    void OnTimerTick(Timer t, float deltaTime)
    {
        player.airValue = air;
        if (rallyPoint != null && rallyPoint.isNear() && !GetNextInPath())
        {
            Destroy(rallyPoint.gameObject);
            moveRotInterp = new TargetRotInterp(player.transform);
            moveRotInterp.Init(new Vector3[] {endPoint.forward});
            player.StopOnTime(runTime * 2.0f);
            LateTimer lt = Timer.Create<LateTimer>(this.gameObject);
            lt.SetTime(runTime);
            lt.OnTimeIsUp +=
                (Timer tt)=>
                {
                    t.Stop();
                    tt.Stop();
                    if (HUDController.current != null)
                    {
                        HUDController.current.DelegateControlTo(mcMenu);
                    }
                    deactiveMe(this);
                };

            SoundManager.FadeOut(heart, runTime);
            SoundManager.FadeOut(SoundManager.playOnce(SoundManager.Clip.Breathe), runTime);
        }

        player.transform.forward = (moveRotInterp.PathInterpolation(angle) + (rallyPoint != null ? Shiver() : Vector3.zero)).normalized;
    }



    #endregion

    #region HUDElementController Overrides
    /// <summary>
    /// Implement register event handlers for the RunAway event
    /// </summary>
    public override void Register()
    {
        
    }


    /// <summary>
    /// Logic for unregister event handller or other HUD elements
    /// </summary>
    public override void UnRegister()
    {
        
    }


    /// <summary>
    /// Start RunAway event
    /// </summary>
    public void RunAway()
    {
        if (HUDController.current != null)
        {
            HUDController.current.DeactiveAllElemets(this);
        }
        activeMe(this);

        DataStorage ds = FindObjectOfType(typeof(DataStorage)) as DataStorage;
        if(ds != null)
        {
            Destroy(ds.gameObject);
        }
        Level.current.param = Level.Param.Level;
        player.boostSpeed++;
        player.isBoost = true;
        show = true;
        air = player.airValue;
        rallyPoint = RallyPoint.create(player.transform);
        rallyPoint.minDistance = 1500.0f;
        moveRotInterp = new RallyPointRotInterp(rallyPoint);
        path = new LinkedList<Vector3>(Map.GetPath(player.transform.position, endPoint.position));

        lastShiver = Shiver();

        heart = SoundManager.playLoop(SoundManager.Clip.HeartBeat);

        LateTimer lt = Timer.Create<LateTimer>(this.gameObject);
        lt.OnTick += OnTimerTick;
    }
    #endregion

    #region Service Methods
    private bool GetNextInPath()
    {
        if (path.Count == 0) return false;

        if(path.Count == 1)
        {
            rallyPoint.minDistance = 900.0f;
        }
        rallyPoint.transform.position = path.First.Value;
        path.RemoveFirst();
        return true;
    }


    private Vector3 Shiver()
    {
        lastShiver = useShiver? - lastShiver : Vector3.up * Random.value * shiver.y * (Random.value > 0.5f ? -1 : 1) 
                        + Vector3.right * Random.value * shiver.x * (Random.value > 0.5f ? -1 : 1);
        useShiver = !useShiver;
        return lastShiver;
    }
    #endregion

    #region Data
    private LinkedList<Vector3> path;
    private float air;
    private IMoveInterp moveRotInterp;
    private Vector3 lastShiver;
    private bool useShiver;
    private AudioSource heart;
    #endregion
}
