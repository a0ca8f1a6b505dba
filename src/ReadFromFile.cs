/*
 * Loads one article from the Android application package and shows it as a title and body TextMesh
 * pair. The category and file names come from StatVars. Start applies the reader width and font
 * size, then starts the load coroutine. On the third article viewed, it may offer the upgrade
 * dialog once. Update moves the body below the title each time the title's wrapped line count
 * changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReadFromFile : MonoBehaviour
{
	public static ReadFromFile instance;
	
	//Set objects in Inspector! - These are adjusted with the ResRealign class
	public GameObject title;
	public GameObject mainText; //Main article text!
	//Min-Max = 50-90, otherwise transition and scaling sizes must be modified
	private float textWidth = 50f;
	private int titleLineCount = 0;
	/// <summary>
	/// Starts at 9, so the first Update repositions the body unless the title already has 9 lines.
	/// </summary>
	private int setTitleLineCount = 9;
	
	void Awake ()
	{
		instance = FindObjectOfType(typeof(ReadFromFile)) as ReadFromFile;
	}
	
	void Start()
	{
		SetMaxWidth (ResRealign.readerWidth);
		SetTextSizes (StatVars.fontSize);
		StartCoroutine(DisplaySelectedText());
		
		// The dialog opens only when articlesViewed is exactly 3, it hasn't been asked yet and the
		// user isn't a supporter. A YES answer hands off to StatVars.PurchaseFromReader.
		if (StatVars.locked[0] < StatVars.categories.Length
			&& !StatVars.hasAskedUpgrade && StatVars.articlesViewed == 3
            && StatVars.ReturnHasSupported() == false)
		{
			StatVars.hasAskedUpgrade = true;
			MobileNativeDialog dialog = new MobileNativeDialog(StatVars.ReturnUpgradeTitleString(), StatVars.ReturnUpgradeString(), "No", "Sure");
			dialog.addEventListener ("complete", onUpgradeClose);
		}
	}
	
	void onUpgradeClose(CEvent e) 
	{
		e.dispatcher.removeEventListener("complete", onUpgradeClose);
		MNDialogResult result = (MNDialogResult)e.data;
		switch (result) 
		{
		case MNDialogResult.YES:
			StatVars.PurchaseFromReader ();
			break;
		case MNDialogResult.NO:
			break;
		}
	}
	
	public void DisplayArticle()
	{
		Color col = title.GetComponent<TextMesh>().color;
		
		col.r = 0f;
		col.g = 0f;
		col.b = 0f;
		
		title.GetComponent<TextMesh>().color = col;
		mainText.GetComponent<TextMesh>().color = col;
		title.gameObject.SetActive(true);
		mainText.gameObject.SetActive(true);
		transform.GetChild(0).gameObject.SetActive(true);
	}
	
	//Max width = 90, Min width = 50
	public void SetMaxWidth(float value)
	{
		title.GetComponent<TextMeshController>().m_maxWidth = value;
		// The body is kept one unit narrower than the title.
		mainText.GetComponent<TextMeshController>().m_maxWidth = value - 1f;
	}
	
	//Display the text, current file holds the text from file!
	IEnumerator DisplaySelectedText()
	{
		string catName = StatVars.readerCategoryName;
		string fileString = StatVars.readerFileName;
		WWW data = new WWW("jar:file://" + Application.dataPath + "!/assets/Text/" + catName + "/" + fileString);
		yield return data;
		string fileContents = string.Empty;
		// On error, the message is logged and the body stays empty, but the title is still set
		// from the file name.
		if (string.IsNullOrEmpty(data.error))
			fileContents = data.text;
		else
			Debug.Log(data.error);
		
		//Get the title from string
		string titleStr = fileString;
		int slashPos = titleStr.LastIndexOf('\\');
		// Keeps the text after the last backslash and drops its last four characters. For example,
		// Budget.txt has no backslash (slashPos -1) and length 10, so Substring(0, 6) gives
		// Budget. A name under four characters would throw.
		titleStr = titleStr.Substring(slashPos + 1, (titleStr.Length - slashPos - 5));
		
		//Assign the values to the textmesh
		title.GetComponent<TextMesh>().text = titleStr;
		title.transform.localPosition = new Vector3(0,4,0);
		mainText.GetComponent<TextMesh>().text = fileContents;
		title.GetComponent<Renderer>().enabled = false;
		mainText.GetComponent<Renderer>().enabled = false;
		
		DisplayArticle();
		yield return new WaitForSeconds(0.0f);
	}
	
	void Update()
	{
		// lineCount comes from TextMeshController after wrapping. Comparing it with the last value
		// means the body only moves when the count changes.
		if (setTitleLineCount != title.GetComponent<TextMeshController>().lineCount)
		{
			titleLineCount = title.GetComponent<TextMeshController>().lineCount;
			setTitleLineCount = titleLineCount;
			Vector3 textPos = mainText.transform.position;
			// The body sits at y = 3 minus half a unit per title line, so a two-line title puts it
			// at 2.
			textPos.y = 3 - (titleLineCount * 0.5f);
			mainText.transform.position = textPos;
		}
	}
	
	public void SetTextWidth(float value)
	{
		textWidth = value;
	}
	
	public void SetTitleLineCount(int count)
	{
		titleLineCount = count;
	}
	
	public int ReturnTitleLineCount()
	{
		return titleLineCount;
	}
	
	public void SetTextSizes(float size)
	{
		// The title is 1.75 times the body size, so a size of 0.1 gives 0.175.
		float titleSize = size * 1.75f;
		title.GetComponent<TextMesh>().characterSize = titleSize;
		mainText.GetComponent<TextMesh>().characterSize = size;
	}
}
