/*
 * Drives the title screen through scripted input given to Play.Run, and checks the text log it
 * returns for sound, ad, picture, level, flag and transform lines. Some tests seed a save with
 * Play.Saved and look only at the log after a marker picked out with Play.After. Together they
 * cover layout, starting a new game, continuing, the ad wall and the back key.
 */
using System.IO;
using Xunit;

// The title screen's jobs.
public class TitleTests
{
    [Fact]
    public void TitleLaysOutLogoButtonsAndCopyrightWithMusicAndBanner()
    {
        // The buttons share x 512 and size 320 x 50, and their y values step down by 86 each: 230,
        // 144, 58.
        string output = Play.Run("wait 2\nshow\n");
        Assert.Contains("sound: bgm plays op (loop)", output);
        Assert.Contains("ad: nend banner Initialize(", output);
        Assert.Contains("picture title at (160, 296) size 960 x 360", output);
        Assert.Contains("picture hajimekara at (512, 230) size 320 x 50", output);
        Assert.Contains("picture tudukikara at (512, 144) size 320 x 50", output);
        Assert.Contains("picture osusume at (512, 58) size 320 x 50", output);
        Assert.Contains("text copyright at ", output);
        // No Java call should happen just from showing the title.
        Assert.DoesNotContain("java:", output);
    }

    [Fact]
    public void FromTheBeginningFadesOutStartsTheBannerAndTheOpening()
    {
        string output = Play.Run("wait 2\ntap hajimekara\nwait 300\n");
        string after = Play.After(output, "game_flag[0] = 1");
        Assert.Contains("ad: nend banner Initialize(0, YOUR_AD_API_KEY, 60)", after);
        Assert.Contains("says: Opening 1:", Play.After(after, "level: test"));
    }

    [Fact]
    public void ContinueWithoutASaveStartsANewGame()
    {
        string output = Play.Run(Play.Continue);
        Assert.Contains("game_flag[0] = 1", output);
        // Without a save, flag 89 is never written, unlike the continue path.
        Assert.DoesNotContain("game_flag[89]", output);
    }

    [Fact]
    public void ContinuePutsBackThePlayerTheCameraAndTheFlags()
    {
        // The saved values are position (30.5, 1.05, -12.25), turn 90, and flags 12 and 7.
        string output = Play.Run(Play.Continue + "show\n", Play.Saved(30.5f, 1.05f, -12.25f, 90, 12, 7));
        string after = Play.After(output, "game_flag[89] = 1");
        Assert.Contains("game_flag[7] = 1", after);
        Assert.Contains("game_flag[12] = 1", after);
        Assert.Contains("game_flag[89] = 0", after);
        Assert.Contains("Player at (30.5, 1.05, -12.25) turned (0, 90, 0)", after);
        // The camera's x is 5 less than the player's (25.5 against 30.5) and its y is 1 more (2.05
        // against 1.05), with the same turn.
        Assert.Contains("MainCamera at (25.5, 2.05, -12.25) turned (0, 90, 0)", after);
        Assert.DoesNotContain("game_flag[0] = 1", output);
    }

    [Fact]
    public void RecommendedOpensTheAdWallOnlyWhenTheTouchEndsOnIt()
    {
        string tapped = Play.Run("wait 2\ntap osusume\nwait 2\n");
        Assert.Contains("java: new jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController()", tapped);
        Assert.Contains("java: jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show(com.unity3d.player.UnityPlayer.currentActivity)", tapped);
        // The drag starts at (640, 83), inside osusume's box of x 512 to 832 and y 58 to 108, and
        // ends at y 400, off the button.
        string dragged = Play.Run("wait 2\ndrag 640 83 640 400\nwait 2\n");
        Assert.DoesNotContain("java:", dragged);
    }

    [Fact]
    public void BackQuitsOnTheTitleAndReturnsToItFromTheMap()
    {
        Assert.EndsWith("quit\n", Play.Run("wait 2\nkey escape\nwait 2\nshow\n"));
        string output = Play.Run(Play.Continue + "key escape 5\nwait 2\nshow\nkey escape\n", Play.Saved(30.5f, 1.05f, -12.25f, 90, 12, 7));
        string back = Play.After(output, "level: op");
        Assert.Contains("level op, mode", back);
        Assert.Contains("java: jp.basicinc.gamefeat.android.unity.GameFeatUnityPlugin.activateGF(com.unity3d.player.UnityPlayer.currentActivity, true, true, true)", back);
        Assert.Contains("loadExitPopupAd(com.unity3d.player.UnityPlayer.currentActivity, oped)", back);
        // Going back to the title clears the flags that continuing restored.
        Assert.Contains("game_flag[12] = 0", back);
        Assert.Contains("game_flag[7] = 0", back);
        Assert.EndsWith("quit\n", back);
    }
}
