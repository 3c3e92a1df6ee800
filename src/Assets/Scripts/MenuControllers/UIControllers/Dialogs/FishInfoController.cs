/*
 * Fish detail dialog: OnFishClicked fills in the weight and a translated text. It then replaces
 * the displayed fish model with one looked up by fish type, parented here at the configured
 * position.
 */
using System;
using UnityEngine;

public class FishInfoController : MenuController {
	public UIButton uibBack;
  public UITextView uitvText;
  public UITextView uitvWeight;
	
	public FishUIInfo fishUIInfo;
	public UIDictionary uidFish;
	
	public Vector3 position;
	
	public string shootCount;
	
	protected override void RegisterButtons(){
		uilCurrent.AddElement(fishUIInfo);
		uibBack.onClicked += OnButtonClicked;
	}
	
  protected override void UnRegisterButtons (){
		uibBack.onClicked -= OnButtonClicked;
  }
	
	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		if(b.GetInstanceID() == uibBack.GetInstanceID())
			DelegateControl(mcParent);
	}

	public void OnFishClicked(Fish fish){
		uitvWeight.text = String.Format(Constants.current.numFormat, fish.weight);
		// shootCount is a translated format string whose argument is the number of hits needed:
		// health divided by player damage, rounded up, or 0 when there is no player. For example,
		// health 25 and damage 10 give 3.
		uitvText.text = String.Format(Localization.current.Translate(shootCount), 
		                Player.current != null ? Mathf.Ceil(fish.healthValue/Player.current.damageValue) : 0)
										+ Localization.current.Translate(fish.description);

		if(fishUIInfo != null){
			Destroy(fishUIInfo.gameObject);
		}
		
		fishUIInfo = (FishUIInfo) uidFish.GetElement(fish.type.ToString());
    fishUIInfo.transform.parent = transform;
    fishUIInfo.transform.localPosition = position;
    
    fishUIInfo.show = uilCurrent.show;
	}
}
