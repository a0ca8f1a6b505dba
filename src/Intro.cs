/*
 * Runs the title menu: it loads saved settings, slides three distinct promoted app icons down into
 * view, and asks for a rating at most once after a few launches. A mouse-down raycast each frame
 * picks which scene, dialog or options action to run, by the hit object's name or tag. The font
 * size is shared through StatVars: it is read from PlayerPrefs at start, changed by dragging the
 * options slider, and saved on mouse-up. Native dialogs report back through "complete" listeners,
 * and each listener removes itself when it fires.
 */
using UnityEngine;
using System.Collections;

public class Intro : MenuClass {
	private bool optionsOpen;
	public GameObject optionsBox;
	
	//Stuff used for other apps
	private bool hasConnection = true;
	private bool hasOthers;
	public GameObject otherAppsGroup;
	public GameObject otherAppsIcon1;
	public GameObject otherAppsIcon2;
	public GameObject otherAppsIcon3;
	/// <summary>
	/// Index of the promoted app last tapped; onDialogClose reads it later to choose which store
	/// link to open.
	/// </summary>
	private int otherSetValue;
	
	//Stuffs used to see if the user should be asked to rate this app
	private int openCount;
	private int hasRated;
	
	//stuff for changing textsize variable
	public GameObject optionsSlider;
	private GameObject sliderObj;
	public GameObject optionsLine;
	public GameObject optionsDisplay;
	private Vector3 originalPos;
	
	private Ray ray;
	private RaycastHit hit;
	
	private void Awake() {
		Application.targetFrameRate = 60;
	}
	
	/// <summary>
	/// Start runs again each time this scene loads, so StatVars.hasLoaded keeps the rating check to
	/// once per app run. GetFontSize must run before UpdateFontSize so the preview shows the saved
	/// value.
	/// </summary>
	private void Start() {
		StatVars.SetPersistants();
		base.Start();
		ShowMenu();
		CloseOptionsButton();
		CloseOtherApps();
		GetFontSize();
		UpdateFontSize();
		DropOtherApps();
		if(! StatVars.hasLoaded) {
			CheckRated();
			
			if(hasRated == 0) {
				CheckOpenCount();
			}
			StatVars.hasLoaded = true;
		}
		
		GameObject background = GameObject.Find("Background");
		// Resets the shared background to white, which later scenes may have tinted.
		background.renderer.material.color = new Color(1,1,1);
		
		GameObject uObj = GameObject.Find("Intro");
		for(int i=0;i<uObj.transform.childCount;i++) {
			GameObject child = uObj.transform.GetChild(i).gameObject;
			if(child.name == "DUKBox" || child.name.Contains("CUSTOM")) {
				child.SetActive(true);
				// Higher render queues draw later, so each matching box (3010) draws over other
				// transparent objects and its children (3011) draw over the box.
				child.renderer.material.renderQueue = 3010;
				for(int j=0;j<child.transform.childCount;j++) {
					child.transform.GetChild(j).gameObject.SetActive(true);
					child.transform.GetChild(j).renderer.material.renderQueue = 3011;
				}
			}
		}
	}
	
	/// <summary>
	/// Declared with new rather than override, so calls made through a MenuClass reference reach
	/// only the base ShowMenu and leave the options box open.
	/// </summary>
	public new void ShowMenu() {
		base.ShowMenu();
		CloseOptionsButton();
	}
	
	private void AddToOpenCount() {
		openCount++;
		PlayerPrefs.SetInt("OpenCount",openCount);
	}
	
	private void CheckRated() {
		if(PlayerPrefs.HasKey("HasRated")) {
			hasRated = PlayerPrefs.GetInt("HasRated");
		}
		else {
			hasRated = 0;
			PlayerPrefs.SetInt("HasRated",0);
		}
	}
	
	private void ResetRated() {
		hasRated = 0;
		PlayerPrefs.SetInt("HasRated",0);
		PlayerPrefs.SetInt("OpenCount",0);
	}
	
