using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: plays the Unity player's part. It loads scene 0, runs the frames and turns each typed
/// (or piped) command into the input a player would give, running half a second of game time after it.
/// </summary>
static class Program
{
    const float Settle = 0.5f;
    static readonly string[] Layers = { "Tip", "Pop", "Top", "Main", "Bottom" };   // topmost first

    static int Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        bool echo = Console.IsInputRedirected;
        EngineLoop.LoadFirstScene();
        Run(1f);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            int comment = line.IndexOf(" #");
            line = (line.StartsWith("#") ? "" : comment >= 0 ? line.Substring(0, comment) : line).Trim();
            if (line.Length == 0) continue;
            if (echo) Console.WriteLine("> " + line);
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w[0] == "quit") break;
            try
            {
                if (Do(w)) Run(Settle);
            }
            catch (Exception e) { Print(e); }
        }
        return 0;
    }

    /// <summary>Runs frames of 0.02 s in real time, as the Unity player does (so two players on one machine
    /// keep pace); like the Unity player, an exception escaping a frame is printed and the game goes on.</summary>
    static void Run(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        int frames = Math.Max(1, (int)Math.Round(seconds / 0.02f));
        for (int i = 1; i <= frames && !Application.quitRequested; i++)
        {
            try { EngineLoop.Step(0.02f); }
            catch (Exception e) { Print(e); }
            int ahead = i * 20 - (int)clock.ElapsedMilliseconds;
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
    }

    static void Print(Exception e)
    {
        e = e.InnerException ?? e;
        string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
        Console.WriteLine($"{e.GetType().Name}: {e.Message} {at}");
    }

    /// <summary>Runs one command; false when it did nothing (the game's time then stands still).</summary>
    static bool Do(string[] w)
    {
        string name = w.Length > 1 ? w[1] : "";
        string arg = w.Length > 2 ? w[2] : "";
        switch (w[0])
        {
            case "click": return With<Button>(name, b => PointerInput.Click(b.gameObject));
            case "press": return With<Transform>(name, t => PointerInput.Down(t.gameObject));
            case "release": return With<Transform>(name, t => PointerInput.Up(t.gameObject));
            case "toggle": return With<Toggle>(name, t => t.isOn = arg == "on");
            case "slide": return With<Slider>(name, s => s.value = float.Parse(arg, CultureInfo.InvariantCulture));
            case "pick": return With<Dropdown>(name, d => d.value = int.Parse(arg));
            case "wait":
                Run(float.Parse(name, CultureInfo.InvariantCulture));
                return false;
            case "collide":
                var player = UnityEngine.Object.FindObjectsOfType<HR_PlayerHandler>().FirstOrDefault(p => p.enabled);
                if (player == null) { Console.WriteLine("no player car is driving"); return false; }
                player.Crash();
                return true;
            case "invite":
                PlayGamesPlatform.DeliverInvitation(name);
                return true;
            case "screen":
                Screen();
                return false;
            default:
                Console.WriteLine("commands: click NAME, toggle NAME on|off, slide NAME VALUE, pick NAME INDEX, press NAME, release NAME, wait SECONDS, collide, invite NAME, screen, quit");
                return false;
        }
    }

    static bool With<T>(string name, Action<T> act) where T : Component
    {
        GameObject go = Find(name);
        T c = go == null ? null : go.GetComponent<T>();
        if (c == null)
        {
            Console.WriteLine("no active " + typeof(T).Name.Replace("Transform", "object") + " named " + name);
            return false;
        }
        act(c);
        return true;
    }

    #region Looking things up
    /// <summary>The views shown now, topmost layer first, the last opened first within a layer.</summary>
    static IEnumerable<(string layer, Transform view)> ShownViews(bool topFirst)
    {
        var list = new List<(string, Transform)>();
        foreach (string layer in topFirst ? Layers : Layers.Reverse())
        {
            GameObject root = GameObject.Find("GlobalStart/UI/" + layer);
            if (root == null) continue;
            var views = new List<Transform>();
            for (int i = 0; i < root.transform.childCount; i++)
                if (root.transform.GetChild(i).gameObject.activeSelf) views.Add(root.transform.GetChild(i));
            if (topFirst) views.Reverse();
            list.AddRange(views.Select(v => (layer, v)));
        }
        return list;
    }

    /// <summary>
    /// An active object by name: first in the shown views (topmost first), then among the scene's own objects (not the views' item templates).
    /// `NAME#N` takes the N-th match in that order (e.g. the second of a list's items).
    /// </summary>
    static GameObject Find(string name)
    {
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        var hits = ShownViews(true).SelectMany(v => Active(v.view))
            .Concat(UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.root.name != "GlobalStart"))
            .Where(t => t.name == name).Distinct().Skip(Math.Max(0, n - 1));
        var hit = hits.FirstOrDefault();
        return hit == null ? null : hit.gameObject;
    }

    /// <summary>The active objects of a subtree, depth first in sibling order.</summary>
    static IEnumerable<Transform> Active(Transform t)
    {
        if (!t.gameObject.activeInHierarchy) yield break;
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (var c in Active(t.GetChild(i))) yield return c;
    }
    #endregion

    /// <summary>Prints each shown view, bottom layer first, with its active widgets.</summary>
    static void Screen()
    {
        foreach (var (layer, view) in ShownViews(false))
        {
            Console.WriteLine($"[{layer}] {view.name}");
            var buttons = new List<string>();
            var images = new List<string>();
            foreach (Transform t in Active(view).Skip(1))
            {
                var text = t.GetComponent<Text>();
                var toggle = t.GetComponent<Toggle>();
                var slider = t.GetComponent<Slider>();
                var dropdown = t.GetComponent<Dropdown>();
                if (text != null && !string.IsNullOrEmpty(text.text)) Console.WriteLine($"  {t.name}: {text.text.Replace("\n", " ")}");
                if (toggle != null) Console.WriteLine($"  {t.name} [{(toggle.isOn ? "on" : "off")}]");
                if (slider != null) Console.WriteLine($"  {t.name} = {slider.value.ToString("0.##", CultureInfo.InvariantCulture)}");
                if (dropdown != null) Console.WriteLine($"  {t.name} <{dropdown.value}> {string.Join(" | ", dropdown.options.Select(o => o.text))}");
                if (t.GetComponent<Button>() != null) buttons.Add(t.name);
                else if (t.GetComponent<Image>() != null && toggle == null) images.Add(t.name);
            }
            if (buttons.Count > 0) Console.WriteLine("  buttons: " + string.Join(", ", buttons));
            if (images.Count > 0) Console.WriteLine("  images: " + string.Join(", ", images));
        }
    }
}
