using UnityEngine;

/// <summary>
/// This is HUD elemnt of player statistic information - current depth 
/// </summary>
public class InfoElement : HUDElementController
{
    #region Constants
    public enum State
    {
        Depth,
        Weight
    }
    #endregion

    #region Fields
    public Player player;
    public UIIndicator uiiInfo;
    public UITextView uitvText;
    public UITextView scoreIndicator;
    public float stateTime;
    public string ft;
    #endregion

    #region Properties
    // Hanged state and target timer for it
    private int[] values;
    private int state;
    private Timer timer;
    private int stateCount
    {
        get { return uiiInfo.states.Count; }
    }
    #endregion

    #region Methods
    private void Awake()
    {
        // Sized once from the indicator's states, which must already be filled, with at least one
        // slot for Depth.
        values = new int[stateCount];
    }

    protected override void OnStart()
    {
        // Shows the score at start instead of waiting for the first timer tick.
        OnTimerIsUp(null);
    }

    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Suport information event handler for current state
    /// </summary>
    public override void Register()
    {
        player.DepthChanged += OnDepthChanged;
        // Each Register creates a new timer, and UnRegister stops it.
        timer = Timer.Create<FixedTimer>();
        timer.SetTime(stateTime);
        timer.OnTimeIsUp += OnTimerIsUp;
    }
    #endregion


    #region Service Methods
    /// <summary>
    /// Timer event handler for updating the score indicator
    /// </summary>
    /// <param name="t"></param>
    private void OnTimerIsUp(Timer t)
    {
        var newValue = "F$ " + Mathf.FloorToInt(Statistic.current.weight).ToString();
        // Weight is floored, so 12.3 to 12.9 keeps "F$ 12". A Bloater is added only when the shown
        // whole value changes.
        if (scoreIndicator.text != newValue)
        {
            scoreIndicator.text = "F$ " + Mathf.FloorToInt(Statistic.current.weight).ToString();
            scoreIndicator.gameObject.AddComponent<Bloater>();
        }
    }


    /// <summary>
    /// Unsuport information event handlers of the Player model for displaying current to deactive HUD (Navigation)
    /// </summary>
    public override void UnRegister()
    {
        player.DepthChanged -= OnDepthChanged;
        timer.Stop();
    }


    /// <summary>
    /// Handler of the depth event
    /// </summary>
    /// <param name="d">Cuttent depth value</param>
    private void OnDepthChanged(float d)
    {
        values[(int)State.Depth] = Mathf.FloorToInt(d);
        // Shows the value for the current state. Only the Depth slot is written here.
        uitvText.text = values[state].ToString() + Localization.current.Translate(ft);
    }
    #endregion
}
