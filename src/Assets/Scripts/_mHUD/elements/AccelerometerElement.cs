/*
 * Feeds accelerometer readings to the player as rotation. A fixed timer stays paused until
 * Register, then emits the accelerometer value doubled on each tick. UnRegister pauses it again.
 */
using System;
using UnityEngine;

public class AccelerometerElement : RotationElement {
    private Timer timer;
    #region propertys
    protected override Control.Type control {
        get { return Control.Type.Accelerometer; }
    }
    #endregion
    #region OVERRIDED_METHODS
    protected override void OnAwake() {
        timer = Timer.Create<FixedTimer>(gameObject);
        timer.OnTick += (Timer t, float deltaTime) => {
            rotationChange(Accelerometer.value * 2);
        };
        timer.Pause(true);
    }
    public override void Register() {
        timer.Pause(false);
    }

    public override void UnRegister() {
        timer.Pause(true);
    }
    #endregion
}
