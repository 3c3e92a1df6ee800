/*
 * Waiting screen that counts down waitTime seconds while showing an ad, then hands control to the
 * loading menu. A button lets the player buy the item to skip the wait: the countdown pauses and
 * the button and ad are removed until the purchase reports back. Success turns ads off and ends
 * the wait. Failure resumes the countdown and shows the ad again.
 */
using UnityEngine;

public class WaitingController : MenuController 
{
	public UIButton uibNoADs;
	public UITextView uitvText;
	
	public string form;
	public string second;
	public string seconds;
	public string item;
	private Timer timer;
	
	public MenuController mcLoading;
	
	public PurchaseController purchaseController;
	
	public float waitTime = 6f;
	public Vector2 adPosition = new Vector2(0, 0.5f);
	
	
	private void OnTimerTick(Timer t, float deltaTime)
	{
		// Counts whole seconds left, rounded down; for example, waitTime 6 and rate 0.5 give 3.
		int value = Mathf.FloorToInt((1-t.rate) * waitTime);
		
		// The singular word is used for 0 and 1 and the plural from 2 up.
		uitvText.text = string.Format(Localization.current.Translate(form), 
									  value,
									  Localization.current.Translate(value < 2 ? second : seconds));
	}
	
	protected override void RegisterButtons ()
	{
		timer = Timer.Create<ClockTimer>(gameObject);
		timer.SetTime(waitTime);
		timer.OnTick += OnTimerTick;
		timer.OnTimeIsUp += (Timer t)=>{t.Stop(); WaitEnded();};
		
		
		ActiveButtons();
		
	}
	
	protected override void UnRegisterButtons ()
	{
		uibNoADs.onClicked -= OnButtonClicked;
		
		if(ADManager.current == null)
		{return;}
		
		ADManager.current.show = false;
	}

	private void OnButtonClicked(UIButton b)
	{
		SoundManager.playOnce(SoundManager.Clip.Click);
		timer.Pause(true);
		BuyItem(item);
	}
	
	private void WaitEnded()
	{
		DelegateControl(mcLoading);
	}
	
	
	private void ActiveButtons()
	{	
		timer.Pause(false);
		
		uibNoADs.onClicked += OnButtonClicked;
		
		if(ADManager.current == null)
		{return;}
		
		ADManager.current.position = adPosition;
		ADManager.current.show = true;
	}
	
	private void BuyItem(string item)
	{
		UnRegisterButtons();
		
		purchaseController.OnPurchasedJob = OnSuccess;
		purchaseController.OnFailedJob = OnFailed;
		purchaseController.BuyItem(item);
	}
	
	private void OnFailed(string message)
	{
		ActiveButtons();
	}
	
	private void OnSuccess(string message)
	{
		if(ADManager.current != null)
			ADManager.current.useADs = false;
		
		WaitEnded();
	}
}
