/*
 * Shows the shoot button while underwater and the speargun is ready. A click hands HUD control to
 * the shoot controller, hides the element and waits for the speargun's Reloaded event. On reload
 * the element returns unless the player is above water. Environment.UnderWater changes show or
 * hide it directly.
 */
using System;
using UnityEngine;

public class ShootElement : HUDElementController {
    public UIButton uibShoot;
    public ShootController mcShoot;
    public Speargun speargun;
    #region propertys
    public bool activeElement {
        get {
            // Visibility is read from whether HUDController currently holds an element of type
            // Shoot, not from a local flag.
            return HUDController.current.FindHUDElementOfType(Type.Shoot) >= 0;
        }
        set {
            if (value) {
                activeMe(this);
            } else {
                deactiveMe(this);
            }
        }
    }
    #endregion
    #region MONOBEHAVIOUR_FUNCTIONS
    // Awake is called when the script instance is being loaded.
    void Awake() {
        Environment.UnderWater += OnEnvironmentChanged;
    }

    // Use this for initialization
    void Start() {
        OnStart();
    }
    #endregion
    #region MenuController
    public override void Register() {
        uibShoot.onClicked += OnShootClicked;
    }
    public override void UnRegister() {
        uibShoot.onClicked -= OnShootClicked;
    }
    #endregion

    #region EVENT_HANDLERS
    private void OnShootClicked(UIButton b) {
        if (HUDController.current != null) {
            HUDController.current.DelegateControlTo(mcShoot);
        }
        speargun.Reloaded += OnReloaded;
        if (activeElement) {
            activeElement = false;
        }
    }

    private void OnReloaded() {
        // Unsubscribes right away, so one click is matched by one reload.
        speargun.Reloaded -= OnReloaded;
        if (!activeElement && !Environment.isAboveWater) {
            activeElement = true;
        }
    }

    private void OnEnvironmentChanged(bool arg) {
        if (activeElement != arg) {
            activeElement = arg;
        }
    }
    #endregion
}
