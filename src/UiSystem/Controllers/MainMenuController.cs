/*
 * Runs the main menu: a single click handler compares instance IDs and then either hands control
 * to another menu, sets up Level and Game state before loading, opens leaderboards or
 * achievements, or opens a store link chosen by platform. Registering also sets visibility: Resume
 * appears only when Level.current.param is Resume, and Exchange only when RuntimeAppInfo reports
 * isFree. Developers get extra debug buttons drawn with immediate-mode GUI.
 */
using UnityEngine;

public class MainMenuController : MenuController
{
  private string moerGameURL
  {
    get{
    string URL = string.Empty;
    // Android gets the Android link; every other platform, not only iOS, falls back to the iOS
    // link.
    if (RuntimeAppInfo.current.platform == RuntimePlatform.Android)
    {
      URL = Constants.current.moreGameANdroidURL;
    }
    else
    {
      URL = Constants.current.moreGameIOSURL;
    }
    return URL;
    }
  }
  
  public UIButton uibPlay;
  public UIButton uibGameCenter;
  public UIButton uibMoreGames;
  
  public UIButton uibTutorial;
  public UIButton uibSettings;
  public UIButton uibResume;
  public UIButton uibExchange;
  public UIButton uibAchievements;
  
  public MenuController mcLocationChoose;
  public MenuController mcSettins;
  public MenuController mcLoading;
  public PostingController mcPosting;
  public ExchangeController mcExchange;
  
  void Awake ()
  {
    Game.current.pause = false;
  }
  
  
  void OnGUI()
  {
    // These buttons are drawn on every GUI event, but only for developers; the four 80x30 buttons
    // sit side by side along the top edge, starting 100 pixels from the left.
    if (RuntimeAppInfo.current.isDeveloper)
    {
      // Removes every PlayerPrefs key.
      if (GUI.Button(new Rect(100,0,80,30),"Reset all"))
        PlayerPrefs.DeleteAll();
      if (GUI.Button(new Rect(180,0,80,30),"GetFish$"))
        Burse.current.AddSomeMoney(10000);
      if (GUI.Button(new Rect(260,0,80,30),"No ADs"))
        ADManager.current.useADs = false;
      if (GUI.Button(new Rect(340,0,80,30),"Video"))
        Handheld.PlayFullScreenMovie("Scene_Final.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
    }
  }
  
  protected override void RegisterButtons ()
  {
    uibAchievements.onClicked += OnButtonClicked;
    uibPlay.onClicked += OnButtonClicked;
    uibSettings.onClicked += OnButtonClicked;
    uibGameCenter.onClicked += OnButtonClicked;
    uibTutorial.onClicked += OnButtonClicked;
    uibMoreGames.onClicked += OnButtonClicked;
    uibResume.onClicked += OnButtonClicked;
    uibExchange.onClicked += OnButtonClicked;
    
    // Visibility is reapplied on each registration, so it follows the current Level and app state
    // every time the menu regains control.
    uibResume.show = (Level.current.param == Level.Param.Resume);
    uibExchange.show = RuntimeAppInfo.current.isFree;
  }
  
  protected override void UnRegisterButtons ()
  {
    uibAchievements.onClicked -= OnButtonClicked;
    uibPlay.onClicked -= OnButtonClicked;
    uibSettings.onClicked -= OnButtonClicked;
    uibGameCenter.onClicked -= OnButtonClicked;
    uibTutorial.onClicked -= OnButtonClicked;
    uibMoreGames.onClicked -= OnButtonClicked;
    uibResume.onClicked -= OnButtonClicked;
    uibExchange.onClicked -= OnButtonClicked;
  }
  
  private void OnButtonClicked (UIButton b)
  {
    SoundManager.playOnce(SoundManager.Clip.Click);
    int id = b.GetInstanceID();
    if (id == uibPlay.GetInstanceID())
    {
      DelegateControl(mcLocationChoose);
    }
    else if (id == uibSettings.GetInstanceID())
    {
      DelegateControl(mcSettins);
    }
    else if (id == uibTutorial.GetInstanceID())
    {
      // The tutorial always starts in the Lagoon on Easy, with Param.Tutorial set before the
      // loading menu takes over.
      Game.current.difficulty = Game.Difficulty.Easy;
      Level.current.nextLevel = Level.Type.Lagoon;
      Level.current.param = Level.Param.Tutorial;
      DelegateControl(mcLoading);
    }
    else if (id == uibResume.GetInstanceID())
    {
      // Resume loads whatever level Level.current.resumeLevel holds.
      Level.current.nextLevel = Level.current.resumeLevel;
      DelegateControl(mcLoading);
    }
    else if (id == uibGameCenter.GetInstanceID())
    {
      // The leaderboard and achievements open without a DelegateControl call, so this menu keeps
      // its buttons registered.
      CreatableSingleton.Create<LeaderboardPublisher>().leaderboard.ShowLeaderboard();
    }
    else if (id == uibMoreGames.GetInstanceID())
    {
      Application.OpenURL(moerGameURL);
    }
    else if (id == uibExchange.GetInstanceID())
    {
      DelegateControl(mcExchange);
    }
    else if (id == uibAchievements.GetInstanceID())
    {
      CreatableSingleton.Create<LeaderboardPublisher>().leaderboard.ShowAchievements();
    }
  }
}
