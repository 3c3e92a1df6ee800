using UnityEngine;


/// <summary>
/// Provide indicator for the current state of oxigen of the Player model
/// </summary>
public class OxigenElement : HUDElementController
{
    #region Fields
    public Transform arrow;
    public UITextView text;
    public Player player;
    public float minAngel;
    public float maxAngel;
    public float startAlertLevel;
    public float deltaTimeAlert;
    #endregion

    #region Properties
    private Timer timer;
    private int counter;
    private float airLevel = 1.0f;
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Event handling registry on the Player model
    /// </summary>
    public override void Register()
    {
        player.AirChanged += OnAirChanged;
    }


    /// <summary>
    /// Event handling unregistry on the Player model
    /// </summary>
    public override void UnRegister()
    {
        player.AirChanged -= OnAirChanged;
    }
    #endregion


    #region Service Methods
    /// <summary>
    /// Air level event handler
    /// </summary>
    /// <param name="air">Value of the current air level</param>
    private void OnAirChanged(float air)
    {
        if (text != null)
        {
            text.text = Mathf.FloorToInt(air).ToString();
        }
        airLevel = air / player.MAX_AIR;
        arrow.Rotate(Vector3.forward * (minAngel + (maxAngel - minAngel) * airLevel - arrow.localEulerAngles.z));

        if (air < startAlertLevel && timer == null)
        {
            timer = Timer.Create<DummyTimer>(this.gameObject);
            timer.SetTime(deltaTimeAlert);
            counter = Mathf.FloorToInt(startAlertLevel / deltaTimeAlert) - 1;
            timer.OnTimeIsUp += (Timer t)=>
                            {
                                if(counter <= 0)
                                {
                                    t.Stop();
                                }
                                counter--;
                                SoundManager.playOnce(SoundManager.Clip.Oxygen);
                            };
        }   
    }
    #endregion
}