	/// <summary>
	/// The stored count goes up by one on each run until the user has been asked. With no key it
	/// starts at 0 and becomes 1, so the third run reaches 3 and shows the prompt.
	/// </summary>
	private void CheckOpenCount() {
		if(PlayerPrefs.HasKey("OpenCount")) {
			openCount = PlayerPrefs.GetInt("OpenCount");
		}
		else {
			openCount = 0;
			PlayerPrefs.SetInt("OpenCount",0);
		}
		
		AddToOpenCount();
		
		if(openCount >= 3 && hasRated == 0) {
			CheckUserEnjoyment();
		}
	}
	
	private void CheckUserEnjoyment() {
		// The flag is set before the dialog shows, so the user is asked only once, whatever they
		// answer.
		hasRated = 1;
		PlayerPrefs.SetInt("HasRated",1);
		
		MobileNativeDialog dialog = new MobileNativeDialog(string.Empty,"Are you enjoying this app?",
					"No","Yes");
		dialog.addEventListener("complete", onEnjoyClose);
	}
	
	private void onEnjoyClose(CEvent e) {
		e.dispatcher.removeEventListener("complete", onEnjoyClose);
		
		MNDialogResult result = (MNDialogResult)e.data;
		switch(result) {
			case MNDialogResult.YES:
				//pop up a new dialog asking for a rating
				MobileNativeDialog dialog = new MobileNativeDialog("Leave us a rating!",
					"It helps us out a lot!","Later","Sure");
				dialog.addEventListener("complete", onRateClose);
				break;
			case MNDialogResult.NO:
				//if user says no, ask them for some feedback
				MobileNativeDialog dialog2 = new MobileNativeDialog("Give us some feedback",
					"Make a suggestion on how we can improve?","No thanks","Sure");
				dialog2.addEventListener("complete", onFeedbackClose);
				break;
		}
	}
	
	private void onRateClose(CEvent e) {
		e.dispatcher.removeEventListener("complete", onRateClose);
		
		MNDialogResult result = (MNDialogResult)e.data;
		switch (result) {
		case MNDialogResult.YES:
			//User went to store
			Application.OpenURL(StatVars.ReturnStoreLink());
			break;
		}
	}
	
	private void onFeedbackClose(CEvent e) {
		e.dispatcher.removeEventListener("complete", onFeedbackClose);
		MNDialogResult result = (MNDialogResult)e.data;
		switch(result) {
		case MNDialogResult.YES:
			// user wants to give some feedback
			string url = "http://www.appstudio.example/feedback.html";
			Application.OpenURL(url);
			break;
		}
	}
	
	private void GetFontSize() {
		if(PlayerPrefs.HasKey("FontSize")) {
			StatVars.fontSize = PlayerPrefs.GetFloat("FontSize");
		}
		else {
			// The default size is 0.075, which SetSlider places at x = 0.035.
			StatVars.fontSize = 0.075f;
			PlayerPrefs.SetFloat("FontSize",StatVars.fontSize);
			PlayerPrefs.Save();
		}
	}
	
	private void SaveFontSize() {
		PlayerPrefs.SetFloat("FontSize",StatVars.fontSize);
		PlayerPrefs.Save();
	}
	
