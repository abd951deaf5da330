// Unity's part at play time: the pad read from typed lines, UI clicks, editor menu items, and the screen
// printed as text after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Objects already shown, kept across lines so that a screen names only the newer ones.
    /// </summary>
    static HashSet<GameObject> seen = new HashSet<GameObject>();
    static HashSet<AudioSource> playing = new HashSet<AudioSource>();
    /// <summary>
    /// Clip names begun since the last screen, with "?" for a source that has no clip; Screen
    /// prints and empties it.
    /// </summary>
    static List<string> sounds = new List<string>();
    /// <summary>
    /// -1 until a screen is printed, so the screen that Start returns lists nothing as new.
    /// </summary>
    static int shownLevel = -1;

    // Builds the given level (0: splash, 1: the game) and returns its screen.
    public static string Start(int level = 0)
    {
        // Makes the screen's numbers print with a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.levels = new List<Action> { Levels.Splash, Levels.Field };
        Application.Run(level);
        shownLevel = -1;
        seen.Clear();
        playing.Clear();
        return Run("");
    }

    // One line: "N Axis=value ... Name ..." runs N frames with those held, "click Name" clicks a UI button,
    // "menu Object Item" calls an object's [ContextMenu] item (or a public method, its arguments after it).
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 0 && words[0] == "click")
        {
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == words[1]);
            if (button != null && button.interactable)
            {
                // Through Try, so a listener that throws is logged and the screen still prints.
                Try(button.onClick.Invoke);
            }
        }
        else if (words.Length > 1 && words[0] == "menu")
        {
            // The item is every word after the object's name, so a ContextMenu label with spaces
            // matches as a whole.
            Try(() => Menu(words[1], string.Join(" ", words.Skip(2))));
        }
        else if (words.Length > 0 && int.TryParse(words[0], out int frames))
        {
            // Words with '=' are axes: "10 Horizontal=0.5 Jump" holds Horizontal at 0.5 and Jump
            // for 10 frames; an axis given twice throws from ToDictionary.
            Dictionary<string, float> axes = words.Skip(1).Where(w => w.Contains('='))
                .ToDictionary(w => w.Split('=')[0], w => float.Parse(w.Split('=')[1], CultureInfo.InvariantCulture));
            // The other words are held for all the frames but are down only on the first.
            Input.SetPad(axes, words.Skip(1).Where(w => !w.Contains('=')));
            for (int i = 0; i < frames; i++)
            {
                Application.Frame();
                foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
                {
                    // A source counts once per start of play; removing it on stop lets its next
                    // play count again.
                    if (source.isPlaying && playing.Add(source))
                        sounds.Add(source.clip == null ? "?" : source.clip.name);
                    else if (!source.isPlaying)
                        playing.Remove(source);
                }
            }
            // Released afterwards so that nothing stays held into the next line.
            Input.SetPad(new Dictionary<string, float>(), new string[0]);
        }
        return Screen();
    }

    /// <summary>
    /// Logs instead of throwing; the inner exception is shown because reflection's Invoke wraps
    /// what a method throws in TargetInvocationException.
    /// </summary>
    static void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log((e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// Takes the first object with that name, then the first method of its behaviours whose
    /// ContextMenu label equals item, or a public method named by item's first word with as many
    /// parameters as the one or more arguments; "Give 3" calls a public Give(int) with 3, and enums
    /// are parsed by name.
    /// </summary>
    static void Menu(string objectName, string item)
    {
        GameObject go = UnityEngine.Object.FindObjectsOfType<GameObject>().First(o => o.name == objectName);
        string[] args = item.Split(' ').Skip(1).ToArray();
        foreach (MonoBehaviour component in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(c => c.gameObject == go))
        {
            foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                bool named = method.GetCustomAttribute<ContextMenu>()?.menuItem == item;
                if (named || (method.IsPublic && method.Name == item.Split(' ')[0] && method.GetParameters().Length == args.Length && args.Length > 0))
                {
                    method.Invoke(component, method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
                        ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                    return;
                }
            }
        }
    }

    static string V(Vector3 v) => $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";

    /// <summary>
    /// Marks objects seen, moves shownLevel and empties sounds, so that each is reported once.
    /// </summary>
    static string Screen()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine($"t={Time.time:0.00} level {Application.loadedLevel}" + (Time.timeScale == 0 ? " paused" : ""));
        if (Application.loadedLevel == 1)
        {
            Player p = Levels.player;
            // Walk or Fly comes from the animator's OnGround flag; control is off while the bee's
            // body is kinematic.
            s.AppendLine($"  bee {V(Levels.bee.transform.position)} {(Levels.beeAnimator.GetBool("OnGround") ? "Walk" : "Fly")} speed {Levels.bee.velocity.magnitude:0.00}"
                + $" pollen {p._inventoryPollen.CountElement()}/{p._inventoryPollen.GetMaxNumberElement()}"
                + $" nectar {p._inventoryNectar.CountElement()}/{p._inventoryNectar.GetMaxNumberElement()}"
                + $" stock {GameManager.instance.GetStockNectar()} control {(Levels.bee.isKinematic ? "off" : "on")}");
            s.AppendLine($"  camera {V(Levels.mainCamera.transform.position)} fov {Levels.mainCamera.fieldOfView:0.0} sun {Levels.sun.intensity:0.00}");
        }
        // Graphics at alpha 0 are left out.
        foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>().Where(g => g.color.a > 0))
        {
            if (g is Text text)
                s.AppendLine($"  {g.name}: {text.text}");
            else
                s.AppendLine($"  [{g.name}{(g is Image i && i.sprite != null ? " " + i.sprite.name : "")}] a={g.color.a:0.00}");
        }
        GameObject[] objects = UnityEngine.Object.FindObjectsOfType<GameObject>();
        List<string> made = objects.Where(o => !seen.Contains(o)).Select(o => o.name).ToList();
        // Printed only when the level is unchanged, so a freshly loaded level doesn't list all its
        // objects.
        if (shownLevel == Application.loadedLevel && made.Count > 0)
            s.AppendLine("  new: " + string.Join(", ", made));
        seen.UnionWith(objects);
        shownLevel = Application.loadedLevel;
        if (sounds.Count > 0)
            s.AppendLine("  sounds: " + string.Join(", ", sounds));
        sounds.Clear();
        return s.ToString();
    }
}
