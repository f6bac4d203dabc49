// Stands in for the Unity player: builds the first scene (Resources/Levels/initScene.view.txt: the one object
// with SCR_InitGame), or the scene named on its command line, runs frames through the engine stand-in in real time, and reads commands from the terminal or a pipe.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public static class Program
{
    const string Help =
        "ls [text]          active objects with label texts, sprite names, inputs, sliders, list choices (only lines holding text);\n" +
        "                   then \"sound <clip>\" for each sound started since the last ls\n" +
        "tree [path]        every active object under path\n" +
        "click <path|name>  click an object (its NGUI handlers fire)\n" +
        "type <path|name> <text>   type text into a UIInput (and submit)\n" +
        "gui                what OnGUI drew last frame\n" +
        "gui <shown> <text> type text over the OnGUI text field that shows <shown> (its text now)\n" +
        "press <path|name>  NGUI press on an object (OnPress true); with no such object, press the OnGUI button <caption> (<caption>#2: the second one of that caption)\n" +
        "release <path|name>   lift the finger from it (OnPress false; no click)\n" +
        "slide <path|name> <0..1>   drag a UISlider (of the object or its parents) to the value: press, value, release\n" +
        "tap <path|name>    tap a 3D object: mouse down then up on it, a camera ray hits its collider\n" +
        "drag <dx> <dy>     one finger from the screen centre moved by dx,dy pixels (EasyTouch drag)\n" +
        "pinch <d>          two fingers whose distance changes by d pixels (> 0 apart: PinchOut, < 0: PinchIn)\n" +
        "hold <seconds>     hold a key down for that many game seconds (Input.anyKey)\n" +
        "wait <N>|<N>s      let N frames / N seconds pass\n" +
        "until <text> [s]   wait until some active object shows text (default 30 s)\n" +
        "log on|off         game log to the console\n" +
        "quit";

    static readonly ConcurrentQueue<string> ms_queLines = new ConcurrentQueue<string>();
    static bool ms_bEof;
    /// <summary>
    /// Each frame advances game time by this fixed step, whereas the Unity player measures each
    /// frame's real delta time.
    /// </summary>
    const float ms_fDt = 1f / 30f;
    const string FirstScene = "initScene";
    static string ms_sLevel;

    static int Main(string[] args)
    {
        bool bInteractive = !Console.IsInputRedirected;
        Console.OutputEncoding = Encoding.UTF8;
        // a scene named on the command line is opened alone, as the editor opens it; else the first scene
        LoadSceneObjects(args.Length > 0 ? args[0] : FirstScene);

        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) ms_queLines.Enqueue(line);
            ms_bEof = true;
        });
        reader.IsBackground = true;
        reader.Start();
        if (bInteractive) Console.WriteLine("Unity player stand-in. 'help' lists the commands.");

        Stopwatch clock = Stopwatch.StartNew();
        double fNext = 0;
        int uWaitFrames = 0;
        double fWaitUntil = 0;
        string sUntil = null;
        bool bPrompt = bInteractive;
        while (true)
        {
            // one frame in real time
            double now = clock.Elapsed.TotalSeconds;
            // When the loop falls behind, it does not sleep, and frames run back to back until
            // fNext catches up with the clock.
            if (now < fNext) Thread.Sleep((int)((fNext - now) * 1000));
            fNext += ms_fDt;
            Frame();
            // A command is read only once no frame wait, UnityHost.InputBusy, timed wait or
            // until-text wait is pending, so a script's next line starts after the previous one
            // has played out.
            if (uWaitFrames > 0) { uWaitFrames--; continue; }
            if (UnityHost.InputBusy) continue;
            if (Time.realtimeSinceStartup < fWaitUntil && sUntil == null) continue;
            if (sUntil != null)
            {
                if (Screen(sUntil).Count > 0) { sUntil = null; fWaitUntil = 0; }
                else if (Time.realtimeSinceStartup >= fWaitUntil) { Console.WriteLine("until: timed out"); sUntil = null; }
                else continue;
            }
            if (bPrompt) { Console.Write("> "); bPrompt = false; }
            string cmd;
            if (!ms_queLines.TryDequeue(out cmd))
            {
                if (ms_bEof) return 0;
                continue;
            }
            bPrompt = bInteractive;
            if (!bInteractive && cmd.Trim().Length > 0) Console.WriteLine("> " + cmd);
            string[] w = cmd.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            string arg = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (w[0])
                {
                    case "help": Console.WriteLine(Help); break;
                    case "ls":
                        foreach (string s in Screen(arg)) Console.WriteLine(s);
                        foreach (string s in UnityHost.TakeSounds()) if (("sound " + s).Contains(arg)) Console.WriteLine("sound " + s);
                        break;
                    case "tree": Tree(arg); break;
                    case "click": Click(arg); break;
                    case "type": TypeInto(arg); break;
                    case "gui":
                        if (arg.Length > 0)
                        {
                            int sp = arg.IndexOf(' ');
                            UnityHost.TypeGui(sp < 0 ? arg : arg.Substring(0, sp), sp < 0 ? "" : arg.Substring(sp + 1));
                            break;
                        }
                        foreach (KeyValuePair<string, string> kv in UnityHost.GuiDrawn) Console.WriteLine(kv.Key + ": " + kv.Value);
                        break;
                    case "press": Press(arg); break;
                    case "release": Press(Find(arg), false); break;
                    case "slide":
                        {
                            int sp = arg.LastIndexOf(' ');
                            GameObject go = Find(arg.Substring(0, sp));
                            if (!NGUIHost.Slide(go, float.Parse(arg.Substring(sp + 1)))) Console.WriteLine("no slider taken by " + PathOf(go));
                        }
                        break;
                    case "tap":
                        {
                            GameObject go = Find(arg);
                            if (!UnityHost.Tap(go)) Console.WriteLine("no collider on " + PathOf(go) + ": the ray hits nothing");
                        }
                        break;
                    case "drag":
                        {
                            string[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                            UnityHost.Drag(new Vector2(float.Parse(p[0]), float.Parse(p[1])));
                        }
                        break;
                    case "pinch": UnityHost.Pinch(float.Parse(arg)); break;
                    case "hold": UnityHost.HoldKey(float.Parse(arg)); break;
                    case "wait":
                        if (arg.EndsWith("s")) fWaitUntil = Time.realtimeSinceStartup + float.Parse(arg.TrimEnd('s'));
                        else uWaitFrames = int.Parse(arg);
                        break;
                    case "until":
                        {
                            string[] p = arg.Split(' ');
                            float fSec;
                            bool bSec = p.Length > 1 && float.TryParse(p[p.Length - 1], out fSec);
                            sUntil = bSec ? arg.Substring(0, arg.LastIndexOf(' ')) : arg;
                            fWaitUntil = Time.realtimeSinceStartup + (bSec ? float.Parse(p[p.Length - 1]) : 30f);
                        }
                        break;
                    case "log": UnityHost.LogToConsole = arg != "off"; break;
                    case "quit": case "exit": return 0;
                    default: Console.WriteLine("unknown command; 'help' lists them"); break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
            }
        }
    }

    // the game's assemblies, so that scene files name their scripts
    static Program()
    {
        Assembly.Load("GameLogic");
        Assembly.Load("TestTools");
    }

    // one frame; a level that was just loaded gets its own objects, as a Unity scene holds them
    public static void Frame()
    {
        UnityHost.Step(ms_fDt);
        // A new level's objects are built at the end of the frame in which loadedLevelName
        // changed.
        if (Application.loadedLevelName != ms_sLevel) LoadSceneObjects(Application.loadedLevelName);
    }

    // A level's own objects come from Resources/Levels/<level>.view.txt: the children of its root
    // become the scene's root objects; a line "lightmaps N" gives the scene N baked lightmaps.
    public static void LoadSceneObjects(string sLevel)
    {
        ms_sLevel = sLevel;
        string file = System.IO.Path.Combine(Resources.RootFolder, "Levels", sLevel + UnityEngine.ViewFile.Extension);
        // ms_sLevel is set before this check, so a level with no file is not looked up again on
        // every frame.
        if (sLevel.Length == 0 || !System.IO.File.Exists(file)) return;
        List<string> lines = new List<string>();
        foreach (string line in System.IO.File.ReadAllLines(file))
        {
            if (!line.StartsWith("lightmaps ")) { lines.Add(line); continue; }
            // 10 is the length of "lightmaps "; these lines go to LightmapSettings and never reach
            // the scene builder.
            LightmapData[] maps = new LightmapData[int.Parse(line.Substring(10).Trim())];
            for (int i = 0; i < maps.Length; i++) maps[i] = new LightmapData();
            LightmapSettings.lightmaps = maps;
        }
        GameObject tpl = UnityEngine.ViewFile.Build(sLevel, lines.ToArray(), file);
        foreach (Transform t in tpl.transform)
        {
            // Unity names a copy with a "(Clone)" suffix, so the template's name is set back,
            // letting paths and Find match it.
            Object.Instantiate(t.gameObject).name = t.name;
        }
    }

    static string PathOf(GameObject go)
    {
        string s = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) s = t.name + "/" + s;
        return s;
    }

    // what an object shows: label text, sprite name, input value, slider position, list choice, button state
    static string Shows(GameObject go)
    {
        List<string> parts = new List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            Behaviour b = c as Behaviour;
            if (b != null && !b.enabled) continue;
            if (c is UILabel) parts.Add("label \"" + ((UILabel)c).text.Replace("\n", "\\n") + "\"");
            else if (c is UISprite && !string.IsNullOrEmpty(((UISprite)c).spriteName)) parts.Add("sprite " + ((UISprite)c).spriteName);
            else if (c is UIInput) parts.Add("input \"" + ((UIInput)c).value + "\"");
            else if (c is UISlider) parts.Add("slider " + ((UISlider)c).value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
            else if (c is UIPopupList) parts.Add("choice \"" + ((UIPopupList)c).value + "\"");
        }
        // NGUI sends OnClick to every script of the object that was hit
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is MonoBehaviour && c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
            {
                parts.Add("clickable");
                break;
            }
        }
        return string.Join(", ", parts);
    }

    static List<string> Screen(string filter)
    {
        List<string> lst = new List<string>();
        foreach (GameObject go in UnityHost.AllObjects)
        {
            if (!go.activeInHierarchy) continue;
            string shows = Shows(go);
            if (shows.Length == 0) continue;
            string line = PathOf(go) + ": " + shows;
            if (filter.Length == 0 || line.Contains(filter)) lst.Add(line);
        }
        foreach (KeyValuePair<string, string> kv in UnityHost.GuiDrawn)
        {
            string line = "OnGUI " + kv.Key + ": " + kv.Value;
            if (filter.Length == 0 || line.Contains(filter)) lst.Add(line);
        }
        return lst;
    }

    static void Tree(string path)
    {
        foreach (GameObject go in UnityHost.AllObjects)
        {
            if (!go.activeInHierarchy) continue;
            string p = PathOf(go);
            if (path.Length > 0 && !p.StartsWith(path)) continue;
            List<string> types = new List<string>();
            foreach (Component c in go.GetComponents<Component>()) if (!(c is Transform)) types.Add(c.GetType().Name);
            string shows = Shows(go);
            Console.WriteLine(p + "  [" + string.Join(" ", types) + "]" + (shows.Length > 0 ? "  " + shows : ""));
        }
    }

    // an active object by full path, path suffix or name
    static GameObject Find(string s)
    {
        s = s.Trim('/');
        GameObject found = null;
        foreach (GameObject go in UnityHost.AllObjects)
        {
            if (!go.activeInHierarchy) continue;
            string p = PathOf(go);
            if (p == s) return go;
            // An exact full path wins wherever it appears; otherwise the first object in
            // AllObjects order whose path ends with the text, or whose name equals it, is used.
            if (found == null && (p.EndsWith("/" + s) || go.name == s)) found = go;
        }
        if (found == null) throw new Exception("no active object " + s);
        return found;
    }

    static void Click(string s)
    {
        GameObject go = Find(s);
        if (!NGUIHost.Click(go)) Console.WriteLine("click not taken by " + PathOf(go));
    }

    // an NGUI press on an active object, else the OnGUI button of that caption
    static void Press(string s)
    {
        GameObject go = null;
        try
        {
            go = Find(s);
        }
        catch (Exception)
        {
            UnityHost.PressButton(s);
            return;
        }
        Press(go, true);
    }

    static void Press(GameObject go, bool bPressed)
    {
        if (!NGUIHost.Press(go, bPressed)) Console.WriteLine((bPressed ? "press" : "release") + " not taken by " + PathOf(go));
    }

    static void TypeInto(string arg)
    {
        int sp = arg.IndexOf(' ');
        string target = sp < 0 ? arg : arg.Substring(0, sp);
        string text = sp < 0 ? "" : arg.Substring(sp + 1);
        GameObject go = Find(target);
        if (!NGUIHost.Type(go, text)) Console.WriteLine("no input on " + PathOf(go));
    }
}
