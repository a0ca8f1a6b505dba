/*
 * Runs a 16-question finance quiz. Start builds the title screen through ShowMenu, registers
 * border objects with ResRealign and loads the stored high score. Update raycasts clicks and
 * dispatches on the hit object's name. Starting a round draws questions without repeats and
 * shuffles each question's four answers across the answer objects. A click on an answer scores it
 * and starts a colour fade coroutine, which calls NextQuestion when it ends, until every question
 * is used and the results show. Back and Android Escape return to the title during a round and
 * load the Intro scene otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Quiz : MenuClass
{
	public static Quiz instance;
	
	//Arrays
	public GameObject[] answers = new GameObject[4]; //These are per settings below
	
	//Objects
	public GameObject backButton; //Back button is the quiz menu
	public GameObject backBox; //Back button is the quiz menu
	public GameObject titleText;
	public GameObject startText;
	public GameObject questionIcon; //Question mark button for the quiz menu
	public GameObject questionBox; //Backing behind popup info
	public GameObject questionBoxText; //Popup info
	public GameObject blackFade; //Periodic blackout effect
	public GameObject introImage;
	public GameObject questionText; //Question in game
	
	//Related to background
	public GameObject resultsText; //Main results text
	public GameObject scoreText; //Score text
	public GameObject recordText; //Record text, when you get a new highscore
	public GameObject highestText; //Highest score text for reference
	public GameObject retryText; //Retry the game text
	public GameObject doneText; //Leave the game text
	public GameObject endText; //Score description! "Amazing" etc.
	
	//Finance Questions! Each row has 5 columns. Col 1 is the question, col 2 is the correct answer, 3-5 are wrongs
	private string[,] qArray = new string[,]
	{ //Question            //Answer Right   // Answer Wrong 1 // Answer Wrong 2 // Answer Wrong 3
		{"A bank account with a fixed term is known as a(n)","CD", "IRA", "FDIC", "HMA"},
		{"A(n) _____ account has a high interest rate and a minimum balance", "Money Market", "High Yield", "Interest", "Savings"},
		{"Which of these would likely be the slowest to liquidate?","Real Estate", "T-Bills", "Bonds", "Gold"},
		{"A stock value drop below a certain value triggers a _____ order", "Stop-Loss", "Drop", "Hard Stop", "Cancellation"},
		{"_____ allows for the control of more shares with the same money", "Leverage", "Borrowing", "Derivatives", "Hedging"},
		{"The Dow is an index of the _____ largest US based corporations", "30", "15", "50", "100"},
		{"A measure of prices in the economy, based on a \"basket of goods\"","Consumer Price Index","Economic Pricing","Consumer Price Scale","Adjusted Pricing"},
		{"The _____ Index is the degree of confidence in our economy", "Consumer Confidence", "Consumer Credence", "Trust", "Economic Confidence"},
		{"_____ investing involves quicker turnover and faster realized income", "Active", "Passive", "Frequent", "Rapid"},
		{"A _____ is given to denote the claim of a precious metal", "Certificate", "Note", "Guarantee", "Permit"},
		{"Industrial use and applications cause _____ price volatility", "Platinum", "Gold", "Silver", "Palladium"},
		{"_____ is the processed by which your interest earns interest", "Compounding", "Doubling", "Folding", "Multiplying"},
		{"A _____ market moves downwards for a period of time", "Bear", "Bull", "Bad", "Buyers"},
		{"Placing buy and sell orders in a very short time frame is known as","Day Trading","Time Trading","Market Timing","Swing Trading"},
		{"What human emotion drives stock prices down","Fear","Greed","Hope","Shock"},
		{"The act of attempting to gain higher returns from different investments is","Diversification","Divergence","Variation","Range Investing"}
	};
	
	//Vars
	private string[] endTexts = new string[5] {"uDontKnow!","Knowledge Novice","Intelligent Intermediate","Educated Expert","Genius"};
	/// <summary>
	/// This must equal the 16 rows of qArray. GenerateQuestion draws indexes below it and ends the
	/// round once usedQs holds this many.
	/// </summary>
	private int numQuestions = 16;
	/// <summary>
	/// Question rows already asked this round. StartGame clears it.
	/// </summary>
	private List<int> usedQs = new List<int>();
	/// <summary>
	/// Answer slots already filled for the current question. DisplayQuestion clears it.
	/// </summary>
	private List<int> usedAs = new List<int>();
	private int highestScore;
	private int currentQuestion;
	private int playerScore;
	private bool gameStarted;
	/// <summary>
	/// True from GenerateQuestion until an answer is clicked, so each question scores at most one
	/// click.
	/// </summary>
	private bool canSelect;
	/// <summary>
	/// Flipped on each QuestionMark call to decide whether the help popup opens or closes.
	/// </summary>
	private bool questionsOpened;
	
	// Use this for initialization
	private void Start()
	{
		//Use parent method
		base.Start();
		
		// base.Start has just hidden every child. Quiz's ShowMenu switches them back on and then
		// arranges the title view.
		ShowMenu();
		
		//Set any necessary things tagged for realignment
		ResRealign.quizBackButton = backButton;
		ResRealign.quizBackButtonBox = backBox;
		ResRealign.quizHelpButton = questionIcon;
		ResRealign.quizHelpBox = questionBox;
		ResRealign.quizHelpText = questionBoxText;
		ResRealign.AlignBorderObjects ();
		
		GetHighestScore();
	}
	
	//Show button on menu
	private void ShowBackButton()
	{
		backButton.SetActive(true);
		backBox.SetActive(true);
	}
	
	//Hide backbutton when switching menus
	private void HideBackButton()
	{
		backButton.SetActive(false);
		backBox.SetActive(false);	
	}
	
	private void HideTitleText()
	{
		titleText.SetActive(false);
		startText.SetActive(false);
		questionBox.SetActive(false);
		questionIcon.SetActive(false);
		questionBoxText.SetActive(false);
		introImage.SetActive(false);
	}
	
	private void ShowTitleText()
	{
		ShowBackButton ();
		titleText.SetActive(true);
		startText.SetActive(true);
		questionIcon.SetActive(true);
		introImage.SetActive(true);
	}
	
	private void HideGameText()
	{
		questionText.SetActive(false);
		for (int i = 0; i < answers.Length; i++)
			answers[i].SetActive(false);
	}
	
	private void ShowGameText()
	{
		questionText.SetActive(true);
		for (int i = 0; i < answers.Length; i++)
			answers[i].SetActive(true);
	}
	
	private void HideEndText()
	{
		resultsText.SetActive(false);
		scoreText.SetActive(false);
		recordText.SetActive(false);
		highestText.SetActive(false);
		retryText.SetActive(false);
		doneText.SetActive(false);
		endText.SetActive(false);
	}
	
	private void SaveNewHighscore()
	{
		// Uses the same PlayerPrefs key that GetHighestScore reads at Start.
		PlayerPrefs.SetInt("HighestScore", playerScore);
		highestScore = playerScore;
	}
	
	private void ShowEndText()
	{
		// Only a strictly higher score counts as a record, so a tie shows no record text.
		if (playerScore > highestScore)
		{
			recordText.SetActive (true);
			SaveNewHighscore();
		}
		else
			recordText.SetActive (false);
		
		highestText.GetComponent<TextMesh> ().text = "Highest Score: " + highestScore;
		scoreText.GetComponent<TextMesh> ().text = "" + playerScore + " / " + numQuestions;
		
		int arrayVal = 0;
		
		// Scores map to endTexts as follows: 0–4 gives 0, 5–8 gives 1, 9–11 gives 2, 12–14 gives 3
		// and 15–16 gives 4. For example, 10 passes > 4 and > 8 but not > 11, giving index 2.
		if (playerScore > 4)
		{
			arrayVal = 1;
			
			if (playerScore > 8)
			{
				arrayVal = 2;
				
				if (playerScore > 11)
				{
					arrayVal = 3;
					
					if (playerScore > 14)
						arrayVal = 4;
				}
			}
		}
		
		endText.GetComponent<TextMesh> ().text = endTexts [arrayVal];
		resultsText.SetActive(true);
		scoreText.SetActive(true);
		highestText.SetActive(true);
		retryText.SetActive(true);
		doneText.SetActive(true);
		endText.SetActive(true);
	}
	
	void Awake ()
	{
		instance = FindObjectOfType(typeof(Quiz)) as Quiz;
	}
	
	private void ResetPlayerScore()
	{
		playerScore = 0;
	}
	
	private void GetHighestScore()
	{
		// A missing key is seeded with 0 and saved, so later runs find it.
		if (PlayerPrefs.HasKey("HighestScore"))
			highestScore = PlayerPrefs.GetInt("HighestScore");
		else
		{
			highestScore = 0;
			PlayerPrefs.SetInt("HighestScore", 0);
			PlayerPrefs.Save();
		}
	}
	
	private void SetPlayerScore()
	{
		scoreText.GetComponent<TextMesh>().text = playerScore.ToString() + " / " + numQuestions.ToString();
	}
	
	public void ShowMenu()
	{
		base.ShowMenu();
		// Stops an answer fade, so it can't call NextQuestion over the title screen.
		StopAllCoroutines();
		blackFade.SetActive(false);
		questionBox.SetActive(false);
		questionBoxText.SetActive(false);
		ResetPlayerScore();
		// Resetting the backings here clears any tint left by a fade that StopAllCoroutines cut
		// short.
		ResetAllBackings ();
		
		ShowTitleText();
		HideGameText();
		HideEndText();
	}
	
	private void WhiteText()
	{
		Color whiteColour = new Color (1.0f,1.0f,1.0f);
		questionText.GetComponent<TextMesh>().color = whiteColour;
		
		for (int i = 0; i < answers.Length; i++)
			answers[i].GetComponent<TextMesh>().color = whiteColour;
	}
	
	private void BlackText()
	{
		Color blackColour = new Color (0.3f,0.3f,0.3f);
		questionText.GetComponent<TextMesh>().color = blackColour;
		
		for (int i = 0; i < answers.Length; i++)
			answers[i].GetComponent<TextMesh>().color = blackColour;
	}
	
	private void DisplayQuestion(int questionNum)
	{
		usedAs.Clear ();
		//We have our question number. Let's pull out the answers.
		//col 1 = the question, col 2 = correct answer, 3-5 are wrong answers
		string Q = qArray[questionNum, 0];
		string CA = qArray[questionNum, 1];
		string WA1 = qArray[questionNum, 2];
		string WA2 = qArray[questionNum, 3];
		string WA3 = qArray[questionNum, 4];
		
		questionText.GetComponent<TextMesh>().text = Q;
		
		// Integer Random.Range(0,4) gives a slot from 0 to 3. The correct answer takes a random
		// slot, and each wrong answer re-rolls until it finds a slot not in usedAs, so the four
		// texts land on four different objects.
		int rando = Random.Range(0,4);
		answers[rando].GetComponent<TextMesh>().text = CA;
		usedAs.Add (rando);
		
		rando = Random.Range(0,4);
		while (usedAs.Contains (rando))
			rando = Random.Range(0,4);
		answers[rando].GetComponent<TextMesh>().text = WA1;
		usedAs.Add (rando);
		
		rando = Random.Range(0,4);
		while (usedAs.Contains (rando))
			rando = Random.Range(0,4);
		answers[rando].GetComponent<TextMesh>().text = WA2;
		usedAs.Add (rando);
		
		rando = Random.Range(0,4);
		while (usedAs.Contains (rando))
			rando = Random.Range(0,4);
		answers[rando].GetComponent<TextMesh>().text = WA3;
		usedAs.Add (rando);
		
		// NextQuestion whitens the text before this runs. The dark grey is applied Time.deltaTime
		// seconds later through Invoke.
		Invoke("BlackText", Time.deltaTime);
	}
	
	private void GenerateQuestion()
	{
		// The loop re-rolls until it draws an unused row. Once all 16 are used, the else branch
		// ends the round and shows the results in place of the game text.
		if (usedQs.Count < numQuestions)
		{
			int rando = Random.Range(0, numQuestions);
			
			while (usedQs.Contains(rando))
				rando = Random.Range(0, numQuestions);
			
			DisplayQuestion(rando);
			// AnswerSelected uses this row to look up the correct text.
			currentQuestion = rando;
			
			usedQs.Add (rando);
			canSelect = true;
		}
		else
		{
			// gameStarted turns false here, so Back and Escape on the results screen load the
			// Intro scene instead of returning to the title.
			gameStarted = false;
			SetPlayerScore ();
			HideGameText ();
			HideTitleText ();
			HideBackButton ();
			ShowEndText ();
		}
	}
	
	private IEnumerator FadeCorrect(Transform hit)
	{
		GameObject answerBack = hit.transform.GetChild(0).gameObject;
		Color correctBack = answerBack.renderer.material.color;
		
		Color normBack = correctBack;
		
		// Setting red and blue to 0.5 tints the backing green, relative to its white reset colour.
		// Then 20 steps of +0.025 bring both back to 1.0 (0.5 + 20 × 0.025), waiting about one
		// frame per step, before the saved colour returns.
		correctBack.r = 0.5f;
		correctBack.b = 0.5f;
		answerBack.renderer.material.color = correctBack;
		
		for (int i = 0; i < 20; i++)
		{
			correctBack.r = correctBack.r + 0.025f;
			correctBack.b = correctBack.b + 0.025f;
			answerBack.renderer.material.color = correctBack;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		answerBack.renderer.material.color = normBack;
		// After a further pause of ten frames' worth of time, the fade itself moves the quiz on to
		// the next question.
		yield return new WaitForSeconds (Time.deltaTime * 10);
		
		NextQuestion ();
	}
	
	private IEnumerator FadeWrong(Transform hit)
	{
		GameObject answerBack = hit.transform.GetChild(0).gameObject;
		Color wrongBack = answerBack.renderer.material.color;
		
		Color normBack = wrongBack;
		
		// The same fade as FadeCorrect, except it lowers green and blue instead, giving a red
		// tint.
		wrongBack.g = 0.5f;
		wrongBack.b = 0.5f;
		answerBack.renderer.material.color = wrongBack;
		
		for (int i = 0; i < 20; i++)
		{
			wrongBack.g = wrongBack.g + 0.025f;
			wrongBack.b = wrongBack.b + 0.025f;
			answerBack.renderer.material.color = wrongBack;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		answerBack.renderer.material.color = normBack;
		yield return new WaitForSeconds (Time.deltaTime * 10);
		
		NextQuestion ();
	}
	
	private void ResetAllBackings()
	{
		Color normalColour = new Color (1.0f, 1.0f, 1.0f);
		
		for (int i = 0; i < answers.Length; i++)
		{
			// Child 0 of each answer object is its backing, the object both fades tint. Every
			// answer object needs one.
			Transform parentBack = answers[i].transform.GetChild(0).transform;
			parentBack.renderer.material.color = normalColour;
		}
	}
	
	private void NextQuestion()
	{
		ResetAllBackings ();
		WhiteText ();
		GenerateQuestion ();
	}
	
	private void AnswerSelected(Transform hit)
	{
		if (canSelect == true)
		{
			canSelect = false;
			//Check data's col 1
			string selectedAnswer = hit.transform.GetComponent<TextMesh>().text;
			string correctAnswer = qArray[currentQuestion, 1];
			// The clicked object's text is compared with column 1 of the current row. Only the
			// text decides a match; which slot holds the correct answer is not tracked.
			if (selectedAnswer == correctAnswer)
			{
				playerScore++;
				StartCoroutine (FadeCorrect (hit.transform));
			}
			else
			{
				StartCoroutine (FadeWrong (hit.transform));
			}
		}
	}
	
	private void StartGame()
	{
		gameStarted = true;
		ResetPlayerScore();
		ShowBackButton();
		HideTitleText();
		HideEndText();
		ShowGameText();
		WhiteText();
		// usedQs must be cleared before GenerateQuestion on a retry. If the previous round's 16
		// rows were still in it, the round would end at once.
		usedQs.Clear ();
		GenerateQuestion ();
	}
	
	private void RetryGame()
	{
		StartGame();
	}
	
	private void DoneGame()
	{
		Application.LoadLevel("Intro");
	}
	
	private void QuestionsOff()
	{
		blackFade.SetActive(false);
		questionBox.SetActive(false);
		questionBoxText.SetActive(false);
	}
	
	private void QuestionMark()
	{
		// Opening shows the popup at once. Closing is delayed by Time.deltaTime through Invoke.
		questionsOpened = !questionsOpened;
		if (questionsOpened)
		{
			blackFade.SetActive(true);
			questionBox.SetActive(true);
			questionBoxText.SetActive(true);
		}
		else
			Invoke("QuestionsOff", Time.deltaTime);
	}
	
	private void BackToIntro()
	{
		gameStarted = false;
		playerScore = 0;
		HideGameText();
		HideEndText();
		ShowTitleText();
	}
	
	//Update (look for touch shit)(and android button shit)!
	private void Update()
	{
		if (menuActive == true)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 100))
				{
					if (hit.transform.name == "Start")
					{
						StartGame();
					}
					else if (hit.transform.name.Contains("Answer"))
					{
						// Any hit object whose name contains Answer is treated as an answer.
						AnswerSelected(hit.transform);
					}
					else if (hit.transform.name == "Retry")
					{
						RetryGame();
					}
					else if (hit.transform.name == "Done")
					{
						DoneGame();
					}
					else if (hit.transform.name == "QuestionIcon" || hit.transform.name == "FadedBlack")
					{
						// A hit on FadedBlack also toggles the popup, so clicking the dark area
						// closes it.
						QuestionMark();
					}
					else if (hit.transform.name == "BackButton")
					{
						// During a round, Back returns to the title view. Outside a round, it
						// leaves for the Intro scene.
						if (gameStarted == true)
						{
							ShowMenu();
							gameStarted = false;
						}
						else
							DoneGame();
					}
				}
			}
			
			//Android back button
			if (Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKeyDown(KeyCode.Escape)) 
				{
					if (gameStarted == true)
					{
						// Both Escape actions run 0.1 seconds later through Invoke instead of
						// within this frame.
						Invoke("ShowMenu", 0.1f);
						gameStarted = false;
					}
					else
						Invoke("DoneGame", 0.1f);
				}
			}
		}
	}
}
