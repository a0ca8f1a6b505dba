/*
 * Presents a lock overlay that sells one non-consumable unlock through an in-app purchase plugin,
 * with a separate setup path for the Amazon store. Start hides the menu through MenuClass and
 * initializes the store once, unless StatVars already records the user as a supporter. While the
 * menu is active, Update raycasts each click, and a hit on SupportButton starts the purchase. A
 * successful purchase, or an error saying the item is already owned, goes to PostPurchase.
 * PostPurchase records support in StatVars and either swaps to the ThanksSub menu or builds a
 * native message.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class LockedScreen : MenuClass
{
	/// <summary>
	/// Awake sets this to the scene's LockedScreen, so other scripts such as StatVars can reach it
	/// without holding a reference.
	/// </summary>
	public static LockedScreen instance;
	
	public GameObject[] sampleTexts = new GameObject[3];
	public GameObject fadedBlack;
	
	private bool hasSupported = false;
	
	public GameObject restoreButton;
	public GameObject restoreText;
	
	private bool isAmazon;
	private bool isInitialized;
	
	Ray ray;
	RaycastHit hit;
	
	private bool hasDisplayedThanks;
	
	void Awake ()
	{
		instance = FindObjectOfType(typeof(LockedScreen)) as LockedScreen;
	}
	
	// Use this for initialization
	void Start() 
	{
		isAmazon = StatVars.ReturnIsAmazon ();
		
		//Use parent method
		base.Start();
		
		// The overlay starts fully transparent with its collider off, so it neither darkens the
		// screen nor catches raycasts.
		SetBlackFade(false);
		
		bool testToInit = CheckToInitIAP ();
		
		SetRestoreButton ();
		
		// isInitialized keeps InitializeIAP to a single run for this instance.
		if (testToInit == true && isInitialized == false)
		{
			isInitialized = true;
			InitializeIAP();
		}
	}
	
	public bool CheckToInitIAP()
	{
		bool boo = true;
		
		if (StatVars.ReturnHasSupported())
		{
			boo = false;
		}
		
		return boo;
	}
	
	private void SetRestoreButton()
	{
		restoreButton.collider.enabled = false;
		restoreButton.renderer.enabled = false;
		restoreText.renderer.enabled = false;
	}
	
	//Start the IAP!
	public void InitializeIAP()
	{
		//Start IAP
		if (!isAmazon)
		{
			// Both store branches then reach the same product data request below. That request
			// asks for the single unlock package ID, and its callback only logs the list it
			// receives.
			IAP.init(StatVars.ReturnAndPublicKey() );
		}
		else
		{
			AmazonIAP.initiateItemDataRequest( new string[] { StatVars.ReturnUnlockPackage() } );
			AmazonIAP.initiateGetUserIdRequest();
		}
		
		//add a block delegate to fetch our product data on success
		IAP.requestProductData( new string[] { StatVars.ReturnUnlockPackage() }, new string[] { StatVars.ReturnUnlockPackage() }, ( List<IAPProduct> productList ) =>
		{
			Debug.Log( "Product list received" );
			Prime31.Utils.logObject( productList );	
		});
	}
	
	//Screen to lock content!
	public void ShowMenu()
	{
		base.ShowMenu();
		SetBlackFade(false);
		SetSampleTexts();
	}
	
	/// <summary>
	/// At alpha 0.6 with its collider on, the overlay can take raycasts ahead of the buttons behind
	/// it. Render queue 3100 draws it after every MenuClass layer (3001 to 3005).
	/// </summary>
	private void SetBlackFade(bool boo)
	{
		Color col = fadedBlack.renderer.material.color;
		
		if (boo == true)
		{
			col.a = 0.6f;
			fadedBlack.collider.enabled = true;
		}
		else
		{
			col.a = 0f;
			fadedBlack.collider.enabled = false;
		}
		
		fadedBlack.renderer.material.color = col;
		fadedBlack.renderer.material.renderQueue = 3100;
	}
	
	private void Update()
	{
		//Check for mouse click!
		if (menuActive == true)
		{
			if (Input.GetMouseButtonDown(0))
			{
				ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				
				// Only the first collider within 100 units along the ray is tested, so any
				// collider in front hides the buttons behind it.
				if (Physics.Raycast(ray, out hit, 100))
				{
					if (hit.transform.name == "SupportButton")
					{
						SupportButtonHit();
					}
					else if (hit.transform.name == "BoxRestore")
					{
						//Restore button
					}
				}
			}
		}
	}
	
	void RestoreButtonHit()
	{
		
	}
	
	public void SupportButtonHit()
	{
		Debug.Log ("SUPPORT BUTTON HIT");
		//Get the unlock package
		string productId = StatVars.ReturnUnlockPackage();
		
		//Try
		IAP.purchaseNonconsumableProduct( productId, ( didSucceed, error ) =>
		{
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			if( !didSucceed )
			{
				Debug.Log( "purchase error: " + error );
				
				// A failure counts as ownership only when the error text matches this exact
				// string. Any other failure leaves the screen unchanged.
				if (error == "Unable to buy item (response: 7:Item Already Owned)")
				{
					Debug.Log ("THIS IAP HAS ALREADY BEEN PURCHASED!");
					PostPurchase (true);
					SetBlackFade(false);
				}
			}
			else
			{
				PostPurchase(false);
				SetBlackFade(false);
			}
		});
	}
	
	public void PostPurchase(bool alreadyBought)
	{
		// hasDisplayedThanks is set after this check on every call, so only the first call per
		// instance records support or shows anything.
		if (hasDisplayedThanks == false)
		{
			// With the lock menu open, the thanks menu replaces it with its bottom tab hidden.
			// Otherwise support is recorded and a native message is built, worded by
			// alreadyBought.
			if (menuActive)
			{
				HideMenu();
				ThanksSub.instance.ShowMenu();
				StatVars.SetHasSupportedToTrue();
				ThanksSub.instance.bottomTab.SetActive(false);
			}
			else
			{
				StatVars.SetHasSupportedToTrue();
				
				if (!alreadyBought)
				{
					MobileNativeMessage message = new MobileNativeMessage ("Thank You!", 
				                                                        "We really appreciate your support!");
				}
				else
				{
					MobileNativeMessage message = new MobileNativeMessage ("Already supported", 
				                                                        "Looks like you've already supported us!");
				}
			}
		}
		hasDisplayedThanks = true;
	}
	
	private void SetSampleTexts()
	{
		for (int i = 0; i < sampleTexts.Length; i++)
		{
			//If all are not unlocked
			if (StatVars.locked[StatVars.locked.Length - 1] <= StatVars.categories.Length)
			{
				sampleTexts[i].GetComponent<TextMesh>().text = StatVars.ReturnSampleText(i);
			}
		}
	}
}
