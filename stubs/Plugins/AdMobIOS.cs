// Stand-in for the AdMob iOS plug-in: a banner that keeps its position, size, orientation and shown state and draws nothing.
using UnityEngine;

public class AdMobIOS : MonoBehaviour
{
	public enum BannerSize { kGADAdSizeBanner, kGADAdSizeFullBanner, kGADAdSizeLeaderboard }
	public enum BannerOrientation { LandscapeLeft, LandscapeRight, kGADAutoRotate }

	public string publisherID;
	public BannerSize size;
	public BannerOrientation orientation;
	public Vector2 position;
	public bool show;

	public static AdMobIOS Init(string publisherID, BannerSize size, BannerOrientation orientation)
	{
		AdMobIOS ad = new GameObject("AdMobIOS").AddComponent<AdMobIOS>();
		ad.publisherID = publisherID;
		ad.size = size;
		ad.orientation = orientation;
		return ad;
	}
}
