using UnityEngine;


/// <summary>
/// This is HUD element of health indicator
/// </summary>
public class HelthElement : HUDElementController
{
    #region Fields
    private const float DELAY = 0.1f;
    public Player player;
    public UITextView uitvLives;
    public UIView uivHealth;
    public float minAngel;
    public float maxAngel; 
    public float speed = 0.01f;
    public float error = 0.5f;
    #endregion

    #region Properties
    private Vector3 targetAngel;
    #endregion


    #region Methods
    private void Awake()
    {
        player.HealthChanged += OnHealthChanged;
        player.LiveCountChanged += OnLiveCountChange;
    }
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Suport event handlers of the Player model for displaying current to active HUD (Navigation)
    /// </summary>
    public override void Register()
    {
        targetAngel = uivHealth.transform.localEulerAngles;
        SetHealth(0);
        OnHealthChanged(player.healthValue);
    }


    /// <summary>
    /// Is empty logic
    /// </summary>
    public override void UnRegister()
    {
    }
    #endregion


    #region Service Methods
    void OnTimerTick(Timer t, float deltaTime)
    {
        if(Mathf.Abs( targetAngel.z - uivHealth.transform.localEulerAngles.z) < error)
        {
            t.Stop();
        }

        uivHealth.transform.localEulerAngles = Vector3.Lerp(uivHealth.transform.localEulerAngles, targetAngel, speed);

    }

    /// <summary>
    /// Provide changing health indicator
    /// </summary>
    /// <param name="health">Current level of Player health</param>
    private void SetHealth(float health)
    {
        Vector3 angel = uivHealth.transform.localEulerAngles;
        angel.z = minAngel + (maxAngel - minAngel) * health / player.MAX_HEALTH;

        uivHealth.transform.localEulerAngles = angel;
    }

    /// <summary>
    /// Provide changing health indicator
    /// </summary>
    /// <param name="health">Current level of Player health</param>
    private void OnHealthChanged(float health)
    {
        if(show)
        {
            targetAngel = uivHealth.transform.localEulerAngles;
            targetAngel.z = minAngel + (maxAngel - minAngel) * health / player.MAX_HEALTH;

            DummyTimer dt = Timer.Create<DummyTimer>(this.gameObject);
            dt.OnTick += OnTimerTick;

        }
        else
        {
            SetHealth(health);
        }
        
    }


    /// <summary>
    /// Change exists lives event handler
    /// </summary>
    /// <param name="livesCount">Current livieз count</param>
    private void OnLiveCountChange(int livesCount)
    {
        uitvLives.text = livesCount.ToString();
    }


    /// <summary>
    /// Only for a test
    /// </summary>
    private void StartShow()
    {
        OnHealthChanged(0);
        uivHealth.transform.localEulerAngles = targetAngel;
        OnHealthChanged(player.healthValue);
        uivHealth.show = true;
    }
    #endregion
}
