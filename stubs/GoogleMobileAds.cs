// Stand-in for the AdMob plugin (GoogleMobileAds.Api), with no network: a loaded banner shows and
// hides, a loaded full-screen ad shows.
namespace GoogleMobileAds.Api
{
	public enum AdSize
	{
		Banner
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdRequest
	{
	}

	public class BannerView
	{
		bool loaded;

		public bool isShowing { get; private set; }

		public BannerView (string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd (AdRequest request) => loaded = true;

		public void Show () => isShowing = loaded;

		public void Hide () => isShowing = false;
	}

	public class InterstitialAd
	{
		bool loaded;

		public bool isShowing { get; private set; }

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request) => loaded = true;

		public bool IsLoaded () => loaded;

		public void Show () => isShowing = loaded;
	}
}
