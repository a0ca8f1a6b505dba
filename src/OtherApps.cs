/*
 * Holds a fixed table of other apps and serves its rows by index. Each row holds a title, a
 * description, an icon texture resource name and a store package ID. ReturnApp picks a random row
 * whose title differs from the running app's title in StatVars. Callers pass that index to the
 * getters or to AssignAppToIcon. Indexes must lie in 0 to 7; nothing here checks the range.
 */
using UnityEngine;

public class OtherApps : MonoBehaviour
{	
	public static OtherApps instance;
	
	/// <summary>
	/// ReturnAppURL appends column 3 of an appList row to this prefix.
	/// </summary>
	private string baseUrl = "https://play.google.com/store/apps/details?id=";
	
	//String array! Title, Description, Texture, URL
	//SO I'm not a genius apparently! Can't store mixed array types into a string.[,]!
	private string[,] appList = new string[8,4]
	{
		{"Cat Got Your Tongue?", 
			"If you love cats, check out our Cats and Kittens app!", 
			"smallIconCat", 
			"com.renvarel.catcare"},
		
		{"Save Yourself From Sickness", 
			"Learn how to cure yourself when you're ill with our Cold, Flu and Sinusitis app!", 
			"smallIconCross", 
			"com.renvarel.coldflusinusitis"},
		
		{"Give Yourself Beautiful Skin",
			"Take care of your skin with our Beauty and Skin Care app!",
			"smallIconDna",
			"com.renvarel.skincare"},
		
		{"Natural Health", 
			"Learn all about keeping yourself healthy with our Vitamins, Minerals and Herbs app!",
			"smallIconVitamin",
			"com.renvarel.vitamins"},
		
		{"Superhuman Nutrition", "Discover what foods you need to eat to superpower your body with our Superfoods app!",
			"smallIconApple",
			"com.renvarel.superfoods"},
		
		{"Run For Your Life!", 
			"Improve the health of your heart and body with our Fitness & Exercise app!",
			"smallIconHeart",
			"com.renvarel.cardio"},
		
		{"Knock Yourself Out", 
			"Conquer your tiredness and become a master of sleep with our Sleep app!",
			"smallIconSleep",
			"com.renvarel.sleep"},
		
		{"The Fruits Of Your Labor", "Appease your inner green thumb and plant something with our Gardening app!",
			"smallIconGarden",
			"com.renvarel.gardening"}
	};
	
	public Texture2D[] appIcons;
	
	void Awake ()
	{
		instance = FindObjectOfType(typeof(OtherApps)) as OtherApps;
	}
	
	public void AssignAppToIcon(GameObject obj, int val)
	{
		// The target's own material is replaced by the BaseIcon resource. The app's image goes on
		// a new child made from SmallIconPrefab, placed at a fixed local offset with a small
		// negative z.
		obj.renderer.material = Resources.Load ("BaseIcon", typeof(Material)) as Material;
		
		//Add the child object for the app
		GameObject instMain = Instantiate (Resources.Load ("SmallIconPrefab", typeof(GameObject))) as GameObject;
		instMain.transform.parent = obj.transform;
		instMain.transform.localPosition = new Vector3(0.2f, -0.25f, -0.01f);
		instMain.renderer.material = Resources.Load ("PlainTrans", typeof(Material)) as Material;
		
		//Change the texture to selected icon!
		instMain.renderer.material.mainTexture = Resources.Load(appList[val, 2], typeof(Texture2D)) as Texture2D;
		// Queue 3003 matches MenuClass layerThree, so the icon sorts with the third layer of a
		// menu.
		instMain.renderer.material.renderQueue = 3003;
	}
	
	public string ReturnAppTexture(int val)
	{
		// Column 2 is the name used with Resources.Load in AssignAppToIcon.
		string texString = appList[val, 2];
		return texString;
	}
	
	public string ReturnAppTitle(int val)
	{
		string titString = appList[val,0];
		return titString;
	}
	
	public string ReturnAppDescription(int val)
	{
		string descString = appList[val,1];
		return descString;
	}
	
	public string ReturnAppURL(int val)
	{
		string url = baseUrl + appList[val, 3];
		return url;
	}
	
	//Return a random app!
	public int ReturnApp()
	{
		// appList.Length counts all 32 cells, so dividing by the 4 columns gives 8 rows. Integer
		// Random.Range excludes the upper bound, so the result is 0 to 7.
		int val = Random.Range(0 , appList.Length / 4);
		
		//Recall for a random app
		string appName = appList[val, 0];
		// The loop below re-rolls until the title differs from the running app's title, so that
		// app is never returned.
		string myApp = StatVars.ReturnAppTitle();
		
		//CHeck if it's not the same app
		while (myApp == appName)
		{
			val = Random.Range(0 , appList.Length / 4);
			
			appName = appList[val, 0];
		}
		
		return val;
	}
}
