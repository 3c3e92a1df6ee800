/*
 * Language menu. Back returns to the parent menu. Choosing a language other than the current one
 * sets it, rebuilds the localization and reloads the current level through the loading menu.
 */
using UnityEngine;

public class LanguageController : MenuController {
    public UIButton uibBack;
    public UIButton uibEnglish;
    public UIButton uibSpanish;
    public MenuController mcLoading;
    protected override void RegisterButtons() {
        uibBack.onClicked += OnButtonClicked;
        uibEnglish.onClicked += OnButtonClicked;
        uibSpanish.onClicked += OnButtonClicked;
    }

    protected override void UnRegisterButtons() {
        uibBack.onClicked -= OnButtonClicked;
        uibEnglish.onClicked -= OnButtonClicked;
        uibSpanish.onClicked -= OnButtonClicked;
    }

    private void OnButtonClicked(UIButton b) {
        SoundManager.playOnce(SoundManager.Clip.Click);

        // Buttons are matched by instance ID, so only the three assigned buttons trigger an
        // action.
        int id = b.GetInstanceID();
        if (id == uibBack.GetInstanceID()) {
            DelegateControl(mcParent);
        } else if(id == uibEnglish.GetInstanceID()) {
            if (!ChangeLanguage(SystemLanguage.English)) {
                return;
            }
            // Sets the next level to the current one, so the loading menu reloads the same level.
            Level.current.nextLevel = Level.current.type;
            DelegateControl(mcLoading);
        } else if(id == uibSpanish.GetInstanceID()) {
            if (!ChangeLanguage(SystemLanguage.Spanish)) {
                return;
            }
            Level.current.nextLevel = Level.current.type;
            DelegateControl(mcLoading);
        }
    }

    private bool ChangeLanguage(SystemLanguage lang) {
        // Picking the current language returns false, so the click does nothing and the menu stays
        // open.
        if((lang == Localization.current.language)) {
            return false; 
        }
        Localization.current.language = lang;
        Localization.Create();
        return true;
    }
}
