/*
 * Drives the player end to end, one fresh App per test, by typing the commands a person would and
 * matching the printed screen text. Each App gets a new PlayerPrefs file unless one is passed in,
 * so a second App given app.Prefs sees what the first saved when it quit. Icons and Article turn
 * screen lines back into values. Field and reflection reach script statics where the screen shows
 * too little, such as the other-app titles and URLs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>One short test a job, typed into the player as a person would.</summary>
public class JobTests
{
	/// <summary>
	/// Keeps each line made of two spaces, one digit, " at " and a trailing [tap], and returns the
	/// digits: "  2 at (...) [tap]" gives "2".
	/// </summary>
	static List<string> Icons(string screen)
	{
		return Regex.Matches(screen, "^  (\\d) at .*\\[tap\\]$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();
	}
	
	/// <summary>
	/// Captures ArticleText lazily up to the first quote followed by " size". A closing quote,
	/// newline, indent and opening quote then collapse to one newline, so the printed lines come
	/// back as lines of the body.
	/// </summary>
	static string Article(string screen)
	{
		Match m = Regex.Match(screen, "^  ArticleText \"([\\s\\S]*?)\" size", RegexOptions.Multiline);
		return Regex.Replace(m.Groups[1].Value, "\"\\n\\s+\"", "\n");
	}
	
	[Fact]
	public void StartReachesIntroWithThreeDifferentOtherAppIcons()
	{
		App app = new App();
		Assert.StartsWith("== Intro ==", app.Screen);
		// Digits and textures are checked separately: three distinct icon numbers and three
		// distinct smallIcon textures, so no other app shows twice.
		Assert.Equal(3, Icons(app.Screen).Distinct().Count());
		Assert.Equal(3, Regex.Matches(app.Screen, "texture (smallIcon\\w+)").Select(m => m.Groups[1].Value).Distinct().Count());
	}
	
	[Fact]
	public void OptionsSliderChangesTheFontSizeKeptForTheNextRunAndTheReader()
	{
		App app = new App();
		app.Do("tap Options");
		Assert.Contains("OptionsDisplay \"Text size\" size 0.075 ", app.Screen);
		// Dragging the slider 0.2 across raises the size from 0.075 to 0.0917.
		app.Do("drag OptionsSlider 0.2 0");
		Assert.Contains("OptionsDisplay \"Text size\" size 0.0917 ", app.Screen);
		app.Quit();
		
		// This run reuses the prefs file written when the first run quit.
		App next = new App(app.Prefs);
		next.Do("tap Options");
		Assert.Contains("OptionsDisplay \"Text size\" size 0.0917 ", next.Screen);
		next.Do("tap Options");
		next.Do("tap IntroImage");
		next.Do("tap Best Financial Advice");
		// The size is printed after the last wrapped line of ArticleText, so any number of lines
		// may come before " size 0.0917 ".
		Assert.Matches("ArticleText [^\\n]*\\n(.*\\n)*.* size 0.0917 ", next.Screen);
	}
	
	[Fact]
	public void OtherAppDialogAnsweredYesOpensThatAppsStoreUrl()
	{
		App app = new App();
		// The icon's digit is both what is tapped and the index OtherApps is asked for the
		// expected title and URL.
		string icon = Icons(app.Screen)[1];
		object apps = app.Field("OtherApps", "instance");
		string title = (string)apps.GetType().GetMethod("ReturnAppTitle").Invoke(apps, new object[] { int.Parse(icon) });
		string url = (string)apps.GetType().GetMethod("ReturnAppURL").Invoke(apps, new object[] { int.Parse(icon) });
		Assert.Contains("[Dialog] " + title + " |", app.Do("tap " + icon));
		// No closes the dialog without opening anything, so the icon is tapped again before
		// answering yes.
		Assert.DoesNotContain("[OpenURL]", app.Do("no"));
		app.Do("tap " + icon);
		Assert.Contains("[OpenURL] " + url + "\n", app.Do("yes"));
	}
	
	[Fact]
	public void RatingPromptComesOnTheThirdLaunchOnlyAndOpensStoreOrFeedback()
	{
		// k = 0 says yes to the enjoyment question, k = 1 says no; the following dialog is
		// answered yes either way, giving the store URL or the feedback URL in that order.
		string[] answers = { "yes", "no" };
		string[] urls = { "[OpenURL] https://play.google.com/store/apps/details?id=com.renvarel.investing", "[OpenURL] http://www.appstudio.example/feedback.html" };
		for (int k = 0; k < 2; k++)
		{
			// A new prefs file per answer keeps the launch count of one round out of the next.
			string prefs = App.NewPrefs();
			for (int launch = 1; launch <= 2; launch++)
			{
				App early = new App(prefs);
				Assert.DoesNotContain("[Dialog]", early.Screen);
				early.Quit();
			}
			App third = new App(prefs);
			Assert.Contains("[Dialog]  | Are you enjoying this app? | no: No | yes: Yes", third.Screen);
			third.Do(answers[k]);
			Assert.Contains(urls[k], third.Do("yes"));
			third.Quit();
			// A fourth launch on the same prefs asks nothing, whichever answer was given.
			Assert.DoesNotContain("[Dialog]", new App(prefs).Screen);
		}
	}
	
	[Fact]
	public void CategoryListsTitlesAsComposeListLaysThemOutAndKeepsTheChoice()
	{
		App app = new App();
		app.Do("tap IntroImage");
		Assert.Contains("TitleText \"General\"", app.Screen);
		// Rows sit at x -2.53; the two lines of one wrapped title are 0.5 apart, here 4.5 and 4.
		Assert.Contains("Row(Clone) \"7 Habits Of Highly Effective\" size 0.1 at (-2.53, 4.5, 0)", app.Screen);
		Assert.Contains("Row(Clone) \"Investors\" size 0.1 at (-2.53, 4, 0)", app.Screen);
		app.Do("tap Bank");
		Assert.Contains("Row(Clone) \"About Money Market Investing\" size 0.1 at (-2.53, 4.25, 0)", app.Screen);
		Assert.Contains("Row(Clone) \"Annuities\" size 0.1 at (-2.53, 3, 0)", app.Screen);
		Assert.Contains("Row(Clone) \"High Interest Money Market\" size 0.1 at (-2.53, -1.75, 0)", app.Screen);
		Assert.Contains("Row(Clone) \"Accounts\" size 0.1 at (-2.53, -2.25, 0)", app.Screen);
		// The output starts with the echoed command, then the Intro screen; reopening shows the
		// last chosen category, its button in the Down texture.
		Assert.StartsWith("> back\n== Intro ==", app.Do("back"));
		app.Do("tap IntroImage");
		Assert.Contains("TitleText \"Bank\"", app.Screen);
		Assert.Contains("Bank texture BankDown", app.Screen);
	}
	
	[Fact]
	public void LockedCategoryUnpaidShowsSamplesAndNoRowsAndStaysLocked()
	{
		App app = new App();
		app.Do("tap IntroImage");
		app.Do("tap Metal");
		Assert.Contains("SampleText1 \"The Elements of Precious Metals\"", app.Screen);
		Assert.Contains("SampleText2 \"Rarity and History of Nine Elements\"", app.Screen);
		Assert.Contains("SampleText3 \"Long Term Wealth Through Investing\"", app.Screen);
		// Row(Clone) lines are title rows, so none may appear while the category is locked.
		Assert.DoesNotContain("Row(Clone)", app.Screen);
		// Unpaid, the purchase fails with a logged error and the samples stay.
		Assert.Contains("[Log] purchase error: ", app.Do("tap SupportButton"));
		Assert.Contains("SampleText1 \"The Elements of Precious Metals\"", app.Screen);
		Assert.DoesNotContain("Row(Clone)", app.Screen);
		app.Do("tap Stocks");
		Assert.Contains("SampleText1 \"Investment Tips for Safe Trading\"", app.Screen);
		Assert.Contains("SampleText3 \"Strategic Training For Higher Profits\"", app.Screen);
		app.Quit();
		// PlayerPrefs writes each key, a tab and its value on one line.
		Assert.Contains("HasSupported\t0", File.ReadAllText(app.Prefs));
	}
	
	[Fact]
	public void PaidPurchaseShowsThanksAndContinueListsTheCategory()
	{
		// paid makes App call IAP.Answer(true, null) before Main runs, so the purchase succeeds.
		App app = new App(paid: true);
		app.Do("tap IntroImage");
		app.Do("tap Metal");
		app.Do("tap SupportButton");
		Assert.Contains("ThanksText \"Your support is appreciated!\"", app.Screen);
		// Line gives null for an object not shown, so the bottom tab is hidden on the thanks
		// screen.
		Assert.Null(App.Line(app.Screen, "BottomTab"));
		app.Do("tap TextContinue");
		Assert.Null(App.Line(app.Screen, "ThanksText"));
		Assert.Contains("Row(Clone) \"Bullion - Mass Of Precious\"", app.Screen);
		app.Quit();
		Assert.Contains("HasSupported\t1", File.ReadAllText(app.Prefs));
	}
	
	[Fact]
	public void ArticleOpensWithTitleAndWrappedBodyAndBackReturns()
	{
		App app = new App();
		app.Do("tap IntroImage");
		app.Do("tap Bank");
		app.Do("tap Annuities");
		// The output starts with the echoed command and any log lines, so the check begins at the
		// first screen heading.
		Assert.StartsWith("== ReaderMenu ==", app.Screen.Substring(app.Screen.IndexOf("==")));
		Assert.Contains("ArticleTitle \"Annuities\"", app.Screen);
		string body = Article(app.Screen);
		string file = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets/Text/Bank/Annuities.txt"));
		// Joining the wrapped lines with spaces gives the file back exactly, so wrapping only
		// turns spaces into breaks.
		Assert.Equal(file, body.Replace("\n", " "));
		Assert.True(body.Split('\n').Length > 1);
		Assert.All(body.Split('\n'), line => Assert.True(line.Length <= 50, line));
		app.Do("tap BackButton");
		Assert.Contains("TitleText \"Bank\"", app.Screen);
	}
	
	[Fact]
	public void InterstitialOnFirstViewNotOnTheThirdNorWithinTwentySeconds()
	{
		App app = new App();
		app.Do("tap IntroImage");
		// The first article view shows an interstitial.
		Assert.Contains("[Ad] interstitial YOUR_ADMOB_UNIT_ID shown", app.Do("tap Best Financial Advice"));
		app.Do("back");
		// Viewed again at once, inside twenty seconds, no ad is shown.
		Assert.DoesNotContain("[Ad]", app.Do("tap Best Financial Advice"));
		app.Do("back");
		// After waiting 25 seconds the third view brings the upgrade offer instead of an ad; no
		// declines it, and the fourth view shows the ad.
		app.Do("wait 25");
		Assert.DoesNotContain("[Ad]", app.Do("tap Best Financial Advice"));
		app.Do("no");
		app.Do("back");
		Assert.Contains("[Ad]", app.Do("tap Best Financial Advice"));
	}
	
	[Fact]
	public void UpgradeOfferComesOnTheThirdArticleOnce()
	{
		App app = new App();
		app.Do("tap IntroImage");
		for (int view = 1; view <= 4; view++)
		{
			string shown = app.Do("tap Best Financial Advice");
			// Only the third view offers the upgrade; the fourth does not offer it again.
			Assert.Equal(view == 3, shown.Contains("[Dialog] Improve Knowledge, Build Wealth |"));
			if (view == 3)
				app.Do("no");
			app.Do("back");
		}
	}
	
	[Fact]
	public void ScrolledListOpensARowBelowTheFirstScreen()
	{
		App app = new App();
		app.Do("tap IntroImage");
		Assert.Null(App.Line(app.Screen, "Row(Clone) \"Tips On Active Vs Passive Investing\""));
		app.Do("drag Investors 0 20");
		// Dragging Investors by 0, 20 brings this row onto the screen at y -3.15.
		Assert.Contains("Row(Clone) \"Tips On Active Vs Passive Investing\" size 0.1 at (-2.53, -3.15, 0)", app.Screen);
		app.Do("tap Tips On Active Vs Passive Investing");
		// The long title wraps onto a second, indented quoted line in the reader.
		Assert.Contains("ArticleTitle \"Tips On Active Vs Passive\"\n      \"Investing\"", app.Screen);
	}
	
	[Fact]
	public void QuizRoundAsksEachQuestionOnceAndScoresTheRightAnswers()
	{
		App app = new App();
		app.Do("tap DUKBox");
		// Ten right, then six wrong: sixteen questions, none asked twice.
		List<string> asked = QuizRound.Play(app, 10, "tap Start");
		Assert.Equal(16, asked.Distinct().Count());
		Assert.Contains("Score \"10 / 16\"", app.Screen);
		Assert.Contains("EndText \"Intelligent Intermediate\"", app.Screen);
		Assert.Contains("Highest \"Highest Score: 10\"", app.Screen);
		// Retry starts a new round at once; BackButton returns to the start screen with no
		// question shown.
		app.Do("tap Retry");
		Assert.NotNull(App.Line(app.Screen, "QuestionText"));
		app.Do("tap BackButton");
		Assert.NotNull(App.Line(app.Screen, "Start"));
		Assert.Null(App.Line(app.Screen, "QuestionText"));
		app.Quit();
		// The best score is saved under HighestScore when the app quits.
		Assert.Contains("HighestScore\t10", File.ReadAllText(app.Prefs));
	}
}
