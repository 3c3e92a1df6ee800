/*
 * Drives the logo scene: Awake sets up shared services and chooses the label state and position
 * from constants by app type and screen proportion, and Start arms a timer that loads the main
 * menu after sceneTime.
 */
using UnityEngine;

public class SF2LogoController : MenuController 
{
	public UIIndicator uiiLable;
	public float sceneTime;
	
	
	public enum LableState
	{
		Pro 	= 0,
		HD		= 1,
		HD_Pro	= 2,
		Lite	= 3,
	}
	
	
	
	private void Awake()
	{
		Keyboard.fix();
		
		ADManager.Create();
		
		CreatableSingleton.Create<LeaderboardPublisher>();
		
		// The integer value of the enum member is the state passed to the indicator.
		uiiLable.ChangeState( (int)Constants.GetDataFromPairArray<RuntimeAppInfo.Type, LableState>(Constants.current.logoLableStates, RuntimeAppInfo.current.type) );
		uiiLable.transform.localPosition = Constants.GetDataFromPairArray<ScreenInfo.Proportion, Vector3>(Constants.current.lablePositions, ScreenInfo.current.proportion);
		
		ScreenInfo.current.SetTextures();
	}
	
	private void Start()
	{
		DummyTimer timer = Timer.Create<DummyTimer>(gameObject);
		timer.SetTime(sceneTime);
		timer.OnTimeIsUp += OnTimeIsUp;
		
		GetDelegateControl(null);
	}
	
	protected override void RegisterButtons ()
	{
	}
	
	protected override void UnRegisterButtons ()
	{
	}

	private void OnTimeIsUp(Timer t)
	{
		t.Stop();
		
		Level.current.Load(Level.Type.MainMenu);
	}	
}
