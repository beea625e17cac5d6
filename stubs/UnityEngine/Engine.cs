// Stand-in for the Unity player: the frame loop, messages by name, coroutines, Invoke, scene loading,
// and the static services the scripts use (Application, Time, Input, Screen, Debug, Random).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>What the host drives: it builds scenes (sceneBuilder), runs frames and gives input.</summary>
public static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, Func<bool> ready)> coroutines = new();
    static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new();
    internal static string pendingLevel;
    internal static bool loading;
    public static Action<string> sceneBuilder = name => { };
    public static bool quit;
    static int frameCount;

    /// <summary>Calls a message by name on a component, private methods too; false where it has none.</summary>
    internal static bool Call(Component c, string method, params object[] args)
    {
        MethodInfo m = null;
        for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null) return false;
        object result;
        try { result = m.Invoke(c, args); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return true; }
        if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
        return true;
    }

    public static void LoadLevel(string name)
    {
        foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(o);
        coroutines.Clear();
        invokes.Clear();
        Application.loadedLevelName = name;
        loading = true;
        sceneBuilder(name);
        loading = false;
        foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList()) o.Activated();
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        frameCount++;
        foreach (MonoBehaviour mb in Live().Where(mb => !mb.started).ToList())
            if (IsLive(mb))
            {
                mb.started = true;
                Call(mb, "Start");
            }
        foreach (string message in new[] { "Update", "OnGUI", "OnRenderObject" })
        {
            foreach (MonoBehaviour mb in Live().ToList()) if (IsLive(mb) && mb.started) Call(mb, message);
            if (message == "Update") RunScheduled();
        }
        Input.touches = new Touch[0];
        if (pendingLevel != null)
        {
            string name = pendingLevel;
            pendingLevel = null;
            LoadLevel(name);
        }
    }

    static IEnumerable<MonoBehaviour> Live()
    {
        return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(IsLive);
    }

    static bool IsLive(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }

    static void RunScheduled()
    {
        foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
        {
            invokes.Remove(invoke);
            if (invoke.owner) Call(invoke.owner, invoke.method);
        }
        foreach (var co in coroutines.ToList())
        {
            if (!co.ready() || !coroutines.Remove(co)) continue;
            Step(co.owner, co.routine);
        }
    }

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        Step(owner, routine);
        return new Coroutine();
    }

    /// <summary>Runs to the next yield and waits on what it yields: a frame, or engine time (a WWW is done when made).</summary>
    static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (!owner || !routine.MoveNext()) return;
        object yielded = routine.Current;
        // Any yielded value other than WaitForSeconds, a WWW included, resumes on the next frame,
        // whereas Unity holds a yielded WWW until its download ends.
        float until = yielded is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        int frame = frameCount;
        Func<bool> ready = () => frameCount > frame && Time.time >= until;
        coroutines.Add((owner, routine, ready));
    }

    internal static void StopCoroutines(Component owner)
    {
        coroutines.RemoveAll(c => c.owner == (object)owner);
    }

    internal static void Invoke(MonoBehaviour owner, string method, float time)
    {
        invokes.Add((owner, method, Time.time + time));
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class Application
{
    public static string loadedLevelName = "";
    public static bool isPlaying = true;
    /// <summary>
    /// Points at a StreamingAssets folder beside the running program, not at Unity's per-platform
    /// location.
    /// </summary>
    public static string streamingAssetsPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

    /// <summary>Loads at the end of the frame, as Unity does.</summary>
    public static void LoadLevel(string name) { Engine.pendingLevel = name; }

    public static void Quit() { Engine.quit = true; }
}

public static class Time
{
    public static float deltaTime;
    internal static float time;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 deltaPosition;
    public int tapCount;
}

public static class Input
{
    /// <summary>This frame's touches; the host sets them, and they last one frame.</summary>
    public static Touch[] touches = new Touch[0];
    public static int touchCount { get { return touches.Length; } }
    public static Touch GetTouch(int index) { return touches[index]; }
}

public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

public static class Screen
{
    /// <summary>
    /// Stays Portrait unless a script sets it, while Unity reports the device's actual orientation.
    /// </summary>
    public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
}

public static class Debug
{
    /// <summary>
    /// Writes to standard output, and the warning and error forms only add a prefix, where Unity
    /// sends each to its log and console with its own severity.
    /// </summary>
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    /// <summary>From min to max, max left out.</summary>
    public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName) { }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }
