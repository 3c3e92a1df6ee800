/*
 * Drives rotation from an on-screen touch pad. Touch events move the joystick knob and forward the
 * touch vector. A show change, Register, UnRegister or touch end centres the knob and sends a zero
 * vector, so the player stops turning.
 */
using System;
using UnityEngine;

public class JoysticElement : RotationElement {
    public UIView uivJoystic;
    public UITouchPad uitpJoystic;
    #region propertys
    protected override Control.Type control {
        get { return Control.Type.Joystick; }
    }
    public override bool show {
        get {
            return base.show;
        }
        set {
            base.show = value;
            OnTouchEnded(uitpJoystic, Vector2.zero);
        }
    }
    #endregion
    #region OVERRIDED_METHODS
    public override void Register() {
        uitpJoystic.onTouchBegan += OnTouchBegan;
        uitpJoystic.onTouchEnded += OnTouchEnded;
        uitpJoystic.onTouchMoved += OnTouchMoved;
        OnTouchEnded(uitpJoystic, Vector2.zero);
    }

    public override void UnRegister() {
        uitpJoystic.onTouchBegan -= OnTouchBegan;
        uitpJoystic.onTouchEnded -= OnTouchEnded;
        uitpJoystic.onTouchMoved -= OnTouchMoved;
        OnTouchEnded(uitpJoystic, Vector2.zero);
    }
    #endregion
    private void OnTouchBegan(UITouchPad touchPad, Vector2 vector) {
        // The touch vector is scaled by half the pad width. For example, on a pad 200 wide, the
        // vector (1,0) places the knob at local x 100.
        uivJoystic.transform.localPosition = uitpJoystic.size.x / 2 *
            (Vector3.up * vector.y + Vector3.right * vector.x - Vector3.forward * 0.002f); //z position the same with UIView, but must be drawn on top of it
    }

    private void OnTouchMoved(UITouchPad touchPad, Vector2 vector) {
        // Clamps the vector to length 1, so the knob stays inside the pad and rotation strength
        // stays at most 1; for example, (3,4) becomes (0.6,0.8).
        if(vector.sqrMagnitude > 1) {
            vector.Normalize();
        }
        OnTouchBegan(touchPad, vector);
        rotationChange(vector);
    }

    private void OnTouchEnded(UITouchPad touchPad, Vector2 vector) {
        rotationChange(Vector3.zero);
        OnTouchBegan(touchPad, Vector2.zero);
    }
}
