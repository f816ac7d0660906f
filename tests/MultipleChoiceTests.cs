/*
 * Exercises the multiple-choice activity Act4: question text with gaps drawn as underscores,
 * answers shuffled over up to four buttons, gaps filled by the chosen answer, a navigation button
 * per question, checking, restart, what is kept after leaving, and sounds. Choose finds a button
 * by its text so the shuffle does not matter, Navigation builds the path of a question's
 * navigation button, and Attempts reads the count that each check raises.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultipleChoiceTests : PlayerTest
{
    /// <summary>Clicks the answer button that shows the answer.</summary>
    static string Choose(string answer) =>
        Run("click " + Enumerable.Range(1, 4).Select(i => "AnswerBtn" + i).First(b => Active(b) && TextOf(b + "/Text") == answer));

    /// <summary>
    /// The navigation buttons are clones sharing one name, so the bracketed number picks one;
    /// Navigation(1) is the first question.
    /// </summary>
    static string Navigation(int question) => "NavigationBtn(Clone)[" + question + "]";

    static int Attempts => The<SceneData>().activityData.attempts;

    [Fact]
    public void FirstQuestionShowsWidenedGapsAndShuffledAnswers()
    {
        Start("Act4");
        Assert.Equal("1", TextOf("Number"));
        Assert.Matches("^My best _{4,} lives next door. $", TextOf("QuestionText"));
        // Sorting makes the check independent of the shuffle; question 1 has three answers, so the
        // fourth button is hidden.
        Assert.Equal(new[] { "friend", "friendly", "friends" }, Enumerable.Range(1, 3).Select(i => TextOf("AnswerBtn" + i + "/Text")).OrderBy(a => a));
        Assert.False(Active("AnswerBtn4"));
        Assert.Equal("", TextOf("QuestionPanel/Answer1"));

        // A resize that narrows the question wraps the gap to the start of a line.
        Find("QuestionText").GetComponent<RectTransform>().sizeDelta = new Vector2(100, 40);
        Screen.width = 800;
        Run("wait 0.2");
        // Screen.width is static and shared by all tests, so it is put back before the assert.
        Screen.width = 1920;
        Assert.Equal(Find("QuestionText").transform.localPosition.x, Find("QuestionPanel/Answer1").transform.localPosition.x);
    }

    [Fact]
    public void ChoosingAnAnswerFillsEveryGapAndMarksTheButton()
    {
        Start("Act4");
        Choose("friends");
        Assert.Equal("friends", TextOf("QuestionPanel/Answer1"));
        // Exactly one of the three buttons has the Selected sprite and is off.
        Assert.Equal(1, Enumerable.Range(1, 3).Count(i => SpriteOf("AnswerBtn" + i) == "Selected" && !On("AnswerBtn" + i)));

        Run("click " + Navigation(2));
        // Question 2 has two gaps, and an answer written with ... fills them in order.
        Choose("goes ... comes");
        Assert.Equal(("goes", "comes"), (TextOf("QuestionPanel/Answer1"), TextOf("QuestionPanel/Answer2")));
    }

    [Fact]
    public void NavigationSwitchesQuestionsAndTurnsTheCurrentOneOff()
    {
        Start("Act4");
        Run("click " + Navigation(3));
        Assert.Equal("3", TextOf("Number"));
        Assert.Matches("^Look at the clouds! \n_{4,} going to rain. $", TextOf("QuestionText"));
        Assert.True(On(Navigation(1)) && !On(Navigation(3)));
        Assert.True(Active("AnswerBtn4"));
    }

    [Fact]
    public void CheckAllScoresMarksClearsCountsAndCompletesWhenAllAreRight()
    {
        Start("Act4");
        Choose("friend");
        Run("click " + Navigation(2));
        Choose("go ... come");
        Run("click CheckBtn");
        Assert.Equal("1 / 4", TextOf("Score"));
        // Question 3 was never answered and still counts as Wrong; the wrong answer on the shown
        // question 2 is cleared.
        Assert.Equal(("Correct", "Wrong", "Wrong"), (SpriteOf(Navigation(1)), SpriteOf(Navigation(2)), SpriteOf(Navigation(3))));
        Assert.Equal("", TextOf("QuestionPanel/Answer1"));
        Assert.Equal(1, Attempts);
        Assert.True(On("NextActivityBtn"));

        // A second check with nothing changed keeps the score but still counts an attempt.
        Run("click CheckBtn");
        Assert.Equal("1 / 4", TextOf("Score"));
        Assert.Equal(2, Attempts);

        Choose("goes ... comes");
        Run("click " + Navigation(3));
        Choose("It's");
        Run("click " + Navigation(4));
        Choose("play");
        Run("click CheckBtn");
        Assert.Equal("4 / 4", TextOf("Score"));
        Assert.True(The<SceneData>().activityData.isCompleted);
        Assert.False(On("CheckBtn"));
    }

    [Fact]
    public void RestartClearsAnswersScoreColoursAndTheNextButton()
    {
        Start("Act4");
        Choose("friend");
        Run("click CheckBtn", "click " + Navigation(2), "click RestartBtn");
        Assert.Equal(("0 / 4", "1"), (TextOf("Score"), TextOf("Number")));
        Assert.Equal("Normal", SpriteOf(Navigation(1)));
        Assert.Equal("", TextOf("QuestionPanel/Answer1"));
        Assert.False(On("NextActivityBtn"));
        Assert.False(The<SceneData>().activityData.isChecked);
    }

    [Fact]
    public void CheckedAnswersStayAfterLeavingAndTheActivityOpensChecked()
    {
        Start("Act4");
        Choose("friend");
        Run("click " + Navigation(2));
        Choose("goes ... comes");
        Run("click " + Navigation(1), "click CheckBtn", "click " + Navigation(3));
        Choose("It's");

        // Reopening keeps the checked score and answers but drops It's, which was chosen after the
        // check.
        Start("Act4");
        Assert.Equal(("2 / 4", "friend"), (TextOf("Score"), TextOf("QuestionPanel/Answer1")));
        Assert.Equal(("Correct", "Correct", "Wrong"), (SpriteOf(Navigation(1)), SpriteOf(Navigation(2)), SpriteOf(Navigation(3))));
        Assert.Equal(1, Attempts);
        Run("click " + Navigation(3));
        Assert.Equal("", TextOf("QuestionPanel/Answer1"));
    }

    [Fact]
    public void ClickCheckSwitchAndRestartSoundsPlay()
    {
        Start("Act4");
        Run("click RestartBtn");
        Choose("friend");
        Assert.Equal("Click", Playing("Audio"));
        Run("click " + Navigation(2));
        Assert.Equal("Switch", Playing("Audio"));
        Run("click CheckBtn");
        Assert.Equal("Check", Playing("Audio"));
        Run("click RestartBtn");
        Assert.Equal("Restart", Playing("Audio"));
    }
}
