/*
 * Plays the host through Play, each run starting from a save written by Play.Saved, and reads its
 * output. Most checks split the output at each show block's "level ..., mode" header, so index 1
 * is the first show. Play.Pose reads the last pose in a block as x, y, z and then the three
 * angles. MapTests covers walking, the forest, saving and talking; SeatAndFountainTests covers the
 * bench and the fountain; RoomTests covers the room's props.
 */
using System;
using System.IO;
using Xunit;

// The map's and the rooms' jobs, played through the host.
public class MapTests
{
    [Fact]
    public void ButtonsWalkThePlayerRelativeToTheCameraAndTurnItAndHideInAConversation()
    {
        // From z -4.5 facing 180, the first walk ends at -5.5 at 30 frames a second and the second
        // at -6.5 at 60. Then come the turns and a tap on gomibako.
        string output = Play.Run(Play.Continue + "fps 30\nhold UPbtn 7\nfps 60\nshow\nhold UPbtn 13\nshow\nhold rRbtn 31\nhold RIGHTbtn 13\nshow\n"
            + "hold LEFTbtn 13\nhold rLbtn 31\nhold UPbtn 28\ntap gomibako\nwait 30\nshow\n", Play.Saved(1.3f, 0.938f, -4.5f, 180));
        Assert.Contains("picture UPbtn at (175, 209) size 85 x 85", output);
        Assert.Contains("picture rLbtn at (930, 123) size 85 x 85", output);
        Assert.Contains("picture SAVEbtn at (560, 52) size 160 x 40", output);
        // shows[1] follows the 30 fps walk, [2] the 60 fps walk, [3] the turns and [4] the tap.
        string[] shows = output.Split("level test, mode ");
        float[] walked = Play.Pose(shows[2], "Player"), turned = Play.Pose(shows[3], "Player"), camera = Play.Pose(shows[3], "MainCamera");
        // A second's walk covers the same ground at 30 frames a second as at 60.
        Assert.Equal(-5.5f, Play.Pose(shows[1], "Player")[2], 2);
        Assert.Equal(-6.5f, walked[2], 2);
        // Pose index 4 is the angle about y: the rRbtn hold takes the camera from 180 to 210, and
        // RIGHTbtn leaves the player facing 300.
        Assert.Equal(210, camera[4], 1);
        Assert.Equal(300, turned[4], 1);
        // The player also moved one unit along 300 degrees: x is 1.3 + sin 300° ≈ 0.43 and z is
        // -6.5 + cos 300° = -6.0.
        Assert.Equal(1.3f + MathF.Sin(300 * MathF.PI / 180), turned[0], 2);
        Assert.Equal(-6.5f + MathF.Cos(300 * MathF.PI / 180), turned[2], 2);
        // Mode 2 while the bin's line is open, with the walk and save buttons hidden.
        Assert.StartsWith("2", shows[4]);
        Assert.DoesNotContain("picture UPbtn", shows[4]);
        Assert.DoesNotContain("picture SAVEbtn", shows[4]);
    }

    [Fact]
    public void InTheForestOnlyLeftAndRightWalkAndEachStopsAtItsEnd()
    {
        string output = Play.Run(Play.Continue + "hold DOWNbtn 25\nwait 100\ntap 640 700\nwait 40\ntap sentaku1\nwait 300\nshow\n"
            + "hold RIGHTbtn 900\nshow\nhold LEFTbtn 900\nwait 100\ntap 640 700\nwait 40\ntap sentaku2\nwait 5\nshow\n", Play.Saved(-45.55f, 0.93f, 0.88f, 90));
        string forest = Play.After(output, "game_mode 3 -> 4");
        // Blocks are cut at mode 4 in the event level: [1] on arrival, [2] after the right walk,
        // [3] after the left walk and its answer.
        string[] shows = forest.Split("level event, mode 4");
        Assert.Contains("picture RIGHTbtn", shows[1]);
        Assert.Contains("picture LEFTbtn", shows[1]);
        Assert.DoesNotContain("picture UPbtn", shows[1]);
        Assert.DoesNotContain("picture rUbtn", shows[1]);
        Assert.InRange(Play.Pose(shows[2], "Player")[0], -101.2f, -100.3f);
        Assert.DoesNotContain("picture RIGHTbtn", shows[2]);
        // The left end's prompt comes after flag 84; Stay sets flag 81, and the test level never
        // loads again.
        string back = Play.After(forest, "game_flag[84] = 1");
        Assert.Contains("choice: Leave | Stay", back);
        Assert.Contains("game_flag[81] = 1", back);
        Assert.InRange(Play.Pose(shows[3], "Player")[0], -168.3f, -167.5f);
        Assert.Contains("picture RIGHTbtn", shows[3]);
        Assert.DoesNotContain("picture LEFTbtn", shows[3]);
        Assert.DoesNotContain("level: test", back);
    }

