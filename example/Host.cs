/*
 * Main loads the scene named by the first argument, or AllDemo, then passes each non-blank input
 * line to Run until input ends or a script quits. Run snapshots the active objects, lets Command
 * act, and then prints one of three things: quit, the level that was loaded, or how the set of
 * active objects changed. Command turns each word into a click, text, a camera sighting, a touch
 * or a load, then steps the engine a few frames. wait steps only its own frames, and show steps
 * none. The constructor hooks Engine.sceneBuilder so that Run can count loads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads a scene and gives it what Unity and the AR camera would: frames, taps on buttons, typed text,
/// touches and the images that the camera sees. Reads one command a line; see the README.
/// </summary>
public class Host
{
    public const float frameTime = 1f / 30;
    /// <summary>The frames that follow each command but wait and show: a tenth of a second, as a tap takes.</summary>
    const int framesPerCommand = 3;

    /// <summary>
    /// Counts scene builds made through Engine.sceneBuilder; Run compares it before and after a
    /// command to tell a level load from ordinary changes.
    /// </summary>
    int loads;

    public Host()
    {
        Engine.sceneBuilder = name => { loads++; Scenes.Build(name); };
    }

    public static void Main(string[] args)
    {
        Host host = new Host();
        host.Run("load " + (args.Length > 0 ? args[0] : "AllDemo"));
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            if (line.Trim().Length > 0) host.Run(line);
    }

    /// <summary>Runs one command and prints what it changed.</summary>
    public void Run(string line)
    {
        int loaded = loads;
        List<GameObject> before = Engine.objects.Where(o => o.activeInHierarchy).ToList();
        Console.WriteLine("> " + line);
        // A failing command prints its message, and Run still reports whatever changed before it
        // failed.
        try { Command(line.Trim().Split(' ')); }
        catch (Exception e) { Console.WriteLine(e.Message); }
        if (Engine.quit) Console.WriteLine("quit");
        else if (loads != loaded)
            Console.WriteLine("loaded " + Application.loadedLevelName);
        else
        {
            List<GameObject> after = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (GameObject o in after.Except(before)) Console.WriteLine("active: " + o.name);
            // A destroyed object tests false, which separates it from one that was only
            // deactivated.
            foreach (GameObject o in before.Except(after)) Console.WriteLine((o ? "inactive: " : "destroyed: ") + o.name);
        }
    }

    void Command(string[] words)
    {
        float Number(int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }
        // This is everything after the object name, rejoined with single spaces, so type can set
        // text with spaces: "type CodeInput 12 34" gives "12 34".
        string rest = string.Join(" ", words.Skip(2));
        switch (words[0])
        {
            case "click": Click(Find(words[1])); break;
            case "type": Find(words[1]).GetComponent<UIInput>().value = rest; break;
            // "see NAME x y z" needs five words to set a position; with fewer, the image is seen
            // at the origin.
            case "see": VoidAR.GetInstance().view[words[1]] = words.Length > 4 ? new Vector3(Number(2), Number(3), Number(4)) : Vector3.zero; break;
            case "lose": VoidAR.GetInstance().view.Remove(words[1]); break;
            case "drag": Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(1), Number(2)) } }; break;
            case "tap": Input.touches = new[] { new Touch { phase = TouchPhase.Ended, tapCount = int.Parse(words[1]) } }; break;
            case "load": Engine.LoadLevel(words[1]); break;
            // Steps whole frames, and the half-frame slack rounds to the nearest frame: "wait 1"
            // runs 30 frames and "wait 0.1" runs 3.
            case "wait": for (float t = 0; t < Number(1) - frameTime / 2; t += frameTime) Engine.Frame(frameTime); return;
            case "show": Show(words[1]); return;
            default: throw new ArgumentException("unknown command: " + words[0]);
        }
        // These frames let Start, Update, due coroutine steps and a pending level load run before
        // Run compares the active objects.
        for (int i = 0; i < framesPerCommand; i++) Engine.Frame(frameTime);
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>A tap: a UI Button's onClick, else NGUI's OnClick message, which a scene's wiring also takes.</summary>
    static void Click(GameObject target)
    {
        Collider collider = target.GetComponent<Collider>();
        // A disabled collider blocks both ways of taking the tap; since this prints instead of
        // throwing, Command still steps its frames.
        if (collider != null && !collider.enabled) Console.WriteLine(target.name + " takes no click: its collider is off");
        else if (target.GetComponent<Button>() is Button button) button.onClick.Invoke();
        else target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    static void Show(string name)
    {
        // Unlike Find, this searches all objects, inactive ones included, and takes the first with
        // the name.
        GameObject o = Engine.objects.FirstOrDefault(x => x.name == name) ?? throw new ArgumentException("no object " + name);
        Transform t = o.transform;
        Console.WriteLine(string.Format("{0}: {1}, position {2}, rotation {3}, scale {4}, children [{5}]", name,
            o.activeInHierarchy ? "active" : "inactive", t.position, t.rotation, t.localScale, string.Join(", ", t.children.Select(c => c.gameObject.name))));
        foreach (Component c in o.components.Where(c => !(c is Transform)))
        {
            // Lists public fields and properties, leaving out those declared on Behaviour or any
            // class it derives from, but always keeping enabled; && binds tighter than ||.
            IEnumerable<MemberInfo> members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => (m is FieldInfo || m is PropertyInfo) && !m.DeclaringType.IsAssignableFrom(typeof(Behaviour)) || m.Name == "enabled");
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", members.Select(m => m.Name + " = " + Value(m, c))));
        }
    }

    static string Value(MemberInfo member, object owner)
    {
        object value = member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
        // Any enumerable except a string prints as a bracketed list of its items, so arrays and
        // lists show their contents.
        if (value is System.Collections.IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>()) + "]";
        return value == null ? "null" : value is Delegate ? "(wired)" : value.ToString();
    }
}
