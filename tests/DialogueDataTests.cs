/*
 * Runs every dialogue that the src scripts start with a literal read call through the test level's
 * own ConvSys, in process. Source gives the text that a regex scans for those calls. TypeThrough
 * drives one conversation frame by frame through Engine.Frame, clicks each finished page and
 * returns the page texts. The test clears Game.game_flag and loads the level once, then reuses the
 * same window for every conversation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Every conversation that the code reads, typed through the map's dialogue window to its end.
public class DialogueDataTests
{
    // The choices: each option ends in its own flag, which the caller reads.
    static readonly Dictionary<int, int[]> Choices = new Dictionary<int, int[]>
    {
        [2] = new[] { 53, 54 }, [3] = new[] { 57, 58 }, [5] = new[] { 61, 62 }, [6] = new[] { 67, 68 },
        [8] = new[] { 71, 72 }, [16] = new[] { 76, 77 }, [17] = new[] { 80, 81 }, [18] = new[] { 87, 88 },
    };

    /// <summary>
    /// Climbs from the test binaries' folder until one holds src/Scripts.csproj, then joins the
    /// text of the .cs files directly in src; subfolders are not read.
    /// </summary>
    static string Source()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Scripts.csproj"))) dir = Path.GetDirectoryName(dir);
        return string.Concat(Directory.GetFiles(Path.Combine(dir, "src"), "*.cs").Select(File.ReadAllText));
    }

    // Clicks (on the option, when there is a choice) whenever a page is shown, until the window closes.
    static List<string> TypeThrough(ConvSys box, string file, int number, int position, int option)
    {
        var pages = new List<string>();
        // Reset so the flag checked afterwards comes only from this conversation.
        box.flag = 0;
        box.read(file, number, position);
        // 3000 frames bound one conversation; one still open after them fails with its file and
        // number.
        for (int frame = 0; frame < 3000; frame++)
        {
            Touch[] click = null;
            if (box.pageend)
            {
                bool choice = box.Conv[box.pagecount].syubetu == "@sel";
                pages.Add(choice ? box.sentaku1.guiText.text + " | " + box.sentaku2.guiText.text : box.tex.guiText.text.TrimEnd('\r'));
                // On a choice page the touch lands 2 pixels inside the chosen option's corner; on
                // every other page it lands at (640, 700).
                Rect r = (option == 0 ? box.sentaku1 : box.sentaku2).guiText.GetScreenRect();
                click = new[] { new Touch { position = choice ? new Vector2(r.x + 2, r.y + 2) : new Vector2(640, 700), phase = TouchPhase.Began } };
            }
            Engine.Frame(click, false);
            // kaiwa is asked after the frame, and false ends the run with the pages seen so far.
            if (!box.kaiwa()) return pages;
        }
        throw new Exception(file + " " + number + " never closed");
    }

    [Fact]
    public void EveryConversationTheCodeReadsRunsToItsEndWithTheFlagItsCallerNeeds()
    {
        Array.Clear(Game.game_flag);
        Engine.BuildLevel = Levels.Build;
        Engine.LoadLevel("test");
        Engine.Frame(null, false);
        ConvSys box = GameObject.Find("kaiwabox").GetComponent<ConvSys>();
        var reads = Regex.Matches(Source(), "read\\s*\\(\\s*\"(\\w+)\"\\s*,\\s*(\\d+)\\s*,\\s*(\\d)\\s*\\)")
            .Select(m => (file: m.Groups[1].Value, number: int.Parse(m.Groups[2].Value), position: int.Parse(m.Groups[3].Value))).Distinct().ToList();
        // The count is of distinct (file, number) pairs, so a conversation read from two positions
        // counts once here but is still run once per position.
        Assert.Equal(140, reads.Select(r => (r.file, r.number)).Distinct().Count());
        foreach (var (file, number, position) in reads)
        {
            bool choice = file == "03sonota" && Choices.ContainsKey(number);
            for (int option = 0; option < (choice ? 2 : 1); option++)
            {
                List<string> pages = TypeThrough(box, file, number, position, option);
                // A page that is empty or still holds an '@', the mark of entries such as @sel,
                // fails with every page in the message.
                Assert.True(pages.Count > 0 && pages.All(p => p.Length > 0 && !p.Contains('@')), file + " " + number + ": " + string.Join(" / ", pages));
                // Without a choice the flag must stay 0; for 03sonota 2 it is 53 on the first
                // option and 54 on the second.
                Assert.Equal(choice ? Choices[number][option] : 0, box.flag);
            }
        }
    }
}
