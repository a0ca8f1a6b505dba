/*
 * Holds app-wide settings and session state in static fields, exposed through small getters, and
 * handles the unlock purchase and text search. The supported flag lives in memory but is loaded
 * from and written to PlayerPrefs under HasSupported. GetHasSupported must therefore run before
 * ReturnHasSupported reflects an earlier session. A successful or already-owned purchase goes
 * through ConcludePurchase, which persists the flag.
 */
using UnityEngine;


public class StatVars : MonoBehaviour {
	private static bool hasSetPersistants = false;
	public static bool hasLoaded = false;
	
	private static string appTitle = "Investing",
	unlockPackage = "renvarel.investing.unlock",
	andUnlockPackage = "renvarel.investing.unlock",
	iTunesLink = "https://itunes.apple.com/app/investing-creating-wealth/idYOUR_APP_ID?at=YOUR_AFFILIATE_TOKEN",
	gPlayLink = "https://play.google.com/store/apps/details?id=com.renvarel.investing",
	upgradeTitleString = "Improve Knowledge, Build Wealth",
	upgradeString = "Discover different investment techniques to build wealth from the 75+ texts in this app for only 99c!";
	
	public static bool hasIntroCustom = false;
	public static string introCustTitle = string.Empty;
	public static string introCustDesc = string.Empty;
	public static float fontSize = 0.075f;
	
	private static string 
	andPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	static bool isAmazon = false;
	private static string adMobUnitID = "YOUR_ADMOB_UNIT_ID";
	
	public static int articlesViewed = 0;
	public static void SetPersistants(){hasSetPersistants = true;}
	public static bool ReturnHasSetPersistants(){return hasSetPersistants;}
	public static string ReturnAppTitle(){return appTitle;}
	public static string ReturnUpgradeTitleString(){return upgradeTitleString;}
	public static string ReturnUpgradeString(){return upgradeString;}
	/// <summary>
	/// Returns andUnlockPackage, which holds the same identifier as unlockPackage.
	/// </summary>
	public static string ReturnUnlockPackage(){return andUnlockPackage;}
	public static string ReturnStoreLink(){return gPlayLink;}
	public static string ReturnAndPublicKey(){return andPublicKey;}
	public static bool ReturnIsAmazon(){return isAmazon;}
	public static string ReturnAdMobUnitID(){return adMobUnitID;}
	
	
	
	public static int savedCategory = 0;
	public static bool isSearchResults = false;
	public static void SetSavedCategory(int val)
	{
		savedCategory = val;
	}
	
	public static int ReturnSavedCategory()
	{
		return savedCategory;
	}
	
	public static string[] categories = new string[4]{"General","Bank","Metal","Stocks"};
	/// <summary>
	/// Indices into categories, where 2 is Metal and 3 is Stocks, matching the two rows of
	/// lockedSamples.
	/// </summary>
	public static int[] locked = new int[2]{2,3};
	
	private static bool hasSupported = false;
	public static void GetHasSupported()
	{
		// A missing key is created as 0 and saved, and any stored value other than 1 reads as not
		// supported.
		if(PlayerPrefs.HasKey("HasSupported"))
		{
			if(PlayerPrefs.GetInt("HasSupported") == 1)
			{hasSupported = true;}
			else
			{hasSupported = false;}
		}
		else
		{
			PlayerPrefs.SetInt("HasSupported", 0);
			hasSupported = false;
			PlayerPrefs.Save();
		}
	}
	
	public static void SetHasSupportedToTrue()
	{
		hasSupported = true;
		PlayerPrefs.SetInt("HasSupported", 1);
		PlayerPrefs.Save();
	}
	
	public static bool ReturnHasSupported()
	{
		return hasSupported;
	}
	
	private static string[,] lockedSamples = new string[2,3]{
		{"The Elements of Precious Metals", 
			"Rarity and History of Nine Elements",
			"Long Term Wealth Through Investing"},
		{"Investment Tips for Safe Trading", 
			"The Basics of the Stock Market",
			"Strategic Training For Higher Profits"}
	};
	
	public static string ReturnSampleText(int num)
	{
		// Rows are offset by 2, so catSelection 2 reads row 0 and 3 reads row 1. Any other
		// selection, or a num outside 0 to 2, throws IndexOutOfRangeException.
		return lockedSamples[Category.instance.catSelection-2,num];
	}
	
	//Usually requires search to get at least 2 letters
	public static int SearchThroughText(string catName, string fileString, string terms)
	{
		string formatted = System.IO.File.ReadAllText(fileString);
		
		// Both sides are lowercased, so matching ignores case.
		terms = terms.ToLower(); //The search terms
		formatted = formatted.ToLower(); //The focused article
		
		int count = CountStringOccurrences(formatted, terms);
		
		return count;
	}

	public static int CountStringOccurrences(string text, string pattern)
	{
	  // Loop through all instances of 'pattern' in 'text'.
	  int count = 0;
	  int i = 0;
	  // Without this guard an empty pattern would loop forever, because i += 0 never moves past
	  // the match IndexOf finds at i.
	  if (string.IsNullOrEmpty(pattern))
	  {
		return count;
	  }
	  while ((i = text.IndexOf(pattern, i)) != -1)
	  {
		// Skipping past each match counts only non-overlapping occurrences, so "aa" in "aaaa"
		// gives 2, not 3.
		i += pattern.Length;
		count++;
	  }
	  return count;
	}
	
	public static string readerFileName = string.Empty;
	public static string readerCategoryName = string.Empty;

	
	private static void ConcludePurchase(bool hasPrev)
	{
		SetHasSupportedToTrue();
		
		// Only the message title and body differ between an earlier purchase and a new one.
		if(hasPrev)
		{
			MobileNativeMessage msg = new MobileNativeMessage("Already supported", "Looks like you've already supported us!");
		}
		else
		{
			MobileNativeMessage msg = new MobileNativeMessage("Thank You!", "We really appreciate your support!");
		}
	}
	
	public static void PurchaseFromReader()
	{
		string bundle = string.Empty;
		{bundle = ReturnUnlockPackage();}
		
		IAP.purchaseNonconsumableProduct(bundle, (didSucceed, error) => 
		{
			// Failures other than this exact already-owned error string are ignored and leave the
			// flag unchanged.
			if(didSucceed == false)
			{
				if(error == "Unable to buy item (response: 7:Item Already Owned)")
				{
					ConcludePurchase(true);
				}
			}
			else
			{
				ConcludePurchase(false);
			}
		});
	}
	
	public static string categoryName = string.Empty;
	public static string fileName = string.Empty;
	public static bool hasAskedUpgrade = false;
}
