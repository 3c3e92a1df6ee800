/*
 * First-run language picker that stores the chosen language and leads to the main menu, or to a
 * loading screen when the language changed.
 */
using UnityEngine;

public class DefaultLanguageController : MenuController
{
	public UIButton uibEnglish;
	public UIButton uibSpanish;
	public MenuController mcMainMenu;
	public MenuController mcLoading;
	
	protected override void RegisterButtons(){
		uibEnglish.onClicked += OnButtonClicked;
		uibSpanish.onClicked += OnButtonClicked;
	}
	
  protected override void UnRegisterButtons (){
		uibEnglish.onClicked -= OnButtonClicked;
		uibSpanish.onClicked -= OnButtonClicked;
	}
	
	private void OnButtonClicked(UIButton b){
		SoundManager.playOnce(SoundManager.Clip.Click);
		int instanceID = b.GetInstanceID();
		
		// Writes the current language so the key exists even when the same language is picked
		// again.
		Localization.current.useLanguage = true;
		
		// Sets up the level to load as the current type, so the loading screen reloads the same
		// scene with the new texts.
		Level.current.param = Level.Param.Level;
		Level.current.nextLevel = Level.current.type;
		bool languageChanged = false;
		if(instanceID == uibEnglish.GetInstanceID()){
			languageChanged = SetLanguage(SystemLanguage.English);
		}else if(instanceID == uibSpanish.GetInstanceID()){
			languageChanged = SetLanguage(SystemLanguage.Spanish);
		}
		if(languageChanged) DelegateControl(mcLoading);
		else DelegateControl(mcMainMenu);
	}
	
	private bool SetLanguage(SystemLanguage lang){
		if(lang == Localization.current.language) return false;
		// The language must be stored before Create, because the constructor reads it to choose
		// the resource file.
		Localization.current.language = lang;
		
		Localization.Create();
		return true;
	}
}
