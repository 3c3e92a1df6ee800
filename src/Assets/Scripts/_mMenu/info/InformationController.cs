/*
 * Information screen with a single Back button that plays a click and passes control to mcNext.
 */
using UnityEngine;

public class InformationController : MenuController {
    public UIButton uibBack;
    public UITextView uitvText;
    public MenuController mcNext;
    protected override void RegisterButtons() {
        uibBack.onClicked += OnButtonClicked;
    }

    protected override void UnRegisterButtons() {
        uibBack.onClicked -= OnButtonClicked;
    }

    /// <summary>
    /// Virtual, so subclasses can change what Back does.
    /// </summary>
    protected virtual void OnButtonClicked(UIButton b) {
        SoundManager.playOnce(SoundManager.Clip.Click);
        DelegateControl(mcNext);
    }
}
