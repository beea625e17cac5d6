using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A scene loaded by the example's host, driven by its commands; Log holds what it printed.</summary>
public class Scene
{
    readonly Host host = new Host();
    readonly StringWriter log = new StringWriter();

    public Scene(string name)
    {
        Console.SetOut(log);
        Engine.quit = false;
        VoidAR.GetInstance().reset();
        VoidAR.GetInstance().view.Clear();
        Run("load " + name);
    }

    public string Log { get { return log.ToString(); } }

    public Scene Run(params string[] commands)
    {
        foreach (string command in commands) host.Run(command);
        return this;
    }

    public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
}
