// The host: plays the Unity player's part. It starts level "op", builds each level when it loads
// (Levels.cs), runs the frame loop, feeds the input commands read from standard input and prints
// what the screen shows and plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    // Commands, one a line, # starts a comment: wait N, tap X Y, hold X Y N, drag X Y X2 Y2,
    // tap NAME, hold NAME N, key escape [N], fps N, show.
    public static void Run(TextReader input, TextWriter output)
    {
        var host = new Watcher(output);
        Engine.Report = output.WriteLine;
        Engine.BuildLevel = Levels.Build;
        Engine.LoadLevel("op");
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try { Command(host, w); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.Error.WriteLine("bad command: " + line + " (" + e.Message + ")"); }
        }
    }

    static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

    static void Command(Watcher host, string[] w)
    {
        bool named = w.Length > 1 && !char.IsDigit(w[1][0]);
        Vector2 at = w[0] != "tap" && w[0] != "hold" && w[0] != "drag" ? new Vector2() : named ? Locate(w[1]) : new Vector2(Int(w[1]), Int(w[2]));
        switch (w[0])
        {
            case "wait":
                for (int i = 0; i < Int(w[1]) && !Engine.quit; i++) host.Frame(null, false);
                break;
            case "tap":
                Touch(host, at, at, 2);
                break;
            case "hold":
                Touch(host, at, at, Math.Max(2, Int(w[named ? 2 : 3])));
                break;
            case "drag":
                Touch(host, at, new Vector2(Int(w[3]), Int(w[4])), 3);
                break;
            case "key":
                if (w[1] != "escape") throw new ArgumentException("only the escape key is known");
                for (int i = 0; i < (w.Length > 2 ? Int(w[2]) : 1) && !Engine.quit; i++) host.Frame(null, true);
                break;
            case "fps":
                Application.targetFrameRate = Int(w[1]);
                break;
            case "show":
                host.Show();
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    // A touch that begins at one point, stays (or moves to the other) and ends on the last frame.
    static void Touch(Watcher host, Vector2 from, Vector2 to, int frames)
    {
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            bool last = i == frames - 1;
            TouchPhase phase = i == 0 ? TouchPhase.Began : last ? TouchPhase.Ended : from.x == to.x && from.y == to.y ? TouchPhase.Stationary : TouchPhase.Moved;
            host.Frame(new[] { new Touch { position = i == 0 ? from : to, phase = phase } }, false);
        }
    }

    // The screen point of a named or tagged object: a GUI element's centre, or a 3D object seen
    // through the main camera.
    static Vector2 Locate(string name)
    {
        GameObject o = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(g => g.tag == name && g.activeInHierarchy);
        if (o == null) throw new ArgumentException("no object " + name);
        if (o.guiTexture != null || o.guiText != null)
        {
            Rect r = o.guiTexture != null ? o.guiTexture.GetScreenRect() : o.guiText.GetScreenRect();
            return new Vector2((int)(r.x + r.width / 2), (int)(r.y + r.height / 2));
        }
        Camera cam = Camera.main;
        if (cam == null) throw new ArgumentException("no main camera");
        Vector3 p = Quaternion.Inverse(cam.transform.rotation) * (o.transform.position - cam.transform.position);
        if (p.z <= 0) throw new ArgumentException(name + " is behind the camera");
        float t = (float)Math.Tan(cam.fieldOfView * Math.PI / 360);
        return new Vector2((int)((p.x / (p.z * t * Screen.width / Screen.height) + 1) / 2 * Screen.width), (int)((p.y / (p.z * t) + 1) / 2 * Screen.height));
    }

    // Runs frames and prints what changed: the mode, the flags, and each dialogue page once shown.
    class Watcher
    {
        readonly TextWriter output;
        int mode = Game.game_mode;
        readonly int[] flags = (int[])Game.game_flag.Clone();
        readonly HashSet<ConvSys> shown = new HashSet<ConvSys>();

        public Watcher(TextWriter output) { this.output = output; }

        public void Frame(Touch[] touches, bool back)
        {
            Engine.Frame(touches, back);
            foreach (ConvSys c in Engine.Objects.Select(o => o.GetComponent<ConvSys>()).Where(c => c != null))
            {
                if (!c.pageend) { shown.Remove(c); continue; }
                if (!shown.Add(c)) continue;
                if (c.Conv[c.pagecount].syubetu == "@sel") output.WriteLine("choice: " + c.sentaku1.guiText.text + " | " + c.sentaku2.guiText.text);
                else output.WriteLine("says: " + OneLine(c.tex.guiText.text));
            }
            if (Game.game_mode != mode) output.WriteLine("game_mode " + mode + " -> " + Game.game_mode);
            mode = Game.game_mode;
            for (int i = 0; i < flags.Length; i++)
            {
                if (Game.game_flag[i] != flags[i]) output.WriteLine("game_flag[" + i + "] = " + Game.game_flag[i]);
                flags[i] = Game.game_flag[i];
            }
        }

        // A text as one printed line: line breaks shown as " / ", the carriage returns of the
        // dialogue files dropped.
        static string OneLine(string text) { return text.Replace("\r", "").Replace("\n", " / "); }

        public void Show()
        {
            output.WriteLine("level " + Application.loadedLevelName + ", mode " + Game.game_mode);
            foreach (string tag in new[] { "Player", "MainCamera" })
            {
                GameObject o = GameObject.FindGameObjectWithTag(tag);
                if (o != null) output.WriteLine("  " + tag + " at " + o.transform.position + " turned " + o.transform.eulerAngles);
            }
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy).OrderByDescending(o => o.transform.position.z))
            {
                if (o.guiTexture != null && o.guiTexture.enabled && o.guiTexture.color.a > 0)
                {
                    Rect r = o.guiTexture.GetScreenRect();
                    output.WriteLine(FormattableString.Invariant($"  picture {o.name} at ({r.x:0}, {r.y:0}) size {r.width:0} x {r.height:0}{(o.guiTexture.texture != null ? " showing " + o.guiTexture.texture.name : "")}"));
                }
                if (o.guiText != null && o.guiText.enabled && o.guiText.text.Length > 0)
                {
                    Rect r = o.guiText.GetScreenRect();
                    output.WriteLine(FormattableString.Invariant($"  text {o.name} at ({r.x:0}, {r.y:0}): {OneLine(o.guiText.text)}"));
                }
            }
        }
    }
}
