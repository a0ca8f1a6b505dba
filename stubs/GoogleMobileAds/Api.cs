// Stand-in for the Google Mobile Ads plug-in's API (GoogleMobileAds.Api): an interstitial that is ready
// as soon as it is loaded and prints when shown. No ad network is reached.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}
	
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}
			
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
	
	public class InterstitialAd
	{
		private string adUnitId;
		private bool loaded;
		
		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}
		
		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}
		
		public bool IsLoaded()
		{
			return loaded;
		}
		
		public void Show()
		{
			Console.WriteLine("[Ad] interstitial " + adUnitId + " shown");
		}
		
		public void Destroy()
		{
			loaded = false;
		}
	}
}