    [Fact]
    public void SaveWritesThePoseAndFlagsOnYesOnlyAndContinueRestoresThem()
    {
        // All three runs share one prefs file, so each run sees what the run before it saved.
        string prefs = Play.Saved(-1.692f, 0.938f, -6.055f, 180, 1);
        string no = Play.Run(Play.Continue + "hold UPbtn 7\ntap SAVEbtn\nwait 100\ntap 640 700\nwait 40\ntap sentaku2\nwait 5\n", prefs);
        Assert.Contains("choice: Save | Do not save", no);
        Assert.Contains("game_mode 2 -> 1", Play.After(no, "choice:"));
        Assert.DoesNotContain("saved:", no);
        Assert.Contains("PLpz -6.055", File.ReadAllText(prefs));
        string yes = Play.Run(Play.Continue + "hold UPbtn 7\ntap SAVEbtn\nwait 100\ntap 640 700\nwait 40\ntap sentaku1\nwait 5\n", prefs);
        // Play.Saved wrote 106 lines; Yes writes 111 values over them, and the old z is gone.
        Assert.Contains("saved: 111 values to " + prefs, yes);
        Assert.DoesNotContain("PLpz -6.055", File.ReadAllText(prefs));
        string restored = Play.Run(Play.Continue + "show\n", prefs);
        // Continue restores the saved z, about half a unit past -6.055 after the 7-frame walk, and
        // sets flag 1 again.
        Assert.InRange(Play.Pose(restored, "Player")[2], -6.57f, -6.54f);
        Assert.Contains("game_flag[1] = 1", restored);
    }

    [Fact]
    public void TapToTalkOpensOnlyNearInWalkModeWithItsPortrait()
    {
        // From z -6.8 the first tap on gomibako is too far, and a second tap after 14 frames of
        // walking opens its line. The rabbit is tapped once from afar and once after the turn and
        // the walk.
        string output = Play.Run(Play.Continue + "tap gomibako\nwait 30\nhold UPbtn 14\ntap gomibako\nwait 10\ntap hairenai\nwait 50\nshow\n"
            + "tap 640 700\nwait 5\ntap usagi\nwait 5\nhold rLbtn 147\nhold UPbtn 24\ntap usagi\nwait 60\nshow\n", Play.Saved(1.3f, 0.938f, -6.8f, 180, 1));
        string first = Play.After(output, "game_mode 1 -> 2");
        // Nothing is said before the first switch to talk mode, so the far tap opened nothing.
        Assert.DoesNotContain("says:", output.Substring(0, output.Length - first.Length));
        Assert.Contains("says: A rubbish bin.", first);
        // hairenai was tapped while the bin's line was open and never speaks.
        Assert.DoesNotContain("It is closed", output);
        Assert.Contains("showing hgirl6", first.Split("level test, mode ")[1]);
        string rabbit = Play.After(first, "game_mode 2 -> 1");
        Assert.Contains("says: Rabbit: Go to the gate when you are ready.", rabbit);
        Assert.Contains("showing usa", rabbit);
    }
}

