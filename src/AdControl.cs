/*
 * Shows AdMob interstitials through DisplayAd no more often than every 20 seconds, and loads them
 * only when StatVars does not report the supported state; otherwise interstitial stays null and
 * nothing shows. Start sends a priority request whose reply can set block flags while an ad loads,
 * and a shown ad is replaced by a new one ten seconds later.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AdControl : MonoBehaviour {
	public static AdControl instance;

	private InterstitialAd interstitial;
	private bool iAdReady;
	private AdRequest request;
	private bool[] block = new bool[1];
	/// <summary>
	/// Starting at -30 lets the first DisplayAd pass the gate at once: at Time.time 0, 0 - (-30) =
	/// 30, which is more than 20.
	/// </summary>
	private float lastAd = -30f;
	
	void Awake () {
		instance = FindObjectOfType(typeof(AdControl)) as AdControl;
	}
	
	void Start () {		

		StatVars.GetHasSupported();
		
		if (!StatVars.ReturnHasSupported()) {
			Invoke("PrepareInterstitial", Time.deltaTime);
		}
	}
	
	#region Rest Kit
	public WWW POST (string url) {
		
		WWW www = new WWW (url);
		StartCoroutine(WaitForRequest(www));
		
		return (www);
	}
	
	private IEnumerator WaitForRequest(WWW www){
		
		yield return www;
		
		if (www.error == null) {
			
			string returnStr = www.text;
			
			ProcessPriority(returnStr);
		}
	}
	#endregion Rest Kit
	
	#region Process
	void ProcessPriority (string str) {
		
		string[] split = str.Split (';');
		
		string s = string.Empty;
		
		for (int i = 0; i < split.Length; i++) {
		
			// For a segment such as "block=0", the characters from index 6 on are read as digits,
			// so block[0] is set and ShowAdMob stops showing ads.
			if (split[i].Contains ("block") && split[i].Length >= 6) {

				s = split[i].Substring (6, split[i].Length - 6);
				
				for (int j = 0; j < s.Length; j++) {
					short parsed;
					if (!short.TryParse (s[j].ToString (), out parsed))
						continue;
					
					int convert = parsed;
					
					if (convert > 20)
						convert -= 48;
					
					if (convert < 0 || convert >= block.Length)
						continue;
					
					Debug.Log ("This is priority number " + convert.ToString ());
					
					block[convert] = true;
				}
			}
		}
	
	}
	#endregion Process	
	
	#region AdMob
	void AdMobInit( ) {
		
		interstitial = new InterstitialAd (StatVars.ReturnAdMobUnitID ());
		request = new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID").Build();
		
		interstitial.LoadAd(request);
	}
	
	
	void PrepareInterstitial() {
	
		bool completed = false;
		
		if (!completed)
			POST ("http://ads-config.example/priority.php");
			
		if (!completed)
			AdMobInit();
	}
	#endregion AdMob
	
	bool ShowAdMob( ) {
		if (interstitial != null && interstitial.IsLoaded() && !block[0]) {
			// Show the ad, assumes the user has a good connection.
			
			interstitial.Show();
			
			Invoke ("LoadAdMob", 10f);
			
			return (true);
		}
		else {
			return (false);
		}
	}
	
	void LoadAdMob () {
		interstitial.Destroy ();
		
		AdMobInit ();
	}
	
	bool ShowiAd() {
		
		if (iAdReady && !block[1]) {
			iAdBannerController.instance.ShowInterstitialAd();
			return (true);
		}
		else 
			return (false);
	}
		
	public void DisplayAd () {
		if (Time.time - lastAd > 20f) {
			
			bool shownAd = false;
			
			shownAd = ShowAdMob();
			
			// lastAd moves only when an ad was shown, so a failed attempt does not restart the
			// wait.
			if (shownAd)
				lastAd = Time.time;
		}
	}
}
