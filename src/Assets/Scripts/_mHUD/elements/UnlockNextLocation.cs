/*
 * Offers the next location as a reward while it is not yet bought. While active, it listens for
 * task completion, sends the inventory's Back to another menu and swaps the failed text. When the
 * task reaches unlockTaskLevel, it records the location as bought, shows the completed text and
 * restores the failed text. A four-second timer then restores the completed text.
 */
using System;
using UnityEngine;

public class UnlockNextLocation : HUDElementController {
    private const float DELAY = 4f;
    public int unlockTaskLevel;
    public Level.Type nextLocation;
    public Task task;
    public UITextView complited;
    public UITextView failed;
    public string complitedText;
    public string failedText;
    public InventoryController mcInventory;
    public MenuController mcAfterInventory;
    private string textBackup;
    private string textBackupFail;
	// Use this for initialization
	void Start () {
        if(!Level.current.GetBoughtLocations()[nextLocation]) {
            activeMe(this);
        }
	}

    public override void Register() {
    }

    public override void UnRegister() {
    }

    private void OntaskComplited(Task t) {
        // Only completion at the configured task level unlocks the location; other completions are
        // ignored.
        if (t.taskIndexValue != unlockTaskLevel) {
            return;
        }
        Level.current.AddBoughtLocation(nextLocation);
        deactiveMe(this);
        textBackup = complited.text;
        complited.text = complitedText;
        failed.text = textBackupFail;
        DummyTimer timer = Timer.Create<DummyTimer>(gameObject);
        timer.SetTime(DELAY);
        timer.OnTimeIsUp += OnTimerIsUp;
    }

    private void OnTimerIsUp(Timer t) {
        deactiveMe(this);
        complited.text = textBackup;
        t.Stop();
    }

    public override void activeMe(HUDElementController hel) {
        base.activeMe(hel);
        task.Completed += OntaskComplited;
        mcInventory.mcHUD = mcAfterInventory;
        // The failed text is saved before it is replaced, so OntaskComplited can restore it.
        textBackupFail = failed.text;
        failed.text = failedText;
    }

    public override void deactiveMe(HUDElementController hel) {
        base.deactiveMe(hel);
        task.Completed -= OntaskComplited;
    }
}
