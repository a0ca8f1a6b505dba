/*
 * Pins edge cases the job tests do not reach: the y where one row's tap band gives way to the
 * next, title cutting, the score on each side of a rank edge, file counts before and after
 * purchase, the shipped files, search counting, and a priority answer that blocks ads. Some call
 * script methods by reflection rather than through the screen.
 */
using System.Reflection;
using Xunit;

/// <summary>The rules that the jobs rest on, where a job's test does not take that path.</summary>
public class RuleTests
{
	[Fact]
	public void RowBandsFollowTheScrolledListAndATapPastTheLastRowOpensNothing()
	{
		App app = new App();
		app.Do("tap IntroImage");
		// Row 2 ends where row 3 begins: at y 2.85 once the list is dragged up by 2.
		float[] taps = { 2.87f, 2.83f };
		string[] titles = { "Beginners Guide To Investing", "Best Financial Advice" };
		for (int i = 0; i < 2; i++)
		{
			Assert.Contains("== Category ==", app.Do("drag Investors 0 2"));
			Assert.Contains("Row(Clone) \"Beginners Guide To Investing\" size 0.1 at (-2.53, 3.75, 0)", app.Screen);
			// TouchAt hits points no command can aim at: 2.87 lands in row 2, 2.83 in row 3.
			Assert.Contains("ArticleTitle \"" + titles[i] + "\"", app.TouchAt(0, taps[i]));
			app.Do("back");
		}
		
		app.Do("tap Bank");
		app.Do("drag Annuities 0 20");
		// Dragged to the end of Bank, a tap at -4.3, below the last row, leaves the category open,
		// while -3.9 opens the last article.
		Assert.Contains("== Category ==", app.TouchAt(0, -4.3f));
		Assert.Contains("ArticleTitle \"Why Your Broker May Not Recommend\"", app.TouchAt(0, -3.9f));
	}
	
	[Fact]
	public void LongTitlesSplitAtTheFirstSpaceAfterTheWidthAndCutTheSecondLine()
	{
		App app = new App(paid: true);
		app.Do("tap IntroImage");
		app.Do("tap Metal");
		app.Do("tap SupportButton");
		app.Do("tap TextContinue");
		app.Do("drag Metals 0 30");
		Assert.Contains("Row(Clone) \"The Four Platinum Bullion Coins\" size 0.1 at (-2.53, 3.35, 0)", app.Screen);
		// The title's second line is cut and ends in an ellipsis, 0.5 below the first.
		Assert.Contains("Row(Clone) \"- A Brief Description O...\" size 0.1 at (-2.53, 2.85, 0)", app.Screen);
		Assert.Contains("Row(Clone) \"In Your Portfolio\" size 0.1", app.Screen);
	}
	
	[Fact]
	public void QuizRankBandsChangeAtTheirEdges()
	{
		App app = new App();
		app.Do("tap DUKBox");
		// Each pair sits on either side of a rank edge: 4 and 5, 8 and 9, 11 and 12, 14 and 15.
		int[] scores = { 4, 5, 8, 9, 11, 12, 14, 15 };
		string[] ranks = { "uDontKnow!", "Knowledge Novice", "Knowledge Novice", "Intelligent Intermediate", "Intelligent Intermediate", "Educated Expert", "Educated Expert", "Genius" };
		for (int i = 0; i < scores.Length; i++)
		{
			QuizRound.Play(app, scores[i], i == 0 ? "tap Start" : "tap Retry");
			Assert.Contains("Score \"" + scores[i] + " / 16\"", app.Screen);
			Assert.Contains("EndText \"" + ranks[i] + "\"", app.Screen);
		}
	}
	
	[Fact]
	public void FileCountsFollowThePurchaseAndUnknownNamesHaveNoCategory()
	{
		App app = new App(paid: true);
		app.Do("tap IntroImage");
		object files = app.Field("AndFileList", "instance");
		MethodInfo count = files.GetType().GetMethod("ReturnFileCount");
		MethodInfo category = files.GetType().GetMethod("ReturnCategoryFromFileName");
		// Before the purchase 28 files count; after it succeeds, 76.
		Assert.Equal(16 + 12, count.Invoke(files, null));
		Assert.Equal("Bank", category.Invoke(files, new object[] { "Annuities.txt" }));
		// Without its .txt extension a name has no category and gives an empty string.
		Assert.Equal("", category.Invoke(files, new object[] { "Annuities" }));
		app.Do("tap Metal");
		app.Do("tap SupportButton");
		Assert.Equal(76, count.Invoke(files, null));
	}
	
	[Fact]
	public void EveryArticleThatAndFileListNamesShips()
	{
		App app = new App();
		app.Do("tap IntroImage");
		object files = app.Field("AndFileList", "instance");
		object check = files.GetType().GetMethod("VerifyAllFilesExist", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, null);
		int from = app.Output.Length;
		// The log is read as soon as StartCoroutine returns, so all 76 "What is path?" lines, one
		// per file, must be printed by then.
		files.GetType().GetMethod("StartCoroutine").Invoke(files, new[] { check });
		string log = app.Output.Substring(from);
		Assert.Equal(76, System.Text.RegularExpressions.Regex.Matches(log, "What is path\\? ").Count);
		Assert.DoesNotContain("Incorrect value", log);
	}
	
	[Fact]
	public void ASearchCountsItsTermsInTheArticleTextWhateverTheCase()
	{
		App app = new App();
		string article = System.IO.Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets", "Text", "Bank", "Annuities.txt");
		MethodInfo search = app.Scripts.GetType("StatVars").GetMethod("SearchThroughText");
		// "An" counts 5 in Annuities.txt.
		Assert.Equal(5, search.Invoke(null, new object[] { "Bank", article, "An" }));
	}
	
	[Fact]
	public void APriorityAnswerThatBlocksZeroStopsTheInterstitial()
	{
		// The WWW class answers this http request from this file under web, so rewriting it
		// changes the priority answer the app receives.
		string answer = System.IO.Path.Combine(System.AppContext.BaseDirectory, "web", "ads-config.example", "priority.php");
		string shipped = System.IO.File.ReadAllText(answer);
		System.IO.File.WriteAllText(answer, "block=0");
		try
		{
			App app = new App();
			Assert.Contains("[Log] This is priority number 0", app.Output);
			Assert.DoesNotContain("[Message]", app.Output);
			app.Do("tap IntroImage");
			Assert.DoesNotContain("[Ad]", app.Do("tap Best Financial Advice"));
			Assert.Contains("== ReaderMenu ==", app.Screen);
		}
		finally
		{
			// The shipped answer is restored even when the test fails; tests run one at a time, so
			// no other test sees the rewrite.
			System.IO.File.WriteAllText(answer, shipped);
		}
	}
}
