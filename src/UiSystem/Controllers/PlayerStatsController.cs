/*
 * Counts the current statistics up on screen one after another. A clock timer created when buttons
 * register calls ProcessEffects each tick. Each tick eases a shared value toward the current
 * stage's target, writes it into that stage's text view, and on reaching the target adds a Bloater
 * to that view and moves to the next stage. The continue button is hooked up only after the last
 * stage, and pressing it hands control to mcPost.
 */
using UnityEngine;

public class PlayerStatsController : MenuController {
  private enum STATE
  {
    LERP_ACCURACY,
    LERP_SHOTS,
    LERP_HITS,
    LERP_FINISHED
  }
  
  public UIButton continueButton;
  public UITextView playerAccuracy;
  public UITextView shotsMade;
  public UITextView hitsTaken;
  
  public MenuController mcPost;
  
  public float lerpSpeed = 0.05f;
  
  private Timer lerpTimer;
  private UITextView lerpObject;
  private int lerpValue;
  private int lerpTarget;
  private float lerpTime;
  
  /// <summary>
  /// Starts at -1, so the first tick (value and target both 0) steps into LERP_ACCURACY without
  /// touching any text view.
  /// </summary>
  private STATE state = (STATE)(-1);
  private AudioSource counterAudio;
  
  void OnButtonPress(UIButton b)
  { 
    SoundManager.playOnce(SoundManager.Clip.Click);
    if (b.GetInstanceID() == continueButton.GetInstanceID())
    {
      DelegateControl(mcPost);
    }
  }
  
  private void ProcessEffects (Timer timer)
  {
    if (lerpValue == lerpTarget)
    {
      
      // Moves a sound still inside its loop section past 0.8 seconds, so it plays out before the
      // next counter sound starts.
      if (counterAudio && counterAudio.time < 0.8f)
      {
        counterAudio.time = 0.8f;
      }
      
      counterAudio = SoundManager.playOnce(SoundManager.Clip.Counter);
      
      lerpValue = 0;
      
      if (lerpObject)
      {
        lerpObject.gameObject.AddComponent<Bloater>();
      }
      
      state++;
    }
    else
    {
      lerpValue = Mathf.CeilToInt(Utils.Lerp (lerpValue, lerpTarget, lerpSpeed * 100));
    }
    
    switch (state)
    {
    case STATE.LERP_ACCURACY:
      // A target of 0 makes the next tick end this stage at once.
      lerpTarget = Mathf.CeilToInt(Statistic.current.accuracy);
      lerpObject = playerAccuracy;
      playerAccuracy.text = lerpValue.ToString() + "%";
      break;
    case STATE.LERP_SHOTS:
      lerpTarget = Statistic.current.spearsShot;
      lerpObject = shotsMade;
      shotsMade.text = lerpValue.ToString();
      break;
    case STATE.LERP_HITS:
      lerpTarget = Statistic.current.hitsTaken;
      lerpObject = hitsTaken;
      hitsTaken.text = lerpValue.ToString();
      break;
    case STATE.LERP_FINISHED:
      continueButton.onClicked += OnButtonPress;
      if (counterAudio)counterAudio.Stop();
      lerpTimer.Stop();
      break;
    }
    
    // Keeps the counter sound cycling between 0.192 and 0.533 seconds while a stage counts.
    if (counterAudio && counterAudio.time >= 0.533f)
    {
      counterAudio.time = 0.192f;
    }
  }
  
  protected override void RegisterButtons ()
  {
    lerpTimer = Timer.Create<ClockTimer>();
    lerpTimer.OnTimeIsUp += ProcessEffects;
    lerpTimer.SetTime(lerpSpeed);
    
    playerAccuracy.text = "0%";
    shotsMade.text = "0";
    hitsTaken.text = "0";
  }
  
  protected override void UnRegisterButtons ()
  {
    continueButton.onClicked -= OnButtonPress;
  }
}
