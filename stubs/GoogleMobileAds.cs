// Stand-in for the AdMob plug-in (namespace GoogleMobileAds.Api). There is no ad network here: an
// interstitial is loaded as soon as it is asked for, and showing it prints a line.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd (AdRequest request) => loaded = true;
		public bool IsLoaded () => loaded;
		public void Show () => UnityEngine.Debug.Log ("Interstitial " + adUnitId + " shown");
	}
}
