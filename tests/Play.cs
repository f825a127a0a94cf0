using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host as a player would: a process of its own, input commands on standard input, its own
// PlayerPrefs file.
static class Play
{
    // The title's "Continue" button, then the frames that the restore scene takes.
    public const string Continue = "wait 2\ntap tudukikara\nwait 120\n";

    // Clicks through whatever dialogue is running, one click every 60 frames.
    public static string Clicks(int count)
    {
        return string.Concat(Enumerable.Repeat("wait 60\ntap 640 700\n", count));
    }

    public static string Run(string commands, string prefs = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        start.Environment["UNITY_PLAYERPREFS"] = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        using var host = Process.Start(start);
        host.ErrorDataReceived += delegate { };
        host.BeginErrorReadLine();
        host.StandardInput.Write(commands);
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        return output;
    }

    // A save file as the save button writes it: the player's place and turn, the camera's turn, and
    // these flags set.
    public static string Saved(float x, float y, float z, float yaw, params int[] flags)
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        var lines = new[] { "PLpx " + x, "PLpy " + y, "PLpz " + z, "PLry " + yaw, "CAMry " + yaw, "my " + yaw }
            .Concat(Enumerable.Range(0, 100).Select(i => "gameflag" + i + " " + (flags.Contains(i) ? 1 : 0)));
        File.WriteAllLines(path, lines.Select(l => l.Replace(',', '.')));
        return path;
    }

    // The last place and turn that show printed for the player or the camera: x, y, z, then the angles.
    public static float[] Pose(string output, string what)
    {
        var m = System.Text.RegularExpressions.Regex.Matches(output, what + @" at \(([^)]*)\) turned \(([^)]*)\)");
        Assert.True(m.Count > 0, "no pose of " + what + " in:\n" + output);
        var last = m[m.Count - 1];
        return (last.Groups[1].Value + ", " + last.Groups[2].Value).Split(", ").Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }

    // The lines that come after the first line starting with the marker.
    public static string After(string output, string marker)
    {
        int i = output.IndexOf(marker, StringComparison.Ordinal);
        Assert.True(i >= 0, "no '" + marker + "' in:\n" + output);
        return output.Substring(i);
    }
}
