/*
 * Loading screen. Each time it takes control, it shows the next loading tip, cycling through
 * loadingInfo with the index kept in PlayerPrefs. After showLoadingInfoDelay seconds it loads
 * Level.current.nextLevel.
 */
using System;

public class LoadingController : MenuController {
    public UITextView uitvText;
    public UITextView uitvLoading;
    public string[] loadingInfo;
    public int lodingInfoIndex {
        get {
            return UnityEngine.PlayerPrefs.GetInt("loadingInfo", 0);
        }
        set {
            UnityEngine.PlayerPrefs.SetInt("loadingInfo", value);
        }
    }

    private static Action<Timer> aw;
    public float showLoadingInfoDelay = 3;

    private void Awake() {
        
    }

    protected override void RegisterButtons() {
        uitvText.text = loadingInfo[GetNextIndex()];
        uitvLoading.text = uitvLoading.stringID;
        ClockTimer timer = Timer.Create<ClockTimer>(gameObject);
        timer.SetTime(showLoadingInfoDelay);
        timer.OnTimeIsUp += (Timer t) => {
            t.Stop();
            Level.current.Load(Level.current.nextLevel);
        };
    }

    protected override void UnRegisterButtons() {
    }

    private int GetNextIndex() {
        // Advances the index, wraps it by the tip count and stores it; for example, with 4 tips a
        // stored 3 gives 0.
        return lodingInfoIndex = (lodingInfoIndex + 1) % loadingInfo.Length;
    }
}
