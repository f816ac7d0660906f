/*
 * Drives the drag-and-drop activities Act5 and Act6 with drag and click commands, then checks
 * where each word sits, the colours and capitalised text, and the SceneData score and completion
 * flag. Starting a scene again shows what is kept after leaving.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DragDropTests : PlayerTest
{
    static string Parent(string drag) => Find(drag).transform.parent.name;

    static Color ColourOf(string path) => Find(path).GetComponent<Graphic>().color;

    [Fact]
    public void Act5ColoursCapitalisesScoresAndCompletesWhenAllAreRight()
    {
        Start("Act5");
        Run("drag Drag2 Drop1", "drag Drag1 Drop3", "drag Drag3 Drop3");
        // Drop3 already holds Drag1, so Drag3 is expected to stay in Words rather than take its
        // place.
        Assert.Equal(("Drop1", "Drop3", "Words"), (Parent("Drag2"), Parent("Drag1"), Parent("Drag3")));

        Run("click CheckBtn");
        // Checking marks only the right placement: Drag2 on Drop1 becomes She, with 120,200,120 on
        // the drop and 60,150,60 on the word, while Drag1 on Drop3 stays white and the score is 1.
        Assert.Equal("She", TextOf("Drag2/Text"));
        Assert.Equal(((Color)new Color32(120, 200, 120, 255), (Color)new Color32(60, 150, 60, 255)), (ColourOf("Drop1"), ColourOf("Drag2")));
        Assert.Equal((Color.white, Color.white), (ColourOf("Drop3"), ColourOf("Drag1")));
        Assert.Equal((1, false), (The<SceneData>().activityData.score, The<SceneData>().activityData.isCompleted));

        // Moving Drag1 to Drop2 frees Drop3 for Drag3; with three right placements the score is 3
        // and the activity completes.
        Run("drag Drag1 Drop2", "drag Drag3 Drop3", "click CheckBtn");
        Assert.Equal("They", TextOf("Drag3/Text"));
        Assert.Equal((3, true), (The<SceneData>().activityData.score, The<SceneData>().activityData.isCompleted));
    }

    [Fact]
    public void Act6ARightDropColoursItsGroupLabel()
    {
        Start("Act6");
        Run("drag Drag2 Group1/Drop1", "drag Drag1 Group1/Drop2", "click CheckBtn");
        Assert.Equal((Color)new Color32(60, 150, 60, 255), ColourOf("Group1/Label"));
        Assert.Equal((Color)new Color32(50, 50, 50, 255), ColourOf("Group2/Label"));
        Assert.Equal(((Color)new Color32(120, 200, 120, 255), Color.white), (ColourOf("Group1/Drop1"), ColourOf("Group1/Drop2")));
        Assert.Equal(1, The<SceneData>().activityData.score);

        Run("click RestartBtn");
        Assert.Equal((Color)new Color32(50, 50, 50, 255), ColourOf("Group1/Label"));
        Assert.Equal(("Words", "Words"), (Parent("Drag2"), Parent("Drag1")));
    }

    [Fact]
    public void RestartPutsEveryWordBackAndRestoresColoursAndCase()
    {
        Start("Act5");
        Run("drag Drag2 Drop1", "drag Drag1 Drop3", "click CheckBtn", "click RestartBtn");
        Assert.Equal(("Words", "Words"), (Parent("Drag2"), Parent("Drag1")));
        Assert.Equal("she", TextOf("Drag2/Text"));
        Assert.Equal((Color.white, Color.white), (ColourOf("Drop1"), ColourOf("Drag2")));
        Assert.Equal((0, false), (The<SceneData>().activityData.score, The<SceneData>().activityData.isCompleted));
        // A word can still be dragged onto a drop after restart.
        Assert.Equal("", Run("drag Drag2 Drop1"));
        Assert.Equal("Drop1", Parent("Drag2"));
    }

    [Fact]
    public void RightAnswersAreBackInPlaceAfterLeaving()
    {
        Start("Act5");
        Run("drag Drag2 Drop1", "drag Drag1 Drop3", "click CheckBtn");

        // Reopening keeps the checked right answer on Drop1 with its text and colour, while the
        // wrong one goes back to Words.
        Start("Act5");
        Assert.Equal(("Drop1", "Words"), (Parent("Drag2"), Parent("Drag1")));
        Assert.Equal("She", TextOf("Drag2/Text"));
        Assert.Equal((Color)new Color32(60, 150, 60, 255), ColourOf("Drag2"));

        Run("click RestartBtn");
        // A placement made after restart and never checked is not kept when the scene opens again.
        Assert.Equal("", Run("drag Drag2 Drop1"));
        Start("Act5");
        Assert.Equal(("Words", "she"), (Parent("Drag2"), TextOf("Drag2/Text")));
    }
}
