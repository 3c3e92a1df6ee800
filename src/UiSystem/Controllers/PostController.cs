/*
 * Post-level summary that shows the total weight, both possible payouts and the current money,
 * posts the result to the local leaderboard, and then waits for a choice. Facebook goes through
 * the posting menu and pays FBCalcScore on success or CalckScore on failure. The other button pays
 * CalckScore at once. Both routes set the next scene and end at mcChoosing.
 */
using UnityEngine;

public class PostController : MenuController {
  public Level.Type nextScene = Level.Type.MainMenu;
  
  public UIButton uibFacebook;
  public UIButton uibGameCenter;
  
  public UITextView uitvTotalWeight;
  public UITextView uitvFacebookResult;
  public UITextView uitvGameCenterResult;
  public UITextView uitvFishBucks;
  
  public PostDecorator postingDecorator;
  public string facebookText;
  public string gameCenterTect;
  
  public PostingController mcPosting;
  public MenuController mcChoosing;
  
  private LocalLeaderboard leaderboard;
  
  protected override void RegisterButtons ()
  {
    uibFacebook.onClicked += OnButtonClicked;
    uibGameCenter.onClicked += OnButtonClicked;
    
    uitvTotalWeight.text = string.Format(Constants.current.numFormat, Statistic.current.weight);
    uitvFacebookResult.text = string.Format(Localization.current.Translate(facebookText),
                                            Statistic.current.FBCalcScore());
    uitvGameCenterResult.text = string.Format(Localization.current.Translate(gameCenterTect),
                                              Statistic.current.CalckScore());
    uitvFishBucks.text = string.Format(Constants.current.numFormat,Burse.current.ShowMoney());
    
    leaderboard = CreatableSingleton.Create<LocalLeaderboard>();
    // Post is called on every registration, so each time this menu regains control the same result
    // is posted again.
    leaderboard.Post(Statistic.current.result);
  }
  
  protected override void UnRegisterButtons ()
  {
    uibFacebook.onClicked -= OnButtonClicked;
    uibGameCenter.onClicked -= OnButtonClicked;
  }
  
  private void OnButtonClicked (UIButton b)
  {
    SoundManager.playOnce(SoundManager.Clip.Click);
    if (b.GetInstanceID() == uibFacebook.GetInstanceID())
    {
      postingDecorator.publisher = CreatableSingleton.Create<FacebookPublisher>();
      // The next level is set before posting starts, so it is in place however the post ends.
      PrepareToNextLevel();
      RegisterPublisher(postingDecorator.publisher);
      mcPosting.mcNext = mcChoosing;
      DelegateControl(mcPosting);
    }
    else
    {
      // Only two buttons are subscribed, so this branch handles uibGameCenter.
      PrepareToNextLevel();
      Burse.current.AddSomeMoney(Statistic.current.CalckScore());
      DelegateControl(mcChoosing);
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
    // Both events also remove every handler, so the first outcome pays once and this controller
    // ignores any later events from the publisher.
    p.onFailed += UnregisterPublisher;
    p.onPosted += OnPosted;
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

}