	private void Update() {
		if(menuActive) {
			if(Input.GetMouseButtonDown(0)) {
				// Objects are told apart by name or tag, so renaming a scene object breaks its
				// tap.
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit,100)) {
					if(hit.transform.name == "IntroImage") {
						IntroImageHit();
					}
					else if(hit.transform.name == "Options") {
						OptionsButtonHit();
					}
					else if(hit.transform.tag == "IntroIcon") {
						Debug.Log ("Popping up dialog");
						// Each icon's name is the app index that DropOtherApps wrote into it.
						otherSetValue = System.Convert.ToInt16(hit.transform.name);
						string appTitle = OtherApps.instance.ReturnAppTitle(otherSetValue);
						string appDescription = OtherApps.instance.ReturnAppDescription(otherSetValue);
						MobileNativeDialog dialog = new MobileNativeDialog(appTitle,appDescription,
							"No Thanks","Sure");
						dialog.addEventListener("complete", onDialogClose);
					}
					else if(hit.transform.name == "DUKBox") {
						DUKHit();
					}
					else if(hit.transform.name.Contains("CUSTOM")) {
						if(! StatVars.hasIntroCustom) {
							// Drops the trailing six characters, the "CUSTOM" suffix, so
							// "ChaptersCUSTOM" loads the scene "Chapters".
							string newName = hit.transform.name.Substring(0,hit.transform.name.Length-6);
							Application.LoadLevel(newName);
						}
						else {
							if(! StatVars.ReturnHasSupported()) {
								MobileNativeDialog dialog = new MobileNativeDialog(StatVars.introCustTitle,StatVars.introCustDesc);
								dialog.addEventListener("complete",onCustDiagClose);
							}
							else {
								string newName = hit.transform.name.Substring(0,hit.transform.name.Length-6);
								Application.LoadLevel(newName);
							}
						}
					}
				}
			}
			
