using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A scene loaded by the example's host, driven by its commands; Log holds what it printed.</summary>
public class Scene
{
    /// <summary>Where the app's server stand-in listens when a test starts it; WWW reaches it as its proxy.</summary>
    public static readonly int serverPort;
    readonly Host host = new Host();
    readonly StringWriter log = new StringWriter();

    static Scene()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        serverPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + serverPort);
    }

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

    public static bool Active(string name) { return Find(name).activeInHierarchy; }

    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
}
