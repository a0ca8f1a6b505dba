/*
 * Menu frame around the article reader. It shows itself from Awake, passes its back button to
 * ResRealign for border alignment, and loads the Category scene on a back button click or Android
 * Escape.
 */
using UnityEngine;

public class ReaderMenu : MenuClass
{
	public static ReaderMenu instance;
	
	//Set object's variable in inspector!
	public GameObject backButton;
	
	public GameObject text;
	
	Ray ray;
	RaycastHit hit;
	
	void Awake ()
	{
		instance = FindObjectOfType(typeof(ReaderMenu)) as ReaderMenu;
		ShowMenu ();
	}
	
	void Start()
	{
		ResRealign.readerBackButton = backButton;
		ResRealign.AlignBorderObjects ();
	}
	
	public void ShowMenu()
	{		
		base.ShowMenu();
		// base.ShowMenu has just switched every child on, so this pass turns off only the child
		// named Title.
		for (int i = 0; i < transform.childCount; i++)
		{ 
			//Get the child
			GameObject child = transform.GetChild(i).gameObject;
			
			if (child.name == "Title")
				child.SetActive (false);
		}
	}
	
	void BackButtonHit()
	{
		Application.LoadLevel ("Category");
	}
	
	//Any code related to inputs
	void Update() 
	{	
		// Unlike the other menus, clicks here are not gated on menuActive.
		if (Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit, 100))
			{
				if (hit.transform.name == "BackButton")
				{
					BackButtonHit();
				}
			}
		}
		
		//Back button for Android
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape)) 
			{
				// Escape loads the scene 0.1 seconds later through Invoke.
				Invoke("BackButtonHit", 0.1f);
			}
		}
	}
}
