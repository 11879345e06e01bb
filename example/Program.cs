using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. It registers the scenes, opens scene 0 and runs typed commands,
/// one a line, from standard input or from the file named as the only argument.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Load(0);
        TextReader input = args.Length == 1 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try { Do(w); }
            catch (Exception e) { Console.WriteLine("? " + line.Trim() + ": " + e.Message); }
        }
        if (Engine.QuitRequested) Console.WriteLine("Application.Quit: the game has ended.");
    }

    /// <summary>Opens a scene and runs its first frame, as Unity does before it takes any input.</summary>
    static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Engine.Step();
    }

    static void Do(string[] w)
    {
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            case "load": Load(int.Parse(w[1])); break;
            case "axis": Engine.Axis(w[1], float.Parse(w[2])); break;
            case "hold": Engine.Hold(rest); break;
            case "release": Engine.Release(rest); break;
            case "press": Engine.Hold(rest); Engine.Step(); Engine.Release(rest); break;
            case "run": Engine.Run(float.Parse(w[1])); Console.WriteLine(State()); break;
            case "show": Console.WriteLine(Show(rest)); break;
            case "click":
                float number = 0;
                bool hasNumber = w.Length > 3 && float.TryParse(w[w.Length - 1], out number);
                int m = hasNumber ? w.Length - 2 : w.Length - 1;
                GameObject target = GameObject.Find(string.Join(" ", w.Skip(1).Take(m - 1)));
                if (target == null) throw new ArgumentException("no active object of that name");
                target.SendMessage(w[m], hasNumber ? (object)number : null);
                break;
            default: throw new ArgumentException("unknown command");
        }
    }

    static GameObject Named(string name)
    {
        return GameObject.Find(name) ?? Engine.Objects().FirstOrDefault(go => go.name == name);
    }

    static string State()
    {
        GameObject p = GameObject.FindWithTag("Player") ?? Engine.Objects().FirstOrDefault(go => go.tag == "Player");
        Player hero = p == null ? null : p.GetComponent<Player>();
        return FormattableString.Invariant($"t={Engine.time:0.00} scene={Application.loadedLevel} player={(p == null ? "none" : p.transform.position.ToString())} lives={(hero == null ? "-" : hero.Lives + "/" + hero.maxlives)} points={Global.points} BW={Global.BW} BossRoom={Global.BossRoom} DaEnd={Global.DaEnd} timeScale={Time.timeScale}");
    }

    static string Show(string name)
    {
        GameObject go = Named(name);
        if (go == null) return name + ": not in the scene";
        string s = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position;
        Quaternion r = go.transform.rotation;
        if (r.z != 0) s += FormattableString.Invariant($" angle={2 * Math.Atan2(r.z, r.w) * 180 / Math.PI:0.#}");
        if (go.transform.localScale.x != 1) s += " scale.x=" + go.transform.localScale.x;
        if (go.transform.childCount > 0)
            s += " children " + Enumerable.Range(0, go.transform.childCount).Count(i => go.transform.GetChild(i).gameObject.activeSelf) + "/" + go.transform.childCount;
        Text text = go.GetComponent<Text>();
        if (text != null) s += " text=\"" + text.text + "\"";
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) s += FormattableString.Invariant($" value={slider.value:0.###}");
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null) s += " sprite=" + sr.sprite.name + " color=" + sr.color;
        Animator a = go.GetComponent<Animator>();
        if (a != null) s += " state=" + Engine.State(a) + string.Concat(Engine.Bools(a).Select(b => " " + b));
        AudioSource au = go.GetComponent<AudioSource>();
        if (au != null) s += FormattableString.Invariant($" clip={(au.clip == null ? "none" : au.clip.name)} volume={au.volume:0.###} playing={au.isPlaying}");
        Player hero = go.GetComponent<Player>();
        DamageReceiver receiver = go.GetComponent<DamageReceiver>();
        BossDamageReceiver boss = go.GetComponent<BossDamageReceiver>();
        if (hero != null) s += " lives=" + hero.Lives + "/" + hero.maxlives;
        if (receiver != null) s += " lives=" + receiver.Lives;
        if (boss != null) s += " lives=" + boss.Lives + "/" + boss.maxlives;
        return s;
    }
}
