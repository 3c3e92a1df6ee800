/*
 * Shows a quit confirmation: Yes quits the application, while No detaches from its parent menu and
 * hands control back to the hook controller.
 */
using UnityEngine;

public class ApplicationQuitHook : MenuController{
	public ApplicationQuitHookController controller;
	public UIButton buttonYes;
	public UIButton buttonNo;

	void OnPress(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		if(b.GetInstanceID() == buttonYes.GetInstanceID()){
			Application.Quit();
		}else if(b.GetInstanceID() == buttonNo.GetInstanceID()){
			// Both links are cleared first, so the parent no longer holds this dialog as its
			// delegate when the decorator and controller run.
			if(mcParent){
				mcParent.delegateController = null;
				mcParent = null;
			}
			postDecorator.Run(this);
			controller.HookFinished();
			UnRegisterButtons();
		}
	}
  
	protected override void RegisterButtons(){
		buttonYes.onClicked += OnPress;
		buttonNo.onClicked += OnPress;
	}
	
  protected override void UnRegisterButtons (){
    buttonYes.onClicked -= OnPress;
		buttonNo.onClicked -= OnPress;
  }
}
