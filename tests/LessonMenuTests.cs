/*
 * Checks menu navigation: which scene a button opens, the AssetBundleLoader's active scene and
 * lesson bundle path, which activity buttons show the Done sprite, where the irregular verbs
 * button appears, and where back buttons lead.
 */
using lib;
using Xunit;

public class LessonMenuTests : PlayerTest
{
    [Fact]
    public void AMenuButtonOpensItsSceneAndTheSceneKnowsItsName()
    {
        Start("LessonMenu");
        Run("click Act5Btn");
        Assert.Equal("Act5", The<SceneData>().sceneID);
        // With no lesson given, Start is expected to use the Lesson1/lesson1 bundle path.
        Assert.Equal(("Act5", "Lesson1/lesson1"), (AssetBundleLoader.Instance.activeScene, AssetBundleLoader.Instance.LessonBundlePath));
        Assert.True(Active("Drag1"));
    }

    [Fact]
    public void OnlyCompletedActivitiesShowTheDoneSprite()
    {
        Start("LessonMenu");
        Assert.Equal("Normal", SpriteOf("Act5Btn"));
        Run("click Act5Btn", "drag Drag1 Drop2", "drag Drag2 Drop1", "drag Drag3 Drop3", "click CheckBtn", "click MenuBtn");
        Assert.Equal("Done", SpriteOf("Act5Btn"));
        Start("Act4");
        // Act4 is checked with no answers chosen, so its button stays Normal.
        Run("click CheckBtn");

        Start("LessonMenu");
        Assert.Equal(("Done", "Normal", "Normal"), (SpriteOf("Act5Btn"), SpriteOf("Act4Btn"), SpriteOf("Act6Btn")));
        // Act5, finished under the default lesson, still shows Normal when the menu opens with L2.
        Start("LessonMenu", "L2");
        Assert.Equal("Normal", SpriteOf("Act5Btn"));
    }

    [Fact]
    public void IrregularVerbsShowInTheListedActivitiesAndBackReturnsThere()
    {
        Start("Act4");
        Assert.False(Active("IrregularBtn"));

        Start("Act4", "L7", "Lesson7/lesson7");
        Run("click IrregularBtn");
        Assert.Equal("Irregular verbs", TextOf("Title"));
        Run("click BackBtn");
        Assert.Equal(("Act4", "Lesson7/lesson7"), (The<SceneData>().sceneID, AssetBundleLoader.Instance.LessonBundlePath));

        Start("LessonMenu");
        Run("click IrregularBtn", "click BackBtn");
        // Opened from the lesson menu, back from irregular verbs leads to BookMenu.
        Assert.Equal("BookMenu", AssetBundleLoader.Instance.activeScene);
    }

    [Fact]
    public void BackGoesToTheMenuOrToVocabularyInFavouritesMode()
    {
        Start("WordList");
        Run("click BackBtn");
        Assert.Equal("LessonMenu", AssetBundleLoader.Instance.activeScene);

        Start("Vocabulary");
        Run("click L1W2/Star", "click FavouritesBtn");
        Assert.True(Active("StarList") && !Active("VocabularyList"));
        Assert.Equal(new[] { "school" }, WordListTests.Shown());
        // In favourites mode, back stays in Vocabulary instead of going to the menu.
        Run("click BackBtn");
        Assert.Equal("Vocabulary", The<SceneData>().sceneID);
    }
}
