/*
 * Plays the host through Play from a saved pose and checks its output for the dialogue window: the
 * gate question typed out and then answered, and a one-page line closed by a click.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The dialogue window (ConvSys) as Game joins it.
public class DialogueTests
{
    // Home, facing the gate, with the story at flag 1: a few steps forward enter the gate.
    static readonly string AtHome = Play.Saved(-1.692f, 0.938f, -6.055f, 180, 1);

    [Fact]
    public void GateQuestionIsTypedOutThenTheTappedOptionSetsItsFlag()
    {
        string output = Play.Run(Play.Continue + "hold UPbtn 40\nwait 20\nshow\nwait 100\ntap 640 700\nwait 40\ntap sentaku2\nwait 5\nshow\n", AtHome);
        // The first show comes 20 frames after the walk, so it holds only the part typed so far.
        string typed = Regex.Match(output, "text text at [^:]*: (.*)").Groups[1].Value;
        // The expected prefix comes first, so this checks that the typed text begins the
        // 34-character question; the next line checks that it is shorter.
        Assert.StartsWith(typed, "The gate to the house. Go through?");
        Assert.True(typed.Length < 34, "typed all at once: " + typed);
        string after = Play.After(output, "says: The gate to the house. Go through?");
        Assert.Contains("choice: Go through | Not now", after);
        // Not now sets flag 54 and gives walk mode back; no level loads and flag 53 stays unset.
        after = Play.After(after, "game_flag[54] = 1");
        Assert.Contains("game_mode 3 -> 1", after);
        Assert.DoesNotContain("level: event", output);
        Assert.DoesNotContain("game_flag[53] = 1", output);
    }

    [Fact]
    public void AClickOnTheLastPageClosesTheWindowAndGivesPlayBack()
    {
        string output = Play.Run(Play.Continue + "tap gomibako\nwait 60\nshow\ntap 640 700\nwait 2\nshow\n",
            Play.Saved(1.3f, 0.938f, -7.8f, 180, 1));
        string talk = Play.After(output, "game_mode 1 -> 2");
        Assert.Contains("says: A rubbish bin.", talk);
        // Index 1 is the first show block, taken while the line is still open.
        Assert.Contains("picture kaiwabox", talk.Split("level test")[1]);
        string closed = Play.After(talk, "game_mode 2 -> 1").Split("level test")[1];
        Assert.DoesNotContain("picture kaiwabox", closed);
        Assert.DoesNotContain("text text", closed);
    }
}
