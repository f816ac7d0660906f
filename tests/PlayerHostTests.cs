/*
 * Checks the Player's text-command host in two ways: one test feeds commands to Program.Main
 * through redirected console streams, and the other calls Host directly and checks what it answers
 * to refused or unknown commands.
 */
using System;
using System.IO;
using Player;
using Xunit;

public class PlayerHostTests : PlayerTest
{
    [Fact]
    public void EmptySceneAnswersShowAndEndsOnQuit()
    {
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        StringWriter screen = new StringWriter();
        try
        {
            // The second "show" follows "quit", and the screen holds only one scene line, so
            // nothing after quit produced output.
            Console.SetIn(new StringReader("show\nquit\nshow\n"));
            Console.SetOut(screen);
            Program.Main(new[] { "BookMenu" });
        }
        finally
        {
            // Restored in finally so that a throwing Main cannot leave later tests reading from or
            // writing to these test streams.
            Console.SetIn(input);
            Console.SetOut(output);
        }
        Assert.Equal("[BookMenu]" + Environment.NewLine, screen.ToString());
    }

    [Fact]
    public void RefusedCommandsSaySoAndThePlayerGoesOn()
    {
        Start("Act6");
        Assert.Equal("no active object Nothing", Run("click Nothing"));
        Assert.Equal("IrregularBtn is inactive", Run("click IrregularBtn"));
        // Checking after the drop blocks Drag2, so the next drag is refused and it stays under
        // Drop1.
        Run("drag Drag2 Drop1", "click CheckBtn");
        Assert.Equal("Drag2 is blocked", Run("drag Drag2 Drop2"));
        Assert.Equal("Drop1", Find("Drag2").transform.parent.name);
        Assert.StartsWith("unknown command", Run("jump"));
    }
}
