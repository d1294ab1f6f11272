// Stand-in for the AdMob ad plug-in: there is no ad network here, so no ad is ever shown.

/// <summary>
/// The ad plug-in's one shared instance; an interstitial ad asked for is only written down.
/// </summary>
public class AdmobAd
{
	private static AdmobAd _instance = new AdmobAd ();

	public static AdmobAd Instance ()
	{
		return _instance;
	}

	public void LoadInterstitialAd (bool option)
	{
		System.Console.WriteLine ("AdmobAd: an interstitial ad was asked for (none is shown here)");
	}
}
