/*
 * Shows the progress of a posting operation. Wait starts a spinner and disables Ok, while Posted
 * or Failed stop it, show the matching text and hook Ok, which passes control to mcNext. The
 * process property is true exactly while a timer exists.
 */
using UnityEngine;

public class PostingController : MenuController
{
  public UIButton uibOk;
  public UIView uivWait;
  public UIView uivOk;
  public UITextView uitvText;
  
  public string wait;
 	public string success;
 	public string fail;
  
  private Timer timer;
  private float speed = 15;
  
  public MenuController mcNext;
  
  private bool process
  {
    get { return timer != null; }
    set
    {
      // Setting the same value again does nothing, so a second timer is never created.
      if (value == process)
        return;
      
      if (value && !process)
      {
        timer = Timer.Create<ClockTimer>(gameObject);
        timer.OnTick += OnTimerTick;
      }
      else if (!value && process)
      {
        timer.Stop();
        timer = null;
      }
      
      uibOk.disable = uivWait.show = value;
      uivOk.show = !value;
    }
  }
  
  protected override void RegisterButtons ()
  {
    // Ok is hooked here only when nothing is in progress; otherwise Posted or Failed hook it
    // later.
    if (!process)
    RegisterOkButton();
    
    uibOk.disable = uivWait.show = process;
    uivOk.show = !process;
  }
  
  protected override void UnRegisterButtons ()
  {
    uibOk.onClicked -= OnButtonsCliced;
  }
  
  private void RegisterOkButton()
  {
    uibOk.onClicked += OnButtonsCliced;
  }
  
  private void OnTimerTick(Timer t, float deltaTime)
  {
    // Spins at 15 degrees per second; a 0.02 s tick turns it 0.3 degrees.
    uivWait.transform.Rotate(Vector3.back * speed * deltaTime);
  }
  
  private void OnButtonsCliced (UIButton b)
  {
    SoundManager.playOnce(SoundManager.Clip.Click);
    DelegateControl(mcNext);
  }
  
  public void Posted()
  {
    process = false;
    uitvText.text = success;
    RegisterOkButton();
  }
  
  public void Failed()
  {
    process = false;
    uitvText.text = fail;
    RegisterOkButton();
  }
  
  public void Wait()
  {
    process = true;
    uitvText.text = wait;
  }
}
