/*
 * Tests the WordList scene, whose Entries list is filtered by lesson, tab, search text, first
 * letter, language and favourites. Tapping an entry shows its translation and example and plays
 * its clips. Shown returns the visible entries in child order, so the assertions check both the
 * filtering and the sorting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WordListTests : PlayerTest
{
    /// <summary>
    /// Only direct children of Entries with activeSelf set are counted, in transform order, each
    /// read through its WordListIndex word text.
    /// </summary>
    internal static string[] Shown() => Find("Entries").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<WordListIndex>().Word.text).ToArray();

    [Fact]
    public void OpensOnTheLessonsSortedWordsAndEachTabShowsItsList()
    {
        Start("WordList");
        // Entries are sorted, not in id order: "(to) write" (L1W4) leads, and "friend" (L1W1) is
        // second.
        Assert.Equal(new[] { "(to) write", "friend", "name", "school" }, Shown());
        Run("click PhrasesBtn");
        Assert.Equal(new[] { "How are you?", "See you later!" }, Shown());
        Run("click DerivativesBtn");
        Assert.Equal(new[] { "teach - teacher", "write - writer - writing" }, Shown());
        Assert.False(On("DerivativesBtn"));

        Start("WordList", "L3");
        Assert.False(On("PhrasesBtn"));
    }

    [Fact]
    public void ChoosingALessonAndShowingAllLessons()
    {
        Start("WordList");
        // Choosing a lesson closes the lesson panel; Show All lists nine entries and then switches
        // itself off.
        Run("click LessonsBtn", "click L2");
        Assert.Equal(new[] { "apple", "bread", "water" }, Shown());
        Assert.False(Active("LessonPanel"));
        Run("click ShowAllWordsBtn");
        Assert.Equal(9, Shown().Length);
        Assert.False(On("ShowAllWordsBtn"));
    }

    [Fact]
    public void SearchAndFirstLetterFilterInBothLanguages()
    {
        Start("WordList");
        // The upper-case search "OO" still finds "school".
        Run("type SearchWord OO");
        Assert.Equal(new[] { "school" }, Shown());
        // Choosing a letter replaces the search, since "(to) write" lacks "oo"; it counts under W,
        // and T finds nothing, so "(to)" is not read as its first letter.
        Run("click LettersBtn", "click W");
        Assert.Equal(new[] { "(to) write" }, Shown());
        Run("click LettersBtn", "click N");
        Assert.Equal(new[] { "name" }, Shown());
        Run("click LettersBtn", "click T");
        Assert.Empty(Shown());

        // The Greek letter Ο matches the accented "όνομα".
        Run("click ChangeLanguageBtn", "click LettersBtn", "click Ο");
        Assert.Equal(new[] { "όνομα" }, Shown());
    }

    [Fact]
    public void ChangingTheLanguageShowsAndSortsTheEntriesInGreek()
    {
        Start("WordList");
        Run("click ChangeLanguageBtn");
        string[] greek = { "φίλος", "σχολείο", "όνομα", "γράφω" };
        // The Greek entries must come in the order the default string comparer gives.
        Assert.Equal(greek.OrderBy(word => word), Shown());
        // The button's sprite shows the language it switches to.
        Assert.Equal("EnglishFlag", SpriteOf("ChangeLanguageBtn"));
        // Entries keep their ids after the switch, and the translation is then the English word.
        Run("click L1W1");
        Assert.Equal("friend", TextOf("Translation"));
    }

    [Fact]
    public void TappingAnEntryShowsItsTranslationAndExampleAndPlaysItsSounds()
    {
        Start("WordList");
        Run("click L1W1");
        Assert.Equal(("φίλος", "She is my best friend."), (TextOf("Translation"), TextOf("Example")));
        Assert.True(Active("L1W1/Highlight"));
        // In this scene the clip plays on the AudioSource of Entries.
        Assert.Equal("L1W1", Playing("Entries"));

        Run("click DerivativesBtn", "click L1D3");
        Assert.False(Active("L1W1/Highlight"));
        Assert.Equal("L1D3", Playing("Entries"));
        Run("wait 1.5");
        Assert.Equal("L1D4", Playing("Entries"));
        Run("wait 1");
        Assert.Equal("L1D5", Playing("Entries"));
    }

    [Fact]
    public void FavouritesToggleShowInTheStarListAndStayAfterQuitting()
    {
        Start("WordList");
        Run("click L1W2/Star", "click L1W1/Star", "click L1W1/Star");
        Assert.Equal(("StarOn", "StarOff"), (SpriteOf("L1W2/Star"), SpriteOf("L1W1/Star")));
        // The star list shows only favourites, and the VocabularyList object is hidden.
        Run("click StarListBtn");
        Assert.Equal(new[] { "school" }, Shown());
        Assert.False(Active("VocabularyList"));

        Start("WordList");
        Assert.Equal("StarOn", SpriteOf("L1W2/Star"));
        // A star set in WordList survives a restart and also shows in the Vocabulary scene.
        Start("Vocabulary");
        Assert.Equal("StarOn", SpriteOf("L1W2/Star"));

        Start("WordList", "L2");
        Run("click PhrasesBtn", "click L2P1/Star");
        Start("WordList", "L2");
        Assert.Equal("StarOn", SpriteOf("L2P1/Star"));
    }
}
