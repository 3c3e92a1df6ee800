/*
 * Holds one platform-specific ad adapter, built by Create: Inneractive on Android and AdMob on
 * every other platform. The AD base class ties banner visibility to a stored "ADs" preference, so
 * the banner is shown only while ads are enabled. Subclasses supply the real show call, the
 * position and the size. The static reference is cleared when the manager component is destroyed.
 */
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public abstract class AD : CreatableSingleton
    {
        private bool showValue = false;

        public bool show
        {
            get { return showValue; }
            set
            {
                // Asking to show while ads are disabled turns into a hide request.
                value &= useADs;
                // Skips the platform call when visibility is unchanged.
                if (showValue == value)
                    return;
                showValue = value;
                Show(showValue);
            }
        }
        public bool useADs
        {
            // With no stored value, free builds default to 1, so ads start enabled.
            get { return PlayerPrefs.GetInt("ADs", RuntimeAppInfo.current.isFree ? 1 : 0) != 0; }
            set 
            {
                PlayerPrefs.SetInt("ADs", value ? 1 : 0);
                // Disabling ads hides the banner; enabling them does not show it by itself.
                show &= value;
            }
        }
        public abstract Vector2 position { set; }
        public abstract Vector2 size { set; }

        protected abstract void Show(bool show);

    }

    private static AD ad = null;

    public static AD current { get { return ad; } }

    void OnDestroy()
    {
        ad = null;
    }

    public static AD Create()
    {
        // Each call replaces the stored adapter with a new one.
        if (RuntimeAppInfo.current.platform == RuntimePlatform.Android)
            ad = CreatableSingleton.Create<InneractiveAndroidAdapter>();
        else
            ad = CreatableSingleton.Create<AdMobIOSAdapter>();
        return ad;
    }
}
