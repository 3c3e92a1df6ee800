using UnityEngine;


/// <summary>
/// This HUD element provide effect of attack of PlayerPredator
/// </summary>
public class BloodEffectElement : HUDElementController
{
    #region Fields
    public UILayer uilBlood;
    public float deltaIn;
    public Player player;
    #endregion

    #region Properties
    #endregion

    #region Methods
    private void Awake()
    {
        player.GetHit += OnPlayerGetHit;
    }


    private void Start()
    {
        show = false;
    }


    /// <summary>
    /// It provide logic for start move Player model at the time when PlayerPredator try attak player
    /// </summary>
    /// <param name="player">Information model of Player</param>
    /// <param name="predator">Information model of attacking Predator</param>
    private void  OnPlayerGetHit(Player player, IPredator predator)
    {
        if(HUDController.current != null && HUDController.current.FindHUDElementOfType(Type.BloodEffect) >=0) return;

        activeMe(this);

        playerStartForward = player.transform.forward;
        playerTargetForward = (predator.go.GetComponent<Predator>().jaw.position - player.transform.position).normalized;
        player.StopOnTime(deltaIn);

        predator.go.GetComponent<Predator>().StopOnTime(deltaIn);
    }


    /// <summary>
    /// Logic for interpolation position of the Player model
    /// </summary>
    /// <param name="t">Timer of the Player model position interpolation</param>
    /// <param name="deltaTime">Quantum of the this Timer</param>
    void OnTimerTick(Timer t, float deltaTime)
    {
        player.transform.forward = Vector3.Lerp(playerStartForward, playerTargetForward, t.rate);   
    }
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Register logic of this element - start from active state and change it to deactive over delta time
    /// </summary>
    public override void Register()
    {
        if(uiFadeOut == null)
        {
            uiFadeOut = UIFade.FadeOut(uilBlood, deltaIn);
            uiFadeOut.onFadeEnded += (UIFade uif)=>uiFadeOut = null;
        }
        else
        {
            uiFadeOut.PauseFade(false);
        }
        
        if(timer == null)
        {
            timer = Timer.Create<DummyTimer>(gameObject);
            timer.SetTime(deltaIn);
            timer.OnTick += OnTimerTick;
            timer.OnTimeIsUp +=
                (Timer t)=>
                {
                    timer = null;
                    t.Stop();
                    deactiveMe(this);
                };
        }
        else
        {
            timer.Pause(false);
        }
    }


    /// <summary>
    /// Process logic of the Blood effect element at the time of disable this element
    /// </summary>
    public override void UnRegister()
    {
        if(timer != null)
        {
            timer.Pause(true);
        }

        if(uiFadeOut != null)
        {
            uiFadeOut.PauseFade(true);
        }
    }
    #endregion


    #region Service Methods
    #endregion

    #region Data
    /// <summary>
    /// Store start direction of the Player model
    /// </summary>
    private Vector3 playerStartForward;


    /// <summary>
    /// Store target direction of the Player model
    /// </summary>
    private Vector3 playerTargetForward;


    /// <summary>
    /// this element timer
    /// </summary>
    private Timer timer;


    /// <summary>
    /// Faded out effect
    /// </summary>
    private UIFade uiFadeOut;
    #endregion
}
