/*
 * Base for HUD input elements that turn a control scheme into rotation vectors for the player.
 * Each subclass names the control type it serves, and the element shows and forwards vectors only
 * while that type is current in Control. When the control changes, the matching element subscribes
 * the player's OnChangePosition to RotationChange and fades in. Every other element fades out,
 * unsubscribes and calls UnRegister. Subclasses raise vectors through rotationChange.
 */
using System;
using UnityEngine;

public abstract class RotationElement : HUDElementController {
    public PlayerController pc;
    private float delay = 0.2f;
    public event Action<Vector2> RotationChange;
    #region propertys
    protected abstract Control.Type control {
        get;
    }

    public override bool show {
        get {
            return base.show;
        }
        set {
            // Setting show to true has no effect unless this element's control type is the active
            // one, so a subclass cannot show a scheme that is not in use.
            base.show = value && control == Control.current.type;
        }
    }
    #endregion
    #region MONOBEHAVIOUR_FUNCTIONS
    // Awake is called when the script instance is being loaded.
    void Awake() {
        Control.current.OnControlChanged += OnControlChanged;
        if(control == Control.current.type) {
            RotationChange += pc.OnChangePosition;
        }
        OnAwake();
    }

    // Use this for initialization
    void Start() {
        if (Control.current.type == control) {
            activeMe(this);
        } else {
            show = false;
        }
        OnStart();
    }
    #endregion
    protected void OnControlChanged(Control source, Control.Type c) {
        if (c == control) {
            GetControl();
            UIFade.FadeIn(this, delay);
        } else {
            deactiveMe(this);
            UIFade.FadeOut(this, delay);
            RotationChange -= pc.OnChangePosition;
            UnRegister();
        }
    }

    protected void rotationChange(Vector2 vector) {
        if(RotationChange != null) {
            RotationChange(vector);
        }
    }

    protected virtual void OnAwake() { }

    private void OnDestroy() {
        Control.current.OnControlChanged -= OnControlChanged;
    }

    private void GetControl() {
        activeMe(this);
        RotationChange += pc.OnChangePosition;

        if (show) {
            Register();
        }
    }
}
