/*
 * Wraps the AdMobIOS banner. OnCreate sets it up from settings keyed by app type and starts a
 * clock timer. While the banner is shown, each tick polls the device orientation and pushes a
 * change to the banner. The constructor's map sends each landscape device orientation to the
 * opposite-named banner orientation. Portrait, face-up or unknown readings fall back to the last
 * landscape value, so the banner only ever gets one of the two mapped values. The size setter
 * picks the largest standard banner that fits strictly inside the requested size.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdMobIOSAdapter : ADManager.AD
{
    public AdMobIOSAdapter()
    {
        var pseudonyms = new Dictionary<string, string>();
        pseudonyms.Add(DeviceOrientation.LandscapeRight.ToString(), AdMobIOS.BannerOrientation.LandscapeLeft.ToString());
        pseudonyms.Add(DeviceOrientation.LandscapeLeft.ToString(), AdMobIOS.BannerOrientation.LandscapeRight.ToString());
        orientationPseudonyms = pseudonyms;
    }

    private AdMobIOS admob;
    private Timer rotationTimer;
    private bool showFlag = false;
    private DeviceOrientation orientation
    {
        // Maps the checked orientation to a banner orientation name, then parses that name back
        // into the banner enum.
        set { admob.orientation = (AdMobIOS.BannerOrientation)System.Enum.Parse(typeof(AdMobIOS.BannerOrientation), orientationPseudonyms[CheckDeviceOrientation(value).ToString()]); }
    }
    /// <summary>
    /// Starts on a mapped key, so the fallback in CheckDeviceOrientation always finds an entry.
    /// </summary>
    private DeviceOrientation lastOrientation = DeviceOrientation.LandscapeRight;
    private Dictionary<string, string> orientationPseudonyms;

    public override Vector2 position
    {
        set { admob.position = value; }
    }

    public override Vector2 size
    {
        set
        {
            AdMobIOS.BannerSize bannerSize = AdMobIOS.BannerSize.kGADAdSizeBanner;
            // Comparisons are strict. For example, 800x100 gives Leaderboard, exactly 728x90 gives
            // FullBanner, and 320x50 keeps the default Banner.
            if (value.x > 728 && value.y > 90)
                bannerSize = AdMobIOS.BannerSize.kGADAdSizeLeaderboard;
            else if (value.x > 468 && value.y > 60)
                bannerSize = AdMobIOS.BannerSize.kGADAdSizeFullBanner;
            else if (value.x > 300 && value.y > 200)
                bannerSize = AdMobIOS.BannerSize.kGADAdSizeBanner;
            admob.size = bannerSize;
        }
    }

    void OnDestroy()
    {
        if (rotationTimer != null)
            Destroy(rotationTimer);
    }

    protected override void OnCreate()
    {
        var aMobParams = Constants.GetDataFromPairArray(Constants.current.adMobParams, RuntimeAppInfo.current.type);
        // Starts in auto-rotate; the first change seen by the timer switches to an explicit
        // orientation.
        admob = AdMobIOS.Init(aMobParams.id, aMobParams.size, AdMobIOS.BannerOrientation.kGADAutoRotate);
        rotationTimer = Timer.Create<ClockTimer>(gameObject);
        rotationTimer.OnTick += OnTimerTick;
        // Keeps the banner and this adapter alive across scene loads.
        DontDestroyOnLoad(admob);
        DontDestroyOnLoad(this);
    }

    protected override void Show(bool show)
    {
        // showFlag mirrors visibility so the timer can stop working while the banner is hidden.
        admob.show = showFlag = show;
    }

    void OnTimerTick(Timer timer, float deltaTime)
    {
        if (!showFlag)
            return;
        DeviceOrientation curOrientation = CheckDeviceOrientation(Input.deviceOrientation);
        // Only an actual change reaches the banner, not every tick.
        if (lastOrientation != curOrientation)
        {
            orientation = lastOrientation = curOrientation;
        }
    }

    private DeviceOrientation CheckDeviceOrientation(DeviceOrientation orientation)
    {
        // Checks by enum name, since the map is keyed by strings.
        return orientationPseudonyms.ContainsKey(orientation.ToString()) ? orientation : lastOrientation;
    }
}
