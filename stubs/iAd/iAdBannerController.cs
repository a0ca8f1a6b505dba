// Stand-in for the iAd plug-in's iAdBannerController: an interstitial that only prints when shown.
using System;

public class iAdBannerController
{
	public static iAdBannerController instance = new iAdBannerController();
	
	public void ShowInterstitialAd()
	{
		Console.WriteLine("[iAd] interstitial shown");
	}
}
