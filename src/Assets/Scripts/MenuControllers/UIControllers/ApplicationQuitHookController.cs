/*
 * Catches Escape on non-iPhone platforms and opens a quit-confirmation dialog over whichever
 * start-menu panel is visible. It pauses the game and persists across scene loads. HookFinished,
 * called when the dialog closes, restores the earlier pause state.
 */
using UnityEngine;

public class ApplicationQuitHookController : MenuController {
	
	public ApplicationQuitHook appQuitHook;
	
	private bool gameWasPaused;
	private bool hookIsActive;
	private bool register;
	
	void Start(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		DontDestroyOnLoad(appQuitHook);
		appQuitHook.uilCurrent.show = false;
	}

	void OnLevelWasLoaded(int id){
		// A new scene has a new UIManager, so the dialog buttons must be added to it again.
		register = false;
	}
	void Update(){
		// hookIsActive blocks reopening the dialog while it is already shown.
		if(!hookIsActive && Input.GetKeyDown(KeyCode.Escape)){
			Hook();
		}
	}
	
	void Hook(){
		Application.CancelQuit();
		UIManager uim = UIManager.current;
		if(!uim || !uim.GetComponent<StartMenuController>()) return;
		
		if(!register){
			register = true;
			transform.rotation = uim.transform.rotation;
			uim.AddElement(appQuitHook.buttonNo);
			uim.AddElement(appQuitHook.buttonYes);
		}
		foreach(MenuController mc in uim.GetComponent<StartMenuController>().mcs)
		if(mc.uilCurrent.show){
			appQuitHook.GetDelegateControl(mc);
			gameWasPaused = Game.current.pause;
			Game.current.pause = true;
			hookIsActive = true;
			break;
		}
	}
	
	public void HookFinished(){
		Game.current.pause = gameWasPaused;
		hookIsActive = false;
	}
	
	protected override void RegisterButtons(){
		return;
	}
	
  protected override void UnRegisterButtons (){
    return;
  }
}
