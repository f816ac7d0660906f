/*
 * Drives the spelling-traps panel of the Vocabulary scene with typed commands. It covers a word
 * with blanks, cloned answer fields, a Check button that stays off while a field is empty, the
 * right and wrong images, Try Again, and the spelling info bubble.
 */
using UnityEngine.UI;
using Xunit;

public class SpellingTrapsTests : PlayerTest
{
    /// <summary>
    /// The first word has one blank, so this path names its only field; the two-blank word is
    /// reached with the suffixes "[1]" and "[2]".
    /// </summary>
    const string Field = "SpellingTrapsPanel/Container/Answers/AnswerField(Clone)";

    [Fact]
    public void RightLettersShowTheCorrectImage()
    {
        Start("Vocabulary");
        Run("click SpellingTrapsBtn");
        Assert.Equal(("fr_end", "φίλος"), (TextOf("Container/Word"), TextOf("Container/WordGreek")));
        // The field has focus as soon as the panel opens, so typing needs no click first.
        Assert.True(Find(Field).GetComponent<InputField>().isFocused);
        Assert.False(On("Container/CheckBtn"));

        Run("click Container/PlayBtn");
        Assert.Equal("L1W1", Playing("Audio"));
        Run("type " + Field + " i", "click Container/CheckBtn");
        Assert.True(Active("Container/Correct") && !Active("Container/Wrong"));

        Run("click SpellingTrapsPanel/NextBtn");
        Assert.Equal("s__ool", TextOf("Container/Word"));
        Assert.False(Active("Container/Correct"));
        // With only one of the two blanks filled, Check stays off; filling the second turns it on.
        Run("type " + Field + "[1] c");
        Assert.False(On("Container/CheckBtn"));
        Run("type " + Field + "[2] h", "click Container/CheckBtn");
        Assert.True(Active("Container/Correct"));

        // Opening another tab hides the spelling panel.
        Run("click PhrasesBtn");
        Assert.False(Active("SpellingTrapsPanel"));
    }

    [Fact]
    public void WrongLettersShowTheWrongImageAndTryAgainClearsTheAnswers()
    {
        Start("Vocabulary");
        // The letter "e" does not fill "fr_end" correctly, so the wrong image and Try Again
        // appear.
        Run("click SpellingTrapsBtn", "type " + Field + " e", "click Container/CheckBtn");
        Assert.True(Active("Container/Wrong") && Active("Container/TryAgainBtn") && !Active("Container/Correct"));

        Run("click Container/TryAgainBtn");
        // Try Again empties the field, hides Wrong, switches Check off again because the field is
        // empty, and focuses the field.
        Assert.Equal("", Find(Field).GetComponent<InputField>().text);
        Assert.False(Active("Container/Wrong") || On("Container/CheckBtn"));
        Assert.True(Find(Field).GetComponent<InputField>().isFocused);
    }

    [Fact]
    public void ACapitalTypedForALowerCaseTrapLetterCountsAsThatLetter()
    {
        Start("Vocabulary");
        // The capital is stored lower-cased in the field, so the check sees "i".
        Run("click SpellingTrapsBtn", "type " + Field + " I");
        Assert.Equal("i", Find(Field).GetComponent<InputField>().text);
        Run("click Container/CheckBtn");
        Assert.True(Active("Container/Correct"));
    }

    [Fact]
    public void SpellingInfoOpensABubbleThatClosesByItselfOrOnATap()
    {
        Start("Vocabulary");
        Assert.False(Active("SpellingBubbleBtn"));
        Run("click SpellingInfoBtn");
        Assert.True(Active("SpellingInfo") && !Active("Info") && Active("SpellingBubbleBtn/Bubble"));
        Assert.True(Active("SpellingInfoText") && !Active("SpellingInfo/Details"));
        // After 4.5 seconds the bubble has closed by itself; each tap on its button then toggles
        // it.
        Run("wait 4.5");
        Assert.False(Active("SpellingBubbleBtn/Bubble"));
        Run("click SpellingBubbleBtn");
        Assert.True(Active("SpellingBubbleBtn/Bubble"));
        Run("click SpellingBubbleBtn");
        Assert.False(Active("SpellingBubbleBtn/Bubble"));

        // Back returns to the Info panel with its text shown and its details hidden.
        Run("click SpellingInfo/BackBtn");
        Assert.True(Active("Info") && !Active("SpellingInfo") && Active("InfoText") && !Active("Info/Details"));
    }
}
