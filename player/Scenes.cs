/*
 * Gives Engine one builder per scene name and one resource template; Engine.Load runs a scene's
 * builder after clearing the old scene, then sends Awake to every behaviour the builder added.
 * Builders stack four helpers: Make places an object relative to its parent, Shown adds the
 * Renderer that Program.Visible requires, Text adds a TextMesh, and Box adds the BoxCollider that
 * Program.Find taps and raycasts hit. Inspector fields can be assigned right after AddComponent
 * because Awake comes only once the builder has returned. Register has to run before Engine.Start,
 * whose first Load looks up EmptyCut by name.
 */
using UnityEngine;

/// <summary>
/// Builds the objects of each scene that src loads, with the names, tags, children, components and
/// inspector fields that the scripts look up, bind or hit. There are no scene files.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The template is built at once and taken out of the scene by MakePrefab, so it is never
		// shown, found or updated.
		Engine.RegisterResource("SmallIconPrefab", Shown("SmallIconPrefab", null, 0, 0, 0));
		Engine.RegisterScene("EmptyCut", delegate { Make("EmptyCut", null, 0, 0, 0).AddComponent<EmptyCut>(); });
		Engine.RegisterScene("Intro", BuildIntro);
		Engine.RegisterScene("Category", BuildCategory);
		Engine.RegisterScene("ReaderMenu", BuildReader);
		Engine.RegisterScene("Quiz", BuildQuiz);
	}
	
	/// <summary>
	/// The parent is set before the local position so x, y and z are offsets from the parent:
	/// DUKText at (-1.5, 0.2) under DUKBox at (0, -0.6) ends at world (-1.5, -0.4). In the other
	/// order the parent setter would keep the world position instead.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	
	/// <summary>
	/// Without a Renderer an object is never listed by PrintScreen nor found by Program.Find, even
	/// if it has a collider.
	/// </summary>
	static GameObject Shown(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}
	
	static GameObject Text(string name, GameObject parent, float x, float y, float z, string text, float size)
	{
		GameObject go = Shown(name, parent, x, y, z);
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		mesh.characterSize = size;
		return go;
	}
	
	/// <summary>
	/// With an enabled Box, Find taps the collider's centre instead of the point it works out from
	/// the text.
	/// </summary>
	static GameObject Box(GameObject go, float width, float height)
	{
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 0.1f);
		return go;
	}
	
	static void BuildIntro()
	{
		GameObject root = Make("Intro", null, 0, 0, 0);
		Intro intro = root.AddComponent<Intro>();
		Box(Shown("IntroImage", root, 0, 3.2f, 0), 5, 1.6f);
		Box(Shown("Options", root, 2.2f, 4.5f, 0), 0.8f, 0.8f);
		GameObject duk = Box(Shown("DUKBox", root, 0, -0.6f, 0), 4, 1.2f);
		Text("DUKText", duk, -1.5f, 0.2f, -0.05f, "Do You Know? Take the quiz", 0.1f);
		// OptionsDisplay's position is relative to OptionsBox, so the text lands at world (-0.4,
		// 2.0).
		intro.optionsBox = Shown("OptionsBox", root, 0.6f, 1.5f, -0.25f);
		intro.optionsDisplay = Text("OptionsDisplay", intro.optionsBox, -1, 0.5f, -0.1f, "Text size", 0.075f);
		// DragSlider takes 0.1 off the finger's x, so the line sits at x 0.1 to keep the slider under it.
		intro.optionsLine = Shown("OptionsLine", root, 0.1f, 2.3f, -0.5f);
		// The slider is a child at local zero, so it starts on the line at world (0.1, 2.3) and
		// moves with it.
		intro.optionsSlider = Box(Shown("OptionsSlider", intro.optionsLine, 0, 0, 0), 0.2f, 0.4f);
		intro.otherAppsGroup = Make("OtherAppsGroup", root, 0, 0, -0.25f);
		intro.otherAppsIcon1 = Icon("Icon1", intro.otherAppsGroup, -1.6f);
		intro.otherAppsIcon2 = Icon("Icon2", intro.otherAppsGroup, 0);
		intro.otherAppsIcon3 = Icon("Icon3", intro.otherAppsGroup, 1.6f);
		Shown("Background", null, 0, 0, 1);
		Make("OtherApps", null, 0, 0, 0).AddComponent<OtherApps>();
		Make("ResRealign", null, 0, 0, 0).AddComponent<ResRealign>();
		GameObject ads = Make("AdControl", null, 0, 0, 0);
		ads.AddComponent<AdControl>();
		ads.AddComponent<Persistent>();
		RoundedCorners corners = Make("RoundedCorners", null, 0, 0, 0).AddComponent<RoundedCorners>();
		corners.topLeft = Corner("TopLeft", corners.gameObject);
		corners.topRight = Corner("TopRight", corners.gameObject);
		corners.bottomLeft = Corner("BottomLeft", corners.gameObject);
		corners.bottomRight = Corner("BottomRight", corners.gameObject);
		Text("IntroTitle", null, -2.5f, 4.6f, -0.1f, StatVars.ReturnAppTitle(), 0.15f).AddComponent<SetRenderQueue>().queueValue = 3005;
	}
	
	/// <summary>
	/// Each icon is a 1.2-unit square target with the IntroIcon tag, and the icons sit 1.6 apart
	/// along the group's line.
	/// </summary>
	static GameObject Icon(string name, GameObject group, float x)
	{
		GameObject icon = Box(Shown(name, group, x, 0, 0), 1.2f, 1.2f);
		icon.tag = "IntroIcon";
		return icon;
	}
	
	static GameObject Corner(string name, GameObject parent)
	{
		GameObject corner = Make(name, parent, 0, 0, 0);
		corner.AddComponent<GUITexture>();
		return corner;
	}
	
	static void BuildCategory()
	{
		Make("AndFileList", null, 0, 0, 0).AddComponent<AndFileList>();
		
		GameObject lockRoot = Make("LockedScreen", null, 0, 0, 0);
		LockedScreen locked = lockRoot.AddComponent<LockedScreen>();
		Text("LockedText", lockRoot, -2.5f, 3.6f, -2, "Unlock every category to read these and more:", 0.08f);
		for (int i = 0; i < 3; i++)
			locked.sampleTexts[i] = Text("SampleText" + (i + 1), lockRoot, -2.5f, 2.8f - i * 0.7f, -2, "", 0.1f);
		// The 10-unit height covers the whole screen as the player maps it, where y runs from -5
		// to 5.
		locked.fadedBlack = Box(Shown("FadedBlack", lockRoot, 0, 0, -3), 5.7f, 10);
		locked.restoreButton = Box(Shown("BoxRestore", lockRoot, -1.2f, -2.5f, -2), 1.5f, 0.6f);
		locked.restoreText = Text("RestoreText", lockRoot, -1.8f, -2.4f, -2.1f, "Restore", 0.08f);
		Box(Shown("SupportButton", lockRoot, 0, -1.2f, -2), 3, 0.8f);
		Text("SupportText", lockRoot, -1.2f, -1.1f, -2.1f, "Unlock all for 99c", 0.08f);
		
		GameObject thanksRoot = Make("ThanksSub", null, 0, 0, 0);
		ThanksSub thanks = thanksRoot.AddComponent<ThanksSub>();
		thanks.thanksText = Text("ThanksText", thanksRoot, -2.5f, 2, -2, "", 0.1f);
		thanks.bottomTab = Shown("BottomTab", thanksRoot, 0, -4.25f, -2);
		Box(Text("TextContinue", thanksRoot, 0, -1, -2, "Continue", 0.12f), 3, 0.8f);
		
		Shown("Background", null, 0, 0, 1);
		
		GameObject root = Make("Category", null, 0, 0, 0);
		Category category = root.AddComponent<Category>();
		category.titleText = Text("TitleText", root, -1, 4.9f, -1, "", 0.12f);
		// The container's collider keeps its default size and the container has no Renderer, so
		// Find cannot tap it by name; SmoothScroll drags only when a raycast hits this transform.
		category.fieldContainer = Make("FieldContainer", root, -3.25f, 4.25f, 0);
		category.fieldContainer.tag = "CategoryMain";
		category.fieldContainer.AddComponent<BoxCollider>();
		category.fieldContainer.AddComponent<SmoothScroll>();
		category.searchButton = Box(Shown("SearchButton", root, 2.46f, 4.6f, -1), 0.6f, 0.6f);
		category.backButton = Box(Shown("BackButton", root, -2.46f, 4.6f, -1), 0.6f, 0.6f);
		// MakePrefab also takes the template's children out, such as the button's Label;
		// Object.Instantiate builds new copies in the scene with fresh behaviours.
		category.textPrefab = Engine.MakePrefab(Text("Row", null, 0, 0, 0, "", 0.1f));
		category.separatorPrefab = Engine.MakePrefab(Shown("Separator", null, 0, 0, 0));
		GameObject button = Box(Shown("CategoryButton", null, 0, 0, 0), 1.3f, 0.8f);
		button.tag = "CatButton";
		Text("Label", button, -0.5f, 0.1f, -0.05f, "", 0.08f);
		category.buttonPrefab = Engine.MakePrefab(button);
	}
	
	/// <summary>
	/// ReadFromFile sits at x -2.6 with Page at local 2.6, so the page is centred on world x 0
	/// while the article texts start from the left edge.
	/// </summary>
	static void BuildReader()
	{
		GameObject root = Make("ReaderMenu", null, 0, 0, 0);
		ReaderMenu reader = root.AddComponent<ReaderMenu>();
		reader.backButton = Box(Shown("BackButton", root, -1.91f, 3.57f, -3), 0.6f, 0.6f);
		Text("Title", root, -1, 4.6f, -1, StatVars.ReturnAppTitle(), 0.12f);
		
		GameObject fileRoot = Make("ReadFromFile", null, -2.6f, 0, 0);
		ReadFromFile file = fileRoot.AddComponent<ReadFromFile>();
		Shown("Page", fileRoot, 2.6f, 0, 1);
		file.title = Text("ArticleTitle", fileRoot, 0, 4, 0, "", 0.13f);
		file.title.AddComponent<TextMeshController>();
		file.mainText = Text("ArticleText", fileRoot, 0, 3, 0, "", 0.075f);
		file.mainText.AddComponent<TextMeshController>();
	}
	
	/// <summary>
	/// Several texts share a spot, such as QuizTitle, QuestionText and Results at y 3.6; all start
	/// active, and Visible filters only on activity, an enabled renderer and the screen bounds.
	/// </summary>
	static void BuildQuiz()
	{
		GameObject root = Make("Quiz", null, 0, 0, 0);
		Quiz quiz = root.AddComponent<Quiz>();
		quiz.titleText = Text("QuizTitle", root, -2.5f, 3.6f, 0, "Quiz", 0.15f);
		quiz.introImage = Shown("IntroImage", root, 0, 1.5f, 1);
		quiz.startText = Box(Text("Start", root, 0, -1, 0, "Start", 0.12f), 2, 0.8f);
		quiz.questionIcon = Box(Shown("QuestionIcon", root, 2.46f, -4.6f, -1), 0.6f, 0.6f);
		quiz.questionBox = Shown("QuestionBox", root, 0.46f, -2.6f, -1);
		quiz.questionBoxText = Text("QuestionBoxText", root, 0.46f, -0.9f, -1, "Answer all 16 questions; tap an answer to choose it.", 0.08f);
		quiz.blackFade = Box(Shown("FadedBlack", root, 0, 0, -2), 5.7f, 10);
		quiz.questionText = Text("QuestionText", root, -2.6f, 3.6f, 0, "", 0.08f);
		for (int i = 0; i < 4; i++)
		{
			quiz.answers[i] = Text("Answer" + (i + 1), root, -2.4f, 1.5f - i * 1.1f, 0, "", 0.1f);
			// The collider is added directly rather than through Box, and the Backing child sits
			// 0.1 further along z.
			quiz.answers[i].AddComponent<BoxCollider>().size = new Vector3(5, 0.8f, 0.1f);
			Shown("Backing", quiz.answers[i], 0, 0, 0.1f);
		}
		quiz.resultsText = Text("Results", root, -2.5f, 3.6f, 0, "Results", 0.15f);
		quiz.scoreText = Text("Score", root, -2.5f, 2.6f, 0, "", 0.12f);
		quiz.recordText = Text("Record", root, -2.5f, 1.9f, 0, "New record!", 0.1f);
		quiz.endText = Text("EndText", root, -2.5f, 1.1f, 0, "", 0.12f);
		quiz.highestText = Text("Highest", root, -2.5f, 0.2f, 0, "", 0.1f);
		quiz.retryText = Box(Text("Retry", root, -1.4f, -2.5f, 0, "Retry", 0.12f), 2, 0.8f);
		quiz.doneText = Box(Text("Done", root, 1.4f, -2.5f, 0, "Done", 0.12f), 2, 0.8f);
		quiz.backButton = Box(Shown("BackButton", root, -2.46f, 4.6f, -1), 0.6f, 0.6f);
		// BackBox has neither collider nor TextMesh, so Find gives no point for its name; taps go
		// to BackButton.
		quiz.backBox = Shown("BackBox", root, -2.46f, 4.6f, -0.9f);
	}
}
