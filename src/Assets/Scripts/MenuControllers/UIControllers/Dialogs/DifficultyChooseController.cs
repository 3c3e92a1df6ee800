/*
 * Difficulty picker: each difficulty button stores the choice on Game.current, marks the level
 * parameter and passes control to the loading controller. Back returns to the parent menu without
 * changing anything.
 */
using UnityEngine;

public class DifficultyChooseController : MenuController {
	public UIButton uibEasy;
	public UIButton uibNormal;
	public UIButton uibHard;
	public UIButton uibBack;
	public MenuController mcLoading;
  
	protected override void RegisterButtons(){
		uibBack.onClicked += OnButtonClicked;
		uibEasy.onClicked += OnButtonClicked;
		uibNormal.onClicked += OnButtonClicked;
		uibHard.onClicked += OnButtonClicked;
	}
	
  protected override void UnRegisterButtons (){
		uibBack.onClicked -= OnButtonClicked;
		uibEasy.onClicked -= OnButtonClicked;
		uibNormal.onClicked -= OnButtonClicked;
		uibHard.onClicked -= OnButtonClicked;
  }
	
	/// <summary>
	/// The three difficulty branches differ only in the value stored. A new difficulty would need
	/// its own button, registration, unregistration and branch here.
	/// </summary>
	protected void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		int instanceID = b.GetInstanceID();
		if(instanceID == uibEasy.GetInstanceID()){
			Level.current.param = Level.Param.Level;
			Game.current.difficulty = Game.Difficulty.Easy;
			DelegateControl(mcLoading);
		}else if(instanceID == uibNormal.GetInstanceID()){
			Level.current.param = Level.Param.Level;
			Game.current.difficulty = Game.Difficulty.Normal;
			DelegateControl(mcLoading);
		}else if(instanceID == uibHard.GetInstanceID()){
			Level.current.param = Level.Param.Level;
			Game.current.difficulty = Game.Difficulty.Hard;
			DelegateControl(mcLoading);
		}else if(instanceID == uibBack.GetInstanceID()){
			DelegateControl(mcParent);
		}
	}
}
