/*
 * Level-end prompt whose buttons choose the next level to load and then pass control to mcNext.
 * Continue is offered only when the next scene's location has been bought; otherwise the closed
 * text shows and Continue is hidden.
 */
using UnityEngine;

public class AreYouReady : MenuController
{
	public UIButton uibContinue;
	public UIButton uibRetry;
	public UIButton uibHome;
	public UITextView uitvText;
	
	public string openTest;
	public string closeText;
	
	public Level.Type nextScene;
	public MenuController mcNext;
	
	protected override void RegisterButtons(){
		if(Level.current.GetBoughtLocations()[nextScene]){
			uibContinue.onClicked += OnButtonClicked;
			uitvText.text = openTest;
		}else{
			uitvText.text = closeText;
			uibContinue.show = false;
		}
 		uibHome.onClicked += OnButtonClicked;
 		uibRetry.onClicked += OnButtonClicked;
	}
	
  /// <summary>
  /// Continue may never have been subscribed, and removing an absent handler from a C# event does
  /// nothing.
  /// </summary>
  protected override void UnRegisterButtons (){
 		uibContinue.onClicked -= OnButtonClicked;
 		uibHome.onClicked -= OnButtonClicked;
 		uibRetry.onClicked -= OnButtonClicked;
  }
	
	/// <summary>
	/// Every branch sets param to Level, and Retry reloads the current level type. A button that
	/// matches no branch still delegates to mcNext.
	/// </summary>
	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		int instanceID = b.GetInstanceID();
		if(instanceID == uibHome.GetInstanceID()){
			Level.current.nextLevel = Level.Type.MainMenu;
			Level.current.param = Level.Param.Level;
		}else if(instanceID == uibRetry.GetInstanceID()){
			Level.current.nextLevel = Level.current.type;
			Level.current.param = Level.Param.Level;
		}else if(instanceID == uibContinue.GetInstanceID()){
			Level.current.nextLevel = nextScene;
			Level.current.param = Level.Param.Level;
		}
		DelegateControl(mcNext);
	}
}
