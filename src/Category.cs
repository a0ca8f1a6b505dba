/*
 * Drives the article list screen: it loads each category's file names once at start, shows one
 * category's articles or search results as stacked text rows, and turns taps on those rows into a
 * reader scene load. Start fills four per-category lists through AndFileList, then builds the
 * category buttons and selects the saved category. SetCategory and DoASearch both refill the
 * shared `list` and call ComposeList, which lays out rows in `fieldContainer` and sizes its
 * collider and scroll range. Update raycasts presses and releases to route button hits and taps,
 * and polls the touch keyboard to start searches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class Category : MenuClass
{
	/// <summary>
	/// Set in Awake from the first Category found in the scene.
	/// </summary>
	public static Category instance;
	public GameObject fieldContainer;
	public GameObject textPrefab;
	public GameObject separatorPrefab;
	public GameObject buttonPrefab;
	public GameObject titleText;
	
	public int catSelection;
	private string[] categories;
	/// <summary>
	/// Indices into `categories` that are locked unless StatVars reports support.
	/// </summary>
	private int[] locked;
	/// <summary>
	/// Local x of every list row, derived from the category width in SetCategoryWidth.
	/// </summary>
	private float textOffset;
	/// <summary>
	/// Guards SetCategoryList so the category buttons are only built once.
	/// </summary>
	private bool categorySet;
	private bool hasAskedUpgrade;
	
	
	public GameObject searchButton;
	private Ray ray;
	private RaycastHit hit;
	private float touchDown;
	public Texture2D searchUp;
	public Texture2D searchDown;
	private bool isSearching;
	/// <summary>
	/// File names currently shown, in row order; row index n in the layout maps to list[n].
	/// </summary>
	public List<string> list = new List<string>();
	private List<GameObject> buttonList = new List<GameObject>();
	private int categoryWidth = 30;
	private bool canSelect = true;
	
	//Search function
	public GameObject backButton;
	
	List<string> catOne = new List<string>();
	List<string> catTwo = new List<string>();
	List<string> catThree = new List<string>();
	List<string> catFour = new List<string>();
	
	//ListArray Functions
	float startTouchY = -500f;
	/// <summary>
	/// Maximum vertical drift, in world units, between press and release for a tap.
	/// </summary>
	float touchRange = 0.25f;
	/// <summary>
	/// Blocks a second CalculateTouchItem until cleared.
	/// </summary>
	bool hasSelected;
	TouchScreenKeyboard keyboard;
	string searchString = string.Empty;
	bool processingSearch;
	private bool phoneWasShaken;
	
	void Awake()
	{
		instance = FindObjectOfType(typeof(Category)) as Category;
		categories = StatVars.categories;
		locked = StatVars.locked;
	}
	
	public void ShowMenu()
	{
		ResetAllCategories();
		SetCategory();
		SetCategoryList();
		base.ShowMenu();
		searchButton.renderer.material.mainTexture = searchUp;
	}
	
	private void SetSearchButton()
	{
		searchButton.collider.enabled = false;
		searchButton.renderer.enabled = false;
	}
	
	
	/// <summary>
	/// Only the count of catList is used; its values are never read.
	/// </summary>
	private void CacheFileNames(string[] catList)
	{
		//check category folders
		for(int x = 0; x < catList.Length; x++)
		{
			int count = AndFileList.instance.ReturnCategoryLength(x);
			for (int i = 0; i < count; i++)
			{
				// File names go to catOne to catFour by category index; AddToFileList drops any
				// index above 3.
				AddToFileList(x, AndFileList.instance.ReturnFileName(x, i));
			}
		}
	}
	
	
	void Start()
	{
		StatVars.SetPersistants();
		CacheFileNames(categories);
		SetSearchButton();
		
		// Must run before ShowMenu, because ComposeList reads both categoryWidth and textOffset.
		SetCategoryWidth(ResRealign.catWidth);
		ResRealign.catBackButton = backButton;
		ResRealign.catSearch = searchButton;
		ResRealign.AlignBorderObjects();
		
		base.Start();
		// ShowMenu builds the buttons, so it must run before buttonList is indexed below.
		ShowMenu();
		GameObject background = GameObject.Find("Background");
		background.renderer.material.color = new Color(0.95f, 0.95f, 0.95f);
		HitCategoryButton(buttonList[StatVars.ReturnSavedCategory()].transform);
	}
	
	
	/// <summary>
	/// Only 3 or 4 categories produce buttons, spaced 2 units apart (x = -2, 0, 2) or 1.4 apart (x
	/// = -2.1, -0.7, 0.7, 2.1). Each button's name is its category name, which HitCategoryButton
	/// later matches against.
	/// </summary>
	void SetCategoryList()
	{
		if(!categorySet)
		{
			categorySet = true;
			int count = categories.Length;
			if(count == 3)
			{
				for(int x = 0; x < count; x++)
				{
					GameObject temp = Instantiate(buttonPrefab) as GameObject;
					Transform t = temp.transform;
					t.position = new Vector3(-2f + 2f * x, -4.25f, -1f);
					t.parent = this.transform;
					t.name = categories[x];
					temp.renderer.material.mainTexture = Resources.Load(temp.name) as Texture2D;
					// Text is drawn one queue above its button so it renders on top.
					temp.renderer.material.renderQueue = 3006;
					buttonList.Add(temp);
					
					//Text
					GameObject temp1 = t.GetChild(0).gameObject;
					temp1.GetComponent<TextMesh>().text = t.name;
					temp1.renderer.material.renderQueue = 3007;
					
					temp.SetActive(false);
				}
			}
			else if(count == 4)
			{
				for(int x = 0; x < count; x++)
				{
					GameObject temp = Instantiate(buttonPrefab) as GameObject;
					Transform t = temp.transform;
					t.position = new Vector3(-2.1f + 1.4f * x, -4.25f, -1f);
					t.parent = this.transform;
					t.name = categories[x];
					temp.renderer.material.mainTexture = Resources.Load(temp.transform.name) as Texture2D;
					temp.renderer.material.renderQueue = 3006;
					buttonList.Add(temp);
					
					//Text
					GameObject temp1 = t.GetChild(0).gameObject;
					temp1.GetComponent<TextMesh>().text = temp.transform.name;
					temp1.renderer.material.renderQueue = 3007;
					
					temp.SetActive(false);
				}
			}
			
		}
		SetButtonDown();
	}
	
	
	/// <summary>
	/// Linear scan of the locked indices for the current selection.
	/// </summary>
	private bool CheckCategoryForLock()
	{
		bool locked = false;
		for(int x = 0; x < this.locked.Length; x++)
		{
			if(this.locked[x] == catSelection)
			{
				locked = true;
			}
		}
		return locked;
	}
	
	
	//After checking name, add to proper list
	public void AddToFileList(int index, string str)
	{
		switch (index)
		{
		case 0:
			catOne.Add(str);
			break;
		case 1:
			catTwo.Add(str);
			break;
		case 2:
			catThree.Add(str);
			break;
		case 3:
			catFour.Add(str);
			break;
		}
	}
	
	public void SetCategory()
	{
		LockedScreen.instance.HideMenu();
		list.Clear();
		ClearList();
		titleText.GetComponent<TextMesh>().text = categories[catSelection];
		
		bool locked = CheckCategoryForLock();
		// A locked category is cleared and covered by the locked screen; list stays empty and no
		// rows are composed.
		if(locked && !StatVars.ReturnHasSupported())
		{
			LockedScreen.instance.ShowMenu();
			return;
		}
		
		switch (catSelection)
		{
		case 0:
			list.AddRange(catOne);
			break;
		case 1:
			list.AddRange(catTwo);
			break;
		case 2:
			list.AddRange(catThree);
			break;
		case 3:
			list.AddRange(catFour);
			break;
		}
		
		ComposeList();
	}
	
	//Reset Texture Container
	private void ClearFieldContainer()
	{
		for(int x = 0; x < fieldContainer.transform.childCount; x++)
		{
			Destroy (fieldContainer.transform.GetChild(x).gameObject);
		}
	}
	
	public void ClearList()
	{
		fieldContainer.transform.position = new Vector3(-3.25f, 4.25f, 0f);
		fieldContainer.GetComponent<BoxCollider>().size = new Vector3(0f, 0f, 0f);
		ClearFieldContainer();
	}
	
	
	/// <summary>
	/// textOffset = 4.75 - width * 0.155; for width 30, 4.75 - 4.65 = 0.1.
	/// </summary>
	public void SetCategoryWidth(int width)
	{
		categoryWidth = width;
		float n = 4.75f;
		n -= width * 0.155f;
		textOffset = n;
	}
	
	/// <summary>
	/// Each entry becomes one row 1.25 units below the previous, plus a separator between rows. A
	/// name at least categoryWidth long is split at the first space at or after that width into two
	/// lines. A second line that is still too long is cut to width - 3 characters plus "...".
	/// </summary>
	public void ComposeList()
	{
		StatVars.isSearchResults = false;
		for(int x = 0; x < list.Count; x++)
		{
			GameObject temp = Instantiate(textPrefab) as GameObject;
			Transform t = temp.transform;
			
			string nameText = list[x];
			
			int slashPos = nameText.LastIndexOf('\\');
			// Keeps the text after the last backslash and drops the last four characters;
			// "Cat\Story.txt" has slashPos 3, so Substring(4, 5) gives "Story". With no backslash
			// slashPos is -1 and the whole name minus four characters remains.
			nameText = nameText.Substring(slashPos + 1, nameText.Length - slashPos - 5 );
			
			//Two line titles - if out of bounds of the category focus box, then split into two text objects
			string nameTextOne = string.Empty;
			if(nameText.Length >= categoryWidth)
			{
				// If no space follows the width, the name stays on one line at full length.
				int spaceIndex = nameText.IndexOf(' ', categoryWidth);
				if(spaceIndex > 0)
				{
					nameTextOne = nameText.Substring(spaceIndex, nameText.Length - spaceIndex );
					nameTextOne = nameTextOne.Trim();
					nameText = nameText.Substring(0, spaceIndex);
					nameText = nameText.Trim();
				}
			}
			if(nameTextOne.Length >= categoryWidth)
			{
				nameTextOne = nameTextOne.Substring(0, categoryWidth - 3) + "...";
			}
			
			temp.transform.parent = fieldContainer.transform;
			temp.GetComponent<TextMesh>().text = nameText;
			Vector3 position = Vector3.zero;
			
			//Two line text
			if(nameTextOne != string.Empty)
			{
				GameObject temp1 = Instantiate(textPrefab) as GameObject;
				Transform t1 = temp1.transform;
				
				temp1.transform.parent = fieldContainer.transform;
				temp1.GetComponent<TextMesh>().text = nameTextOne;
				
				position = new Vector3(textOffset,  -x * 1.25f + 0.25f, 0f);
				t.localPosition = position;
				position.y = position.y - 0.5f;
				t1.localPosition = position;
			}
			else
			{
				position = new Vector3( textOffset,  -x * 1.25f, 0f);
				t.localPosition = position;
			}
			
			if(x + 1 < list.Count)
			{
				GameObject sep = Instantiate(separatorPrefab) as GameObject;
				Transform tSep = sep.transform;
				tSep.parent = fieldContainer.transform;
				// Set in world space; for x = 0 this is y = 3.4.
				position = new Vector3( textOffset,  -(x - 2) * 1.25f + 0.9f, 0f);
				tSep.position = position;
			}
		}
		
		BoxCollider box = fieldContainer.GetComponent<BoxCollider>();
		// The collider spans every row so raycasts tagged CategoryMain hit anywhere in the list.
		box.size = new Vector3(9f, list.Count * 1.25f, 0.1f);
		box.center = new Vector3(3.25f, -(list.Count * 1.25f) / 2f, 0f);
		
		// Scroll range runs from the resting y of 4.25 to the total list height minus 4.4.
		fieldContainer.GetComponent<SmoothScroll>().SetMinAndMax(4.25f, ((list.Count * 1.25f) - 4.4f));
	}
	
	void ResetAllCategories()
	{
		for(int x = 0; x < buttonList.Count; x++)
		{
			string name = buttonList[x].transform.name;
			buttonList[x].renderer.material.mainTexture = Resources.Load(name) as Texture2D;
		}
	}
	
	/// <summary>
	/// Swaps the selected button to its texture whose resource name ends in "Down".
	/// </summary>
	void SetButtonDown()
	{
		Transform t = buttonList[catSelection].transform;
		t.renderer.material.mainTexture = Resources.Load(t.name + "Down") as Texture2D;
	}
	
	/// <summary>
	/// Does nothing while canSelect is false. The button's name is matched to a category index,
	/// which is also saved through StatVars.
	/// </summary>
	private void HitCategoryButton(Transform obj)
	{
		if(canSelect)
		{
			ResetAllCategories();
			ThanksSub.instance.HideMenu();
			for(int x = 0; x < categories.Length; x++)
			{
				if(obj.name == categories[x])
				{
					catSelection = x;
					StatVars.SetSavedCategory(x);
				}
			}
			SetButtonDown();
			SetCategory();
		}
	}
	
	void LoadSubMenu(int index)
	{
		HideMenu();
	}
	
	
	void LoadArticle(int index)
	{
		string categoryName = categories[catSelection];
		StatVars.readerFileName = list[index];
		StatVars.readerCategoryName = categoryName;
		Application.LoadLevel("ReaderMenu");
	}
	
	/// <summary>
	/// Converts the press y into a row index. position = 4.5 - startTouchY + (containerY - 4.25).
	/// With the container at rest and a press at y = 3.0, position is 1.5, (1.5 - 1.15) / 1.25 =
	/// 0.28, floor 0 plus 1 gives row 1. Positions up to 1.15 give row 0.
	/// </summary>
	void CalculateTouchItem()
	{
		if(!hasSelected)
		{
			hasSelected = true;
			float scrollTop = 4.5f;
			float offset = fieldContainer.transform.position.y - 4.25f;
			float position = scrollTop - startTouchY + offset;
			int newNum = 0;
			if(position <= 1.15f)
			{
				//skip find number
			}
			else
			{
				float mustGo = position - 1.15f;
				float num = mustGo / 1.25f;
				newNum = Mathf.FloorToInt(num) + 1;
			}
			// The counter increases even when the tap lands past the last row.
			StatVars.articlesViewed++;
			// An ad is shown for unsupported users on every counted view except the third.
			if(StatVars.articlesViewed != 3 && !StatVars.ReturnHasSupported())
			{
				AdControl.instance.DisplayAd();
			}
			if(newNum <= list.Count - 1)
			{
				LoadArticle(newNum);
			}
			else
			{
				// A tap below the last row re-enables selection instead of loading.
				hasSelected = false;
			}
		}
	}
	
	private void DelayedLoad()
	{
		searchButton.renderer.material.mainTexture = searchUp;
		hasSelected = false;
		HideMenu();
		ReaderMenu.instance.ShowMenu();
		ReadFromFile.instance.DisplayArticle();
	}
	
	
	//Search Functions
	private void ResetSearchButton()
	{
		searchButton.renderer.material.mainTexture = searchUp;
	}
	
	private void SearchButtonHit()
	{
		processingSearch = false;
		searchString = string.Empty;
		keyboard = TouchScreenKeyboard.Open(searchString, TouchScreenKeyboardType.Default, false, false, false, false, "Search...");
	}
	
	
	/// <summary>
	/// Orders keys by match count, highest first, dropping zero counts. Each stored count picks the
	/// first key with that count not yet added. Equal counts therefore each take a different key.
	/// </summary>
	private List<string> SortList(Dictionary<string, int> matchCount)
	{
		List<int> numberStore = new List<int>();
		foreach(KeyValuePair<string, int> entry in matchCount)
		{
			if(entry.Value > 0)
			{
				numberStore.Add(entry.Value);
			}
		}
		numberStore.Sort();
		numberStore.Reverse();
		
		List<string> newList = new List<string>();
		
		for(int x = 0; x < numberStore.Count; x++)
		{
			foreach(KeyValuePair<string, int> entry in matchCount)
			{
				if(entry.Value == numberStore[x])
				{
					if(!newList.Contains(entry.Key))
					{
						newList.Add(entry.Key);
						break;
					}
				}
			}	
		}
		return newList;
	}
	
	private void DoASearch(string terms)
	{
		LockedScreen.instance.HideMenu();
		list.Clear();
		ClearList();
		titleText.GetComponent<TextMesh>().text = terms;
		
		// The clone lets locked categories be marked "NULL" here without altering the field.
		string[] tempCategories = (string[])categories.Clone();
		
		//add exception to lock categories
		if(!StatVars.ReturnHasSupported())
		{
			for(int x = 0; x < locked.Length; x++)
			{
				if(locked[x] < tempCategories.Length)
				{
					tempCategories[locked[x]] = "NULL";
				}
			}
		}
		
		Dictionary<string, int> matchCount = new Dictionary<string, int>();
		
		//build a string from the result, add name and number match
		for(int q = 0; q < tempCategories.Length; q++)
		{
			if(tempCategories[q] == "NULL")
			{
				continue;
			}
			
			DirectoryInfo dir = new DirectoryInfo(Application.streamingAssetsPath + "/Text/" + tempCategories[q]);
			FileInfo[] info = dir.GetFiles();
			
			foreach (FileInfo f in info)
			{
				//skip .meta files
				if(!f.ToString().Contains(".meta"))
				{
					int number = StatVars.SearchThroughText(tempCategories[q], f.ToString(), terms);
					// Full file paths are the keys, so a path seen twice keeps its first count.
					if(!matchCount.ContainsKey(f.ToString()))
					{
						matchCount.Add(f.ToString(), number);
					}
				}
			}
		}
		
		List<string> bestResults = SortList(matchCount);
		for(int y = 0; y < bestResults.Count; y++)
		{
			list.Add(bestResults[y]);
		}
		
		ComposeList();
		// Set after ComposeList, because ComposeList resets it to false.
		StatVars.isSearchResults = true;
	}
	
	private void HitBackButton()
	{
		Application.LoadLevel("Intro");
	}
	
	void Update()
	{
		if(menuActive)
		{
			// A press records its time and either switches category, records the list press
			// height, or opens search or leaves.
			if(Input.GetMouseButtonDown(0))
			{
				touchDown = Time.time;
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100f))
				{
					if(hit.transform.tag == "CatButton")
					{
						HitCategoryButton(hit.transform);
						searchButton.renderer.material.mainTexture = searchUp;
					}
					else if(hit.transform.tag == "CategoryMain")
					{
						startTouchY = hit.point.y;
					}
					else if(hit.transform.name == "SearchButton")
					{
						SearchButtonHit();
					}
					else if(hit.transform.name == "BackButton")
					{
						HitBackButton();
					}
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out hit, 100f))
				{
					if(hit.transform.tag == "CategoryMain")
					{
						float newY = hit.point.y;
						// A tap must start and end within touchRange vertically, follow a real
						// list press, and last under 0.75 seconds.
						if(startTouchY + touchRange > newY 
						   && startTouchY - touchRange < newY
						   && startTouchY != -500f
						   && Time.time - touchDown < 0.75f)
						{
							CalculateTouchItem();
						}
					}
				}
			}
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					Invoke("HitBackButton", 0.1f);
				}
			}
		}
		// The keyboard is polled every frame, even when the menu is inactive. A finished entry
		// that is neither empty nor one space and was not cancelled runs a search. Every other
		// finished entry only closes the keyboard.
		if(keyboard != null)
		{
			searchString = keyboard.text;
			if(!processingSearch)
			{
				if(keyboard.done)
				{
					if(searchString != string.Empty && searchString != " ")
					{
						if(!keyboard.wasCanceled)
						{
							processingSearch = true;
							DoASearch(searchString);
							startTouchY = 1000f;
							ResetAllCategories();
							keyboard.active = false;
							keyboard = null;
							hasSelected = false;
						}
						else
						{
							keyboard.active = false;
							keyboard = null;
							hasSelected = false;
							searchString = string.Empty;
						}
						
					}
					else
					{
						keyboard.active = false;
						keyboard = null;
						hasSelected = false;
						searchString = string.Empty;
					}
				}
			}
		}
	}
	
	public string ReturnCategoryName(int value)
	{
		return categories[value];
	}
	
	public void CanSelect(bool boo)
	{
		canSelect = boo;
	}
	
	public int[] ReturnLockedCategories()
	{
		return locked;
	}
}
