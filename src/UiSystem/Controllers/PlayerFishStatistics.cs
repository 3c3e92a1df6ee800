/*
 * End-of-level results screen that counts the caught-fish total and then the reward up from zero
 * on a ClockTimer. It hooks its Continue and Facebook buttons only after both counts finish.
 * Continue pays CalckScore at once; Facebook hands control to the posting menu and pays
 * FBCalcScore on success or CalckScore on failure. Both routes set the next scene and lead to
 * mcAreYouReady, and the result is posted to the local leaderboard when the screen takes control.
 */
using UnityEngine;

public class PlayerFishStatistics : MenuController {
  private enum STATE
  {
    LERP_FISH_CAUGHT,
    LERP_REWARD,
    LERP_FINISHED
  }
  
  public UITextView playerFishCaught;
  public UITextView playerReward;
  public UITextView facebookMessage;
  
  public Level.Type nextScene = Level.Type.MainMenu;  
  public string facebookStringID;
  
  public UIButton facebookButton;
  public UIButton continueButton;
  public PostDecorator postingDecorator;
  public MenuController mcAreYouReady;
  public PostingController mcPosting;
  public LocalLeaderboard leaderboard;
  
  public float lerpSpeed = 0.05f;
  
  private Timer lerpTimer;
  private UITextView lerpObject;
  private int lerpValue;
  private int lerpTarget;
  private float lerpTime;
  /// <summary>
  /// The state starts one below the first state, so the first tick, where value and target are both
  /// 0, advances into LERP_FISH_CAUGHT.
  /// </summary>
  private STATE state = (STATE)(-1);
  private AudioSource counterAudio;
  
  void OnButtonPress(UIButton b)
  { 
    SoundManager.playOnce(SoundManager.Clip.Click);
    if (b.GetInstanceID() == continueButton.GetInstanceID())
    {
      PrepareToNextLevel();
      Burse.current.AddSomeMoney(Statistic.current.CalckScore());
      DelegateControl(mcAreYouReady);
    }
    else if(b.GetInstanceID() == facebookButton.GetInstanceID())
    {
      postingDecorator.publisher = CreatableSingleton.Create<FacebookPublisher>();
      PrepareToNextLevel();
      RegisterPublisher(postingDecorator.publisher);
      mcPosting.mcNext = mcAreYouReady;
      DelegateControl(mcPosting);
    }
  }
  
  private void PrepareToNextLevel()
  {
    Level.current.nextLevel = nextScene;
    Level.current.param = Level.Param.Level;    
  }
  
  private void RegisterPublisher(Publisher p)
  {
    p.onFailed += OnFailed;
    p.onFailed += UnregisterPublisher;
    p.onPosted += OnPosted;
    // UnregisterPublisher is subscribed to both events, so whichever event fires first removes all
    // four handlers and the publisher pays out once.
    p.onPosted += UnregisterPublisher;
  }
  
  private void UnregisterPublisher(Publisher p)
  {
    p.onFailed -= OnFailed;
    p.onFailed -= UnregisterPublisher;
    p.onPosted -= OnPosted;
    p.onPosted -= UnregisterPublisher;
  }
  
  private void OnPosted(Publisher p)
  {
    Burse.current.AddSomeMoney(Statistic.current.FBCalcScore());
  }
  
  private void OnFailed(Publisher p)
  {
    Burse.current.AddSomeMoney(Statistic.current.CalckScore());
  }
  
  private void ProcessEffects (Timer timer)
  {
    // Reaching the target moves to the next state; for example, a fish count of 0 is reached on
    // the very next tick, so that phase ends at once.
    if (lerpValue == lerpTarget)
    {
      state++;
      
      if (counterAudio && counterAudio.time < 0.8f)
      {
        // Jumps the clip to 0.8 s, past the stretch looped below, so a finished count does not
        // keep looping.
        counterAudio.time = 0.8f;
      }
      
      switch (state)
      {
      case STATE.LERP_FISH_CAUGHT:
        counterAudio = SoundManager.playOnce(SoundManager.Clip.Counter);
        break;
      default:
        counterAudio = SoundManager.playOnce(SoundManager.Clip.RewardCounter);
        break;
      }
      
      lerpValue = 0;
      
      if (lerpObject)
      {
        // lerpObject still points at the text whose count just finished, so that text is the one
        // that gets the Bloater.
        lerpObject.gameObject.AddComponent<Bloater>();
      }
    }
    else
    {
      lerpValue = Mathf.CeilToInt(Utils.Lerp (lerpValue, lerpTarget, lerpSpeed * 100));
    }
    
    switch (state)
    {
    case STATE.LERP_FISH_CAUGHT:
      lerpTarget = Statistic.current.count;
      lerpObject = playerFishCaught;
      playerFishCaught.text = lerpValue.ToString();
      break;
    case STATE.LERP_REWARD:
      lerpTarget = Mathf.CeilToInt(Statistic.current.weight);
      lerpObject = playerReward;
      playerReward.text = "F$ " + lerpValue.ToString();
      break;
    case STATE.LERP_FINISHED:
      // The buttons are subscribed only here, so they do nothing until both counts finish; in
      // UnRegisterButtons, removing a handler that was never added does nothing.
      continueButton.onClicked += OnButtonPress;
      facebookButton.onClicked += OnButtonPress;
      if (counterAudio)counterAudio.Stop();
      lerpTimer.Stop();
      break;
    }
    
    // Once the clip passes 0.533 s it jumps back to 0.192 s, so that stretch loops while counting
    // continues.
    if (counterAudio.time >= 0.533f)
    {
      counterAudio.time = 0.192f;
    }
  }

  protected override void RegisterButtons ()
  {
    lerpTimer = Timer.Create<ClockTimer>();
    lerpTimer.OnTimeIsUp += ProcessEffects;
    lerpTimer.SetTime(lerpSpeed);
    
    playerFishCaught.text = "0";
    playerReward.text = "0";
    
    facebookMessage.text = string.Format(Localization.current.Translate(facebookStringID),
                                         Statistic.current.FBCalcScore());
    
    leaderboard = CreatableSingleton.Create<LocalLeaderboard>();
    leaderboard.Post(Statistic.current.result);
  }
  
  protected override void UnRegisterButtons ()
  {
    continueButton.onClicked -= OnButtonPress;
    facebookButton.onClicked -= OnButtonPress;
  }
}
