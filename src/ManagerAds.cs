using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests the banner and the full-screen ad once, when the menu loads.
/// </summary>
public class ManagerAds : MonoBehaviour
{
	public static ManagerAds Ins;
	public static bool isRequestAds;
	public string idBanner;
	public string idFull;
	public BannerView bannerView;
	public InterstitialAd interstitial;

	void Awake ()
	{
		if (Ins == null) {
			Ins = this;
		}
		bannerView = new BannerView (idBanner, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest ());
		interstitial = new InterstitialAd (idFull);
		interstitial.LoadAd (new AdRequest ());
		isRequestAds = true;
	}

	public void ShowBanner ()
	{
		bannerView.Show ();
	}

	public void ShowFull ()
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
