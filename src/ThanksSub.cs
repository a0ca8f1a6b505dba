/*
 * Thank-you menu shown after a purchase. A click on TextContinue hides it and has
 * Category.instance run SetCategory 0.1 seconds later.
 */
using UnityEngine;

public class ThanksSub : MenuClass
{
	public static ThanksSub instance;
	
	public GameObject bottomTab;
	
	private bool toCat = false;
	private bool eSub = false;
	
	public GameObject thanksText;
	
	void Awake ()
	{
		instance = FindObjectOfType(typeof(ThanksSub)) as ThanksSub;
	}
	
	void ContinueButtonHit()
	{
		HideMenu();
		Category.instance.Invoke ("SetCategory", 0.1f);
	}
	
	public void ShowMenu() 
	{
		// The text is set before base.ShowMenu switches the children on.
		thanksText.GetComponent<TextMesh>().text = "Your support is appreciated!";
		base.ShowMenu();
	}
	
	void Update()
	{
		if (menuActive == true)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, 100))
				{
					if (hit.transform.name == "TextContinue")
						ContinueButtonHit();
				}
			}
		}
	}
}