public class SeatAndFountainTests
{
    [Fact]
    public void ATapSitsOnTheBenchAndAnotherStandsUp()
    {
        string output = Play.Run(Play.Continue + "tap bench\nwait 2\nshow\ntap bench\nwait 2\nshow\n", Play.Saved(-3.6f, 0.938f, -6f, 270, 1));
        string[] shows = output.Split("level test, mode ");
        Assert.StartsWith("2", shows[1]);
        float[] seat = Play.Pose(shows[1], "Player"), stood = Play.Pose(shows[2], "Player");
        // Sitting turns the player from 270 to 90 and puts them at x -4.44, y 1.03. Standing
        // leaves them at x -3.99, y 0.93, still facing 90.
        Assert.Equal(new[] { -4.44f, 1.03f, -6f, 0, 90, 0 }, seat, new Near());
        Assert.StartsWith("1", shows[2]);
        Assert.Equal(new[] { -3.99f, 0.93f, -6f, 0, 90, 0 }, stood, new Near());
    }

    [Fact]
    public void TheRabbitsBenchTakesASeatOnlyOnceFlagEightIsSet()
    {
        // Both runs start at the same place; only the save's flags differ, 1 in the first and 8
        // and 24 in the second.
        string before = Play.Run(Play.Continue + "tap bench_usa\nwait 2\n", Play.Saved(-5.1f, 0.938f, -1.5f, 270, 1));
        Assert.DoesNotContain("game_mode 1 -> 2", before);
        string after = Play.Run(Play.Continue + "tap bench_usa\nwait 2\n", Play.Saved(-5.1f, 0.938f, -1.5f, 270, 8, 24));
        Assert.Contains("game_mode 1 -> 2", after);
    }

    [Fact]
    public void TheFountainSwitchesOnAndOffWithinFourUnits()
    {
        // Two taps from z -9 turn flag 50 on and then off; a tap from z -6.5 changes nothing.
        string near = Play.Run(Play.Continue + "tap Fountain\nwait 2\ntap Fountain\nwait 2\n", Play.Saved(4.3f, 0.938f, -9f, 180, 1));
        Assert.Contains("game_flag[50] = 0", Play.After(near, "game_flag[50] = 1"));
        string far = Play.Run(Play.Continue + "tap Fountain\nwait 2\n", Play.Saved(4.3f, 0.938f, -6.5f, 180, 1));
        Assert.DoesNotContain("game_flag[50]", far);
    }

    /// <summary>
    /// Floats within 0.015 count as equal; the constant hash leaves every decision to Equals.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.015f; }
        public int GetHashCode(float a) { return 0; }
    }
}

public class RoomTests
{
    // From the room's door on the map: into the room, a tap on the bed from the door and then from
    // beside it, a walk to the family altar and a tap on it.
    [Theory]
    [InlineData("says: A family altar.")]
    [InlineData("says: The family altar. There is a photo on it.", 7)]
    [InlineData("says: The family altar. The photo is clear now.", 7, 27)]
    public void RoomPropsTalkWhenNearAndTheAltarsLineFollowsFlagsSevenAndTwentySeven(string line, params int[] flags)
    {
        // Enters the room with sentaku1 and clicks the opening line shut. Taps the bed from the
        // door, walks up 64 frames and taps it again, then clicks that line shut, walks left and
        // taps the altar.
        string output = Play.Run(Play.Continue + "hold DOWNbtn 25\nwait 100\ntap 640 700\nwait 40\ntap sentaku1\nwait 250\ntap 640 700\nwait 5\n"
            + "tap atari_bed\nwait 5\nhold UPbtn 64\ntap atari_bed\nwait 40\ntap 640 700\nwait 5\nhold LEFTbtn 25\ntap butudan\nwait 60\nshow\n",
            Play.Saved(-10.3f, 0.94f, 25.97f, 180, flags));
        string room = Play.After(output, "says: A small room. Someone lives here.");
        // Only one switch to talk mode, the room's own line, comes before the bed's line, so the
        // tap from the door opened nothing.
        Assert.Equal(2, room.Split("says: A bed.")[0].Split("game_mode 1 -> 2").Length);
        string bed = Play.After(room, "says: A bed.");
        Assert.Contains("game_mode 2 -> 1", bed);
        Assert.Contains(line, bed);
        Assert.Contains("showing hgirl6", Play.After(bed, line));
    }
}
