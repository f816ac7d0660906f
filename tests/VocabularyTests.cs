/*
 * Exercises the Vocabulary scene, whose rows sit in three tabs for words, phrases and derivatives.
 * It covers numbering and headings, tab labels, per-row and Play All audio, showing and hiding
 * each language, the example pop-up, and saved favourites and played flags. Each Start rebuilds
 * the scene, so whatever persists across a second Start came from the temporary save folder.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VocabularyTests : PlayerTest
{
    [Fact]
    public void EachTabShowsItsListAloneWithNumbersHeadingsAndJoinedRows()
    {
        Start("Vocabulary");
        Assert.Equal(("1.", "friend", "φίλος"), (TextOf("L1W1/Number"), TextOf("L1W1/English"), TextOf("L1W1/Greek")));
        Assert.Equal(("Phrases", "Derivatives"), (TextOf("PhrasesBtn/Text"), TextOf("DerivativesBtn/Text")));
        // The open tab's own button is off; the other tabs stay on.
        Assert.False(On("WordsBtn"));

        Run("click PhrasesBtn");
        Assert.True(Active("L1P2") && !Active("L1W1") && On("WordsBtn") && !On("PhrasesBtn"));
        // Phrases get a bullet instead of a number.
        Assert.Equal("•", TextOf("L1P1/Number"));

        Run("click DerivativesBtn");
        Assert.False(Active("L1P1"));
        // The heading row has no number and its star image is disabled.
        Assert.Equal(("", "verb - noun"), (TextOf("Title/Number"), TextOf("Title/English")));
        Assert.False(Find("Title/Star").GetComponent<Image>().enabled);
        // Numbers count rows, not ids: L1D3 shows as item 2, and its row joins three forms whose
        // clips L1D3 to L1D5 play in turn.
        Assert.Equal(("1.", "teach - teacher"), (TextOf("L1D1/Number"), TextOf("L1D1/English")));
        Assert.Equal(("2.", "write - writer - writing", "γράφω - συγγραφέας - γραφή"), (TextOf("L1D3/Number"), TextOf("L1D3/English"), TextOf("L1D3/Greek")));
    }

    [Fact]
    public void TabLabelsFollowTheCountsAndALessonWithoutPhrasesHasItsTabOff()
    {
        // Lesson L2's label is singular, where lesson L1 above shows "Phrases".
        Start("Vocabulary", "L2");
        Assert.Equal("Phrase", TextOf("PhrasesBtn/Text"));

        // L3 has neither phrases nor derivatives, so both tabs are off while its words still show.
        Start("Vocabulary", "L3");
        Assert.False(On("PhrasesBtn"));
        Assert.False(On("DerivativesBtn"));
        Assert.True(Active("L3W2"));
    }

    [Fact]
    public void TappingAWordPlaysItsClipsAndAnotherWordStopsIt()
    {
        Start("Vocabulary");
        // Tapping a row's English text plays its clip and highlights the row; tapping another row
        // moves both.
        Run("click L1W2/English");
        Assert.Equal("L1W2", Playing("Audio"));
        Assert.True(Active("L1W2/Highlight"));

        Run("click L1W3/English");
        Assert.Equal("L1W3", Playing("Audio"));
        Assert.False(Active("L1W2/Highlight"));

        // The joined row plays its clips in sequence; waits of 1.5, 1 and 2 seconds step past each
        // clip, and then nothing plays.
        Run("click DerivativesBtn", "click L1D3/English");
        Assert.Equal("L1D3", Playing("Audio"));
        Run("wait 1.5");
        Assert.Equal("L1D4", Playing("Audio"));
        Run("wait 1");
        Assert.Equal("L1D5", Playing("Audio"));
        Run("wait 2");
        Assert.Null(Playing("Audio"));
    }

    [Fact]
    public void PlayAllPausesResumesStopsAndCompletesTheActivity()
    {
        Start("Vocabulary");
        Run("click PlayAllBtn");
        Assert.Equal("L1W1", Playing("Audio"));
        Run("wait 1.5");
        Assert.Equal("L1W2", Playing("Audio"));

        // Pause keeps the position: after a 2-second wait, Play All resumes on L1W2, not on L1W1.
        Run("click PauseAllBtn");
        Assert.Null(Playing("Audio"));
        Run("wait 2", "click PlayAllBtn");
        Assert.Equal("L1W2", Playing("Audio"));

        // Stop silences the audio, shows Play All again and switches Stop off.
        Run("click StopAllBtn");
        Assert.Null(Playing("Audio"));
        Assert.True(Active("PlayAllBtn") && !On("StopAllBtn"));

        // After 4.5 seconds the words are done and Play All has moved to the phrases tab; the
        // activity completes only once the derivatives have also played, with one attempt counted.
        Run("click PlayAllBtn", "wait 4.5");
        Assert.False(On("PhrasesBtn"));
        Assert.Equal("L1P1", Playing("Audio"));
        Assert.False(The<SceneData>().activityData.isCompleted);
        Run("wait 10");
        Assert.False(On("DerivativesBtn"));
        Assert.True(The<SceneData>().activityData.isCompleted);
        Assert.Equal(1, The<SceneData>().activityData.attempts);

        // Pausing and then switching tabs leaves the audio silent with Play All showing.
        Run("click PlayAllBtn", "click PauseAllBtn", "click PhrasesBtn", "wait 2");
        Assert.Null(Playing("Audio"));
        Assert.True(Active("PlayAllBtn"));
    }

    [Fact]
    public void ShowOrHideAllEnglishAllGreekAndOneRowsText()
    {
        Start("Vocabulary");
        Run("click ShowHideEnglishBtn");
        // Hiding sets the text alpha to 0 rather than deactivating it; a row's flag reveals that
        // row alone, and the global button hides it again.
        Assert.All(new[] { "L1W1", "L1W4" }, row => Assert.Equal(0, Find(row + "/English").GetComponent<Text>().color.a));
        Run("click L1W1/EnglishFlag");
        Assert.True(Find("L1W1/English").GetComponent<Text>().color.a > 0);
        Run("click ShowHideEnglishBtn");
        Assert.Equal(0, Find("L1W1/English").GetComponent<Text>().color.a);
        Run("click ShowHideEnglishBtn");
        Assert.True(Find("L1W4/English").GetComponent<Text>().color.a > 0);

        Run("click ShowHideGreekBtn");
        Assert.Equal(0, Find("L1W2/Greek").GetComponent<Text>().color.a);
        Run("click L1W2/GreekFlag");
        Assert.True(Find("L1W2/Greek").GetComponent<Text>().color.a > 0);
    }

    [Fact]
    public void ExamplePopUpWalksTheRowsAcrossTheListsAndClosingStopsTheAudio()
    {
        Start("Vocabulary");
        // The first word has no previous row, so Previous is off.
        Run("click L1W1/ExampleBtn");
        Assert.False(On("ExamplePopUp/PreviousBtn"));
        Run("click L1W4/ExampleBtn");
        Assert.Equal(("4.", "(to) write", "γράφω", "I write a letter."),
            (TextOf("ExamplePopUp/Number"), TextOf("ExamplePopUp/English"), TextOf("ExamplePopUp/Greek"), TextOf("ExamplePopUp/Example")));

        // Next from the last word L1W4 goes to the first phrase and switches the tab behind the
        // pop-up; Previous goes back and switches it again.
        Run("click ExamplePopUp/NextBtn");
        Assert.Equal("How are you?", TextOf("ExamplePopUp/English"));
        Assert.True(Active("L1P1") && !On("PhrasesBtn"));
        Run("click ExamplePopUp/PreviousBtn");
        Assert.Equal("(to) write", TextOf("ExamplePopUp/English"));
        Assert.True(Active("L1W4"));

        Run("click ExamplePopUp/PlayBtn");
        Assert.Equal("L1W4", Playing("Audio"));
        // The pop-up's Favourite button sets the row's star, and closing the pop-up stops its
        // audio.
        Run("click ExamplePopUp/FavouriteBtn");
        Assert.Equal("StarOn", SpriteOf("L1W4/Star"));
        Run("click ExamplePopUp/CloseBtn");
        Assert.False(Active("ExamplePopUp"));
        Assert.Null(Playing("Audio"));

        // Next from the last phrase reaches the first derivative, and "show" prints the pop-up's
        // text; the last derivative row has Next off.
        Run("click PhrasesBtn", "click L1P2/ExampleBtn", "click ExamplePopUp/NextBtn");
        Assert.Equal(("teach - teacher", "He teaches English."), (TextOf("ExamplePopUp/English"), TextOf("ExamplePopUp/Example")));
        Assert.Contains("He teaches English.", Run("show"));
        Run("click DerivativesBtn", "click L1D3/ExampleBtn");
        Assert.False(On("ExamplePopUp/NextBtn"));
    }

    [Fact]
    public void FavouritesAndPlayedFlagsStayAfterQuittingUnlessSavingIsOff()
    {
        Start("Vocabulary");
        // Two clicks leave L1W2's star off, while tapping its text and waiting marks it played;
        // both states are read back after the restart.
        Run("click L1W1/Star", "click L1W2/Star", "click L1W2/Star", "click L1W2/English", "wait 1.5");
        Assert.Equal("StarOn", SpriteOf("L1W1/Star"));

        Start("Vocabulary");
        Assert.Equal(("StarOn", "StarOff"), (SpriteOf("L1W1/Star"), SpriteOf("L1W2/Star")));
        Assert.Equal(new[] { false, true }, AddWords.AddWordsVars.hasPlayedList.Take(2));
        Run("click L1W1/ExampleBtn");
        Assert.Equal("StarOn", SpriteOf("ExamplePopUp/FavouriteBtn"));

        // With saving off, playing L1W1 is not stored, so its flag is still false after the
        // restart.
        The<SceneData>().enableSave = false;
        Run("click L1W1/English", "wait 1.5");
        Start("Vocabulary");
        Assert.Equal(new[] { false, true }, AddWords.AddWordsVars.hasPlayedList.Take(2));

        // Texts with line breaks: a word, and a phrase that the word list shows collapsed.
        Start("Vocabulary", "L3");
        Run("click L3W1/Star");
        Start("Vocabulary", "L2");
        Run("click PhrasesBtn", "click L2P1/Star");
        Start("Vocabulary", "L3");
        Assert.Equal("StarOn", SpriteOf("L3W1/Star"));
        Start("Vocabulary", "L2");
        Assert.Equal("StarOn", SpriteOf("L2P1/Star"));
        // A phrase star set in Vocabulary also shows in the WordList scene.
        Start("WordList", "L2");
        Assert.Equal("StarOn", SpriteOf("L2P1/Star"));
    }
}
