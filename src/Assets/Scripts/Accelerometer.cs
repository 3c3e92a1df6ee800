using UnityEngine;

// device tilt (landscape) against Control.current.accelerometerPosition:
// x turns left/right, y up/down, each within -1..1
public static class Accelerometer {
    public static Vector2 value {
        get {
            Vector3 delta = Input.acceleration - Control.current.accelerometerPosition;
            return new Vector2(Mathf.Clamp(-delta.y, -1, 1), Mathf.Clamp(delta.z, -1, 1));
        }
    }

    public static void updateDefaultPosition() {
        Control.current.accelerometerPosition = Input.acceleration;
    }
}
