/*
 * Holds four fixed lists of text file names, one per category, and answers index-based queries
 * about them through public methods and the static instance. Awake pairs catLists[k] with
 * StatVars.categories[k] by adding the lists in order. Every method that loops over categoryNames
 * indexes catLists with the same k, so categoryNames needs no more than four entries.
 * ReturnFileCount combines these lists with the locked categories from Category.instance, and
 * VerifyAllFilesExist checks each listed name against the StreamingAssets folder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class AndFileList : MonoBehaviour {
	public static AndFileList instance;
	
	private string[] categoryNames;
	
	private string[] catOne = new string[] {
		"7 Habits Of Highly Effective Investors.txt",
		"Alternative Investments Can Be Your Safety Net.txt",
		"Beginners Guide To Investing.txt",
		"Best Financial Advice.txt",
		"Eight Rules For ETF Success.txt",
		"Find A Superior Financial Consultant.txt",
		"How Do I Start Investing - A Quick Guide.txt",
		"How Much Money Do I Need To Start Investing.txt",
		"Invest While In College And Get Ahead.txt",
		"Investing Money To Suit Your Style.txt",
		"Option Trading Explained.txt",
		"Risk Free Investing - Is There Such An Animal.txt",
		"Statistics Can Be Our Friend.txt",
		"The Path To True Wealth.txt",
		"Tips And Techniques To Successful Investing.txt",
		"Tips On Active Vs Passive Investing.txt"
	};
	
	private string[] catTwo = new string[] {
		"About Money Market Investing.txt",
		"Annuities.txt",
		"Certificate Of Deposit Accounts.txt",
		"High Interest CD Accounts.txt",
		"High Interest IRA Accounts.txt",
		"High Interest Money Market Accounts.txt",
		"Offshore Banking - When It Pays To Go Abroad.txt",
		"Safe High Yield Investing - 3 Tips.txt",
		"Should You Invest In Mutual Funds Or Stocks .txt",
		"The Importance Of A Financial Plan.txt",
		"The Safety Of High CD Rates.txt",
		"Why Your Broker May Not Recommend The Best.txt"
	};
	
	private string[] catThree = new string[] {
		"Bullion - Mass Of Precious Metals.txt",
		"Gold - Most Sought-After Precious Metal.txt",
		"Gold As An Investment.txt",
		"Gold Standard - The Three Distinct Kinds.txt",
		"Investing In Gold Bullion.txt",
		"Iridium - Most Corrosive Resistant Precious Metal.txt",
		"Krugerrand - Most Well-Known Precious Metal Coin.txt",
		"Largest Gold Nuggets Discovered.txt",
		"Osmium - Densest Precious Metal.txt",
		"Palladium - Least Dense Of The Platinum Group Metals.txt",
		"Palladium And Platinum As Investment Commodities.txt",
		"Placer Mining - Three Methods Used To Mine Placer Gold.txt",
		"Platinum - Most Widely Traded Of The Platinum Group.txt",
		"Precious Metals Discoverers And Name Etymologies.txt",
		"Rarity And Current Economic Value.txt",
		"Rhenium - Last Stable Precious Metal Discovered.txt",
		"Rhodium - Costliest Precious Metal.txt",
		"Ruthenium - Most Versatile Of The Platinum Group Metals.txt",
		"Safety Issues Concerning Precious Metals.txt",
		"Silver - The Highest Thermal And Electrical Conductivity.txt",
		"Silver As An Investment - Ways Of Investing In Silver.txt",
		"The Eight Precious Metals Considered Noble Metals.txt",
		"The Four Platinum Bullion Coins - A Brief Description Of Each.txt",
		"The History Of Gold As Money.txt",
		"The Role Of Gold Bullion Coins In Your Portfolio.txt",
		"The Six Precious Metals Of The Platinum Group.txt",
		"The Two Precious Traditional Coinage Metals.txt",
		"Three Methods Of Assay For Raw Precious Metals.txt"
	};
	
	private string[] catFour = new string[] {
		"5 Advantages Of Long Term Trading.txt",
		"A Brief History Of Stock Market Trading.txt",
		"Beginners Guide To Investing In The Stock Market.txt",
		"Bull Markets And Bear Markets.txt",
		"Disadvantages Of Trading Blocs - You Could Lose Money.txt",
		"Downbeat Stocks.txt",
		"Dummies Guide To Investing - Short And Long Of It.txt",
		"Get A Stock Market Dictionary To Crack The Code.txt",
		"How Call Option Buying Works.txt",
		"How Do I Get Started In The Stock Market.txt",
		"How Does After Hours Trading Work.txt",
		"How Does The Stock Market Work For You.txt",
		"Important Events Of The Stock Market Timeline.txt",
		"Introduction To Day Trading.txt",
		"Introduction To Options Trading.txt",
		"Safe Investing For Beginners.txt",
		"Stock Market Wisdom - The Tortoise And The Hare.txt",
		"Stock Trading - How To Pick Stocks For Stock Trading.txt",
		"Tips For Learning About The Stock Market.txt",
		"Trading Psychology.txt"
	};
	
	/// <summary>
	/// The index in this list is the category index, so its order must match StatVars.categories.
	/// </summary>
	private List <string[]> catLists = new List<string[]>();
	
	void Awake () {
		
		categoryNames = StatVars.categories;
		
		instance = FindObjectOfType(typeof(AndFileList)) as AndFileList;
		
		catLists.Add (catOne);
		catLists.Add (catTwo);
		catLists.Add (catThree);
		catLists.Add (catFour);
	}

	void Start () {
	}
	
	IEnumerator VerifyAllFilesExist () {
	
		for (int k = 0; k < categoryNames.Length; k++) {
			for (int i = 0; i < catLists[k].Length; i++) {
			
				// Files are expected at dataPath/StreamingAssets/Text/category name/file name, so
				// a renamed category or file in either place shows up here as an error.
				string path = Application.dataPath + "/StreamingAssets/Text/" + categoryNames[k] + "/" + catLists[k][i];
				
				Debug.Log ("What is path? " + path);
				
				bool fileExists = File.Exists (path);
				
				// A missing file is only logged, and the loop goes on to check the rest.
				if (!fileExists)
					Debug.LogError ("Incorrect value");
			}
		}
		// The single yield comes after all checks, so every check runs in the coroutine's first
		// step.
		yield return new WaitForSeconds (Time.deltaTime);
	}

	
	/// <summary>
	/// Neither accessor checks bounds, so an invalid catNum or fileNum throws from the list or
	/// array indexer.
	/// </summary>
	public int ReturnCategoryLength (int catNum) {
		return (catLists[catNum].Length);
	}
	
	public string ReturnFileName (int catNum, int fileNum) {
		return (catLists[catNum][fileNum]);
	}
	
	public int ReturnCategoryCount () {
		return (categoryNames.Length);
	}
	
	public string ReturnCategoryName (int index) {
		return (categoryNames[index]);
	}
	
	public int ReturnFileCount () {
		// Once StatVars reports supported, every category counts and the locked list is ignored,
		// but Category.instance is still queried and must exist.
		bool completed = StatVars.ReturnHasSupported();
		int count = 0;
		int[] locked = Category.instance.ReturnLockedCategories ();
		
		for (int i = 0; i < categoryNames.Length; i++) {
		
			if (completed) {
				for (int j = 0; j < catLists[i].Length; j++) {
					count++;
				}
			}
			else {
				// A category is left out if its index appears anywhere in locked. With list sizes
				// 16, 12, 28 and 20, a locked list of {2, 3} gives 16 + 12 = 28, while the
				// supported state gives 76.
				bool breakLoop = false;
				for (int j = 0; j < locked.Length; j++) {
					if (i == locked[j]) {
						breakLoop = true;
						break;
					}
				}
				if (!breakLoop) {
					for (int j = 0; j < catLists[i].Length; j++) {
						count++;
					}
				}
			}
		}
		
		return (count);
	
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive, including the .txt ending. It returns the name of the
	/// first category that contains the file, or an empty string if none does.
	/// </summary>
	public string ReturnCategoryFromFileName (string str) {
		string returnStr = string.Empty;
		
		for (int i = 0; i < categoryNames.Length; i++) {
			for (int j = 0; j < catLists[i].Length; j++) {
				if (str == catLists[i][j]) {
					returnStr = categoryNames[i];
					break;
				}
			}
			// The inner break leaves only the file loop, so this check ends the category loop once
			// a match has been found.
			if (returnStr != string.Empty)
			break;
		}
		
		return (returnStr);
	}
}
