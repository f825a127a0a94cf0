/*
 * Plays story scenes through Play, from a new game or from saves with chosen flags, and checks
 * that output lines come in order. InOrder chains Play.After, so each marker must appear after the
 * one before it. The tail from the last marker is kept for further checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The story's kinds of step, played through the host.
public class StoryTests
{
    /// <summary>
    /// With "level: event" and then "level: test", the markers match only if the test level loads
    /// after the event level; the text returned starts at the last marker.
    /// </summary>
    static string InOrder(string output, params string[] lines)
    {
        foreach (string line in lines) output = Play.After(output, line);
        return output;
    }

    [Fact]
    public void TheReadmesNewGamePlaysTheOpeningToFreeWalkingAndGoesThroughTheGate()
    {
        // Climbs from the test binaries' folder until it finds example/newgame.txt.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "example", "newgame.txt"))) dir = Path.GetDirectoryName(dir);
        // A show before each click prints the camera's pose on every page, and the flash check
        // below reads those poses.
        string output = Play.Run(File.ReadAllText(Path.Combine(dir, "example", "newgame.txt")).Replace("tap 640 700\n", "show\ntap 640 700\n"));
        string rest = InOrder(output, "level: test", "says: Opening 1:", "says: Opening 2:", "says: Opening 3:", "says: Opening 4:",
            "says: Opening 5:", "says: Opening 6:", "game_mode 3 -> 1", "game_flag[1] = 1", "choice: Go through | Not now", "level: event");
        Assert.Contains("level: test", rest);
        // The music starts once for the whole of its dialogue, and the camera, stepped back in the
        // white flash after page 4, is back where it was.
        Assert.Single(Regex.Matches(output, "sound: bgm plays map"));
        string flash = Play.After(output, "says: Opening 4:").Split("says: Opening 6:")[0];
        // All MainCamera positions printed from page 4 up to page 6 must be one and the same.
        Assert.Single(Regex.Matches(flash, @"MainCamera at (\([^)]*\))").Select(m => m.Groups[1].Value).Distinct());
    }

    [Fact]
    public void AMarkerStartsItsSceneWhichGoesToTheEventLevelAndBack()
    {
        // Clicks(60) gives 60 clicks, one every 60 frames.
        string output = Play.Run(Play.Continue + "tap evemark\n" + Play.Clicks(60), Play.Saved(33.2f, 0.9f, -10.5f, 90, 9));
        string rest = InOrder(output, "game_flag[9] = 0", "game_flag[10] = 1", "says: The first marker: something grows by the road (4 of 4).",
            "level: event", "says: The homecoming (2 of 2).", "level: test", "game_flag[11] = 1", "game_flag[12] = 1");
        // The search starts 40 characters before the flag 12 line, so walk mode must come back
        // right around the end.
        Assert.Contains("game_mode 3 -> 1", output.Substring(output.Length - rest.Length - 40));
        // After flag 11 is set, the map music starts exactly once.
        Assert.Single(Regex.Matches(Play.After(output, "game_flag[11] = 1"), "sound: bgm plays map"));
    }

    [Fact]
    public void TheLibraryDoorAsksAndNotNowGivesControlBackWhileGoInLoadsTheLibrary()
    {
        // The first approach answers Not now. The player then steps up and back down to the door,
        // answers Go in, and two clicks follow.
        string output = Play.Run(Play.Continue + "hold DOWNbtn 25\nwait 100\ntap 640 700\nwait 40\ntap sentaku2\nwait 5\n"
            + "hold UPbtn 25\nhold DOWNbtn 25\nwait 100\ntap 640 700\nwait 40\ntap sentaku1\nwait 200\n" + Play.Clicks(2), Play.Saved(-23.5f, 1.03f, -24.5f, 51.3f, 15));
        string stay = InOrder(output, "game_flag[56] = 1", "choice: Go in | Not now", "game_flag[58] = 1", "game_mode 3 -> 1");
        // Up to the return to walk mode after Not now, no level loads.
        Assert.DoesNotContain("level: event", output.Substring(0, output.Length - stay.Length));
        string go = InOrder(stay, "game_flag[56] = 1", "choice: Go in | Not now", "game_flag[57] = 1", "level: event", "game_flag[59] = 1",
            "says: The library. It is quiet in here.", "game_mode 3 -> 1");
        // Flag 59, set on entering, is cleared again later in the run.
        Assert.Contains("game_flag[59] = 0", go);
    }

    [Fact]
    public void TheAtticMonologueEndsWithItsLastNarrationAndTheMusicFadeBeforeGoingBack()
    {
        string output = Play.Run(Play.Continue + "hold UPbtn 40\nwait 100\ntap 640 700\nwait 40\ntap sentaku1\n" + Play.Clicks(60),
            Play.Saved(-1.692f, 0.938f, -6.055f, 180, 24, 7, 8));
        InOrder(output, "level: event", "says: In the attic the girl talks to herself (11 of 17).", "sound: bgm plays event2",
            "says: In the attic the girl talks to herself (16 of 17).", "says: In the attic the girl talks to herself (17 of 17).", "level: test", "game_flag[28] = 1");
    }

    [Fact]
    public void TheLastGateLeadsToTheEndingCreditsAndBackPutsTheTitleBackWithTheFlagsCleared()
    {
        // Flags 27, 7 and 8 make the gate lead to the ending. 5600 frames let the credits run
        // before the show, then escape is held for 5 frames.
        string output = Play.Run(Play.Continue + "hold UPbtn 40\nwait 100\ntap 640 700\nwait 40\ntap sentaku1\n" + Play.Clicks(45)
            + "wait 5600\nshow\nkey escape 5\nwait 2\nshow\n", Play.Saved(-1.692f, 0.938f, -6.055f, 180, 27, 7, 8));
        string credits = InOrder(output, "choice: Go through | Not now", "says: The attic at the end (11 of 11).", "level: op", "game_flag[32] = 1",
            "sound: bgm plays end");
        // [1] is the credits screen and [2] the title after escape.
        string[] shows = credits.Split("level op, mode ");
        Assert.Contains("showing owari", shows[1]);
        Assert.Contains("picture osusume", shows[1]);
        Assert.DoesNotContain("picture hajimekara", shows[1]);
        string back = Play.After(shows[1], "level: op");
        Assert.Contains("game_flag[32] = 0", back);
        Assert.Contains("game_flag[27] = 0", back);
        Assert.Contains("sound: bgm plays op (loop)", back);
        Assert.Contains("picture hajimekara", shows[2]);
        // Escape goes back to the title and does not quit.
        Assert.DoesNotContain("quit", back);
    }

    [Fact]
    public void ASceneOnTheMapStartsItsMusicOnceForItsWholeDialogue()
    {
        string output = Play.Run(Play.Continue + "tap evemark\n" + Play.Clicks(70), Play.Saved(-39.4f, 0.9f, 2.81f, 90, 21));
        // Keeps the text from flag 23 being set, after the trip to the event level and back, up to
        // flag 23 being cleared.
        string scene = InOrder(output, "level: event", "level: test", "game_flag[23] = 1").Split("game_flag[23] = 0")[0];
        Assert.Contains("says: The fourth marker: the boy in a hurry (13 of 13).", scene);
        Assert.Single(Regex.Matches(scene, "sound: bgm plays map"));
    }
}
