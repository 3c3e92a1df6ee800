/*
 * Opens the quit message and pauses the game on every Escape press.
 */
using UnityEngine;

public class ApplicationQuitHookControllerv2 : MenuController {
	
	public ApplicationQuitHook appQuitMessage;
	public MenuController prevMC;
	
	private bool register;
	
	void Start(){
		appQuitMessage.uilCurrent.show = false;
	}

	void OnLevelWasLoaded(int id){
	}

	void Update(){
		// With no open-state check, pressing Escape again re-delegates and pauses again.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Hook();
		}
	}
	
	void Hook(){
		DelegateControl(appQuitMessage);
		
		Game.current.pause = true;
	}
	
	protected override void RegisterButtons(){
		return;
	}
	
  protected override void UnRegisterButtons (){
    return;
  }
}