			// This runs on the same frame as the raycast above. A click that opens the options box
			// can therefore pick up the slider at once, and any mouse release saves the font size.
			if(optionsOpen) {
				if(Input.GetMouseButtonDown(0)) {
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray,out hit,100)) {
						if(hit.transform.name == "OptionsSlider") {
							sliderObj = hit.transform.gameObject;
							originalPos = sliderObj.transform.localPosition;
						}
					}
				}
				if(Input.GetMouseButton(0) && sliderObj != null) {
					DragSlider();
				}
				
				if(Input.GetMouseButtonUp(0)) {
					SaveFontSize();
					sliderObj = null;
				}
			}
			if(Application.platform == RuntimePlatform.Android &&  Input.GetKeyDown(KeyCode.Escape)) {
				// Quitting is delayed by 0.1 s instead of happening during input handling.
				Invoke("QuitApplication",0.1f);
			}
		}
	}
	
	private void DUKHit() {
		Application.LoadLevel("Quiz");
	}
	
	private void QuitApplication() {
		Application.Quit();
	}
	
	private void onCustDiagClose(CEvent e) {
		e.dispatcher.removeEventListener("complete",onCustDiagClose);
		MNDialogResult result = (MNDialogResult)e.data;
		switch(result) {
		case MNDialogResult.YES:
			//Take them to the store
			StatVars.PurchaseFromReader();
			break;
		}
	}
	
	private void onDialogClose(CEvent e) {
		e.dispatcher.removeEventListener("complete",onDialogClose);
		MNDialogResult result = (MNDialogResult)e.data;
		switch(result) {
		case MNDialogResult.YES:
			Application.OpenURL(OtherApps.instance.ReturnAppURL(otherSetValue));
			break;
		}
	}
	
	private void IntroImageHit() {
		Application.LoadLevel("Category");
	}
	
	//Options menu functions
	
	private void CloseOptionsButton() {
		optionsOpen = false;
		optionsBox.SetActive(false);
		// The closed position is used both at start and whenever the box is toggled shut.
		optionsBox.transform.localPosition = new Vector3(0.6f,1.5f,-0.25f);
		optionsSlider.SetActive(false);
		optionsLine.SetActive(false);
	}
	
	private void OptionsButtonHit() {
		optionsOpen = ! optionsOpen;
		SetSlider();
		if(optionsOpen) {
			optionsBox.SetActive(true);
			optionsBox.transform.localPosition = new Vector3(0.4f,2.3f,-0.25f);
			optionsSlider.SetActive(true);
			optionsLine.SetActive(true);
		}
		else {
			CloseOptionsButton();
		}
	}
	
	private void SetSlider() {
		// Maps font size to slider x. For example, 0.075 gives (0.025 * 12) - 0.265 = 0.035.
		float sliderPoint = ((StatVars.fontSize - 0.05f) * 12) - 0.265f ;
		optionsSlider.transform.localPosition = new Vector3(sliderPoint,0.0175f,0);
		optionsDisplay.GetComponent<TextMesh>().characterSize = StatVars.fontSize;
	}
	
	private void DragSlider() {
		Vector3 mousePos = Input.mousePosition;
		// The z value is the depth in front of the camera at which the screen point is converted
		// to world space.
		mousePos.z = 1.8f;
		Vector3 newPos = Camera.main.ScreenToWorldPoint(mousePos);
		newPos.z = originalPos.z;
		newPos.y = originalPos.y;
		newPos.x = newPos.x - 0.1f;
		// The slider is clamped to x between -0.27 and 0.23.
		if(newPos.x > 0.23f) {
			newPos.x = 0.23f;
		}
		else if(newPos.x < -0.27f) {
			newPos.x = -0.27f;
		}
		sliderObj.transform.localPosition = newPos;
		// Turns slider x back into font size, from 0.05 at -0.27 up to about 0.0917 at 0.23. At x
		// = 0.035 this gives about 0.0754, not exactly the 0.075 that SetSlider mapped to that
		// point.
		StatVars.fontSize = 0.05f + ((newPos.x + 0.27f) / 12);
		UpdateFontSize();
	}
	
	private void UpdateFontSize() {
		optionsDisplay.GetComponent<TextMesh>().characterSize = StatVars.fontSize;
	}
	
	//Other Apps functions
	
	private void DropOtherApps() {
		// The three indices are redrawn until they all differ. ReturnApp must be able to return at
		// least three distinct values, or these loops never end.
		int[] otherAppVals = new int[3];
		otherAppVals[0] = OtherApps.instance.ReturnApp();
		otherAppVals[1] = OtherApps.instance.ReturnApp();
		while(otherAppVals[0] == otherAppVals[1]) {
			otherAppVals[1] = OtherApps.instance.ReturnApp();
		}
		otherAppVals[2] = OtherApps.instance.ReturnApp();
		while(otherAppVals[0] == otherAppVals[2] || otherAppVals[1] == otherAppVals[2]) {
			otherAppVals[2] = OtherApps.instance.ReturnApp();
		}
		
		OtherApps.instance.AssignAppToIcon(otherAppsIcon1,otherAppVals[0]);
		// The icon's name is set to its index so that the tap handler in Update can parse it back.
		otherAppsIcon1.transform.name = otherAppVals[0].ToString();
		OtherApps.instance.AssignAppToIcon(otherAppsIcon2,otherAppVals[1]);
		otherAppsIcon2.transform.name = otherAppVals[1].ToString();
		OtherApps.instance.AssignAppToIcon(otherAppsIcon3,otherAppVals[2]);
		otherAppsIcon3.transform.name = otherAppVals[2].ToString();
		OpenOtherApps();
	}
	
	private void CloseOtherApps() {
		Vector3 newPos = new Vector3(0,0,-0.25f);
		otherAppsGroup.transform.localPosition = newPos;
		// Colliders stay off while the icons are hidden or sliding, so a tap cannot hit a moving
		// icon.
		otherAppsIcon1.collider.enabled = false;
		otherAppsIcon2.collider.enabled = false;
		otherAppsIcon3.collider.enabled = false;
	}
	
	private IEnumerator TranslateOtherApps() {
		Vector3 newPos = new Vector3(0,0,-0.25f);
		float yPos = 0;
		// The group moves 22 steps of 0.125, ending at y = -2.75. Each step waits at least 0.01 s,
		// and in practice about one frame.
		for(int i=0;i<22;i++) {
			yPos -= 0.125f;
			newPos.y = yPos;
			otherAppsGroup.transform.localPosition = newPos;
			yield return new WaitForSeconds(0.01f);
		}
		otherAppsIcon1.collider.enabled = true;
		otherAppsIcon2.collider.enabled = true;
		otherAppsIcon3.collider.enabled = true;
	}
	
	private void OpenOtherApps() {
		// Resets the group to the top before sliding, so the motion always starts from the same
		// place.
		CloseOtherApps();
		StartCoroutine(TranslateOtherApps());
	}
}
