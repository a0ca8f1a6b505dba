/*
 * Plays one quiz round by finding each shown question in the Quiz's table and tapping column 1
 * while right answers remain, column 2 after.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

static class QuizRound
{
	/// <summary>Plays a round begun with `start`: the first `right` questions right, the rest wrong.</summary>
	public static List<string> Play(App app, int right, string start)
	{
		string[,] questions = (string[,])app.Field(app.Field("Quiz", "instance"), "qArray");
		List<string> asked = new List<string>();
		app.Do(start);
		for (Match q = Regex.Match(app.Screen, "QuestionText \"(.*)\" size"); q.Success; q = Regex.Match(app.Screen, "QuestionText \"(.*)\" size"))
		{
			asked.Add(q.Groups[1].Value);
			int row = 0;
			while (questions[row, 0] != q.Groups[1].Value)
				row++;
			// asked already holds this question, so with right = 10, questions 1 to 10 take column
			// 1.
			string pick = questions[row, asked.Count <= right ? 1 : 2];
			Assert.Matches("Answer\\d \"" + Regex.Escape(pick) + "\"", app.Screen);
			app.Do("tap " + pick);
		}
		return asked;
	}
}
