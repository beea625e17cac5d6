// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): only the members that the scripts call, enough to run them outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
    public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return o is Object other && this == other; }
    public override int GetHashCode() { return base.GetHashCode(); }
    public override string ToString() { return name; }

    /// <summary>
    /// Only a GameObject can be cloned here, and a component throws InvalidCastException. Unity
    /// clones the component's GameObject and returns the copied component.
    /// </summary>
    public static Object Instantiate(Object original)
    {
        return ((GameObject)original).Clone(null);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = (GameObject)Instantiate(original);
        copy.transform.localPosition = position;
        copy.transform.localRotation = rotation;
        return copy;
    }

    /// <summary>A GameObject goes with its children and components; a component leaves its object.</summary>
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        // Destruction happens at once here, while Unity's Destroy waits until the end of the
        // current frame.
        if (obj is GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (Component c in go.components.ToArray()) Destroy(c);
            go.transform.parent = null;
            Engine.objects.Remove(go);
        }
        else if (obj is Component c)
        {
            if (c is MonoBehaviour mb && mb.awake)
            {
                if (c.gameObject.activeInHierarchy && mb.enabled) Engine.Call(c, "OnDisable");
                Engine.Call(c, "OnDestroy");
            }
            Engine.StopCoroutines(c);
            c.gameObject.components.Remove(c);
        }
        obj.destroyed = true;
    }

    public static Object[] FindObjectsOfType(Type type)
    {
        Object[] found = Engine.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        Array result = Array.CreateInstance(type, found.Length);
        Array.Copy(found, result, found.Length);
        return (Object[])result;
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        return (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public readonly Transform transform;
    public GameObject gameObject { get { return this; } }

    public GameObject(string name) : this(name, true) { }

    /// <summary>An asset (a prefab, a bundle's main asset) is no part of the scene until it is instantiated.</summary>
    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        if (inScene) Engine.objects.Add(this);
    }

    internal static GameObject CreateAsset(string name) { return new GameObject(name, false); }

    public bool activeInHierarchy
    {
        get { return activeSelf && !destroyed && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public static GameObject Find(string name)
    {
        // Only an exact name matches; Unity's GameObject.Find also takes a path with slashes.
        return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        List<GameObject> before = Hierarchy().Where(o => o.activeInHierarchy).ToList();
        activeSelf = value;
        foreach (GameObject o in Hierarchy().ToList())
        {
            if (value && o.activeInHierarchy) o.Activated();
            else if (!value && before.Contains(o))
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().Where(mb => mb.awake).ToArray())
                {
                    Engine.StopCoroutines(mb);
                    if (mb.enabled) Engine.Call(mb, "OnDisable");
                }
        }
    }

    internal IEnumerable<GameObject> Hierarchy()
    {
        return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));
    }

    internal void Activated()
    {
        foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray()) mb.Wake();
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

    public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

    public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

    public Component AddComponent(Type type)
    {
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        if (activeInHierarchy && c is MonoBehaviour mb) mb.Wake();
        return c;
    }

    public void SendMessage(string methodName) { SendMessage(methodName, null); }

    public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
        bool received = false;
        foreach (Component c in components.ToArray())
            received |= value == null ? Engine.Call(c, methodName) : Engine.Call(c, methodName, value);
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    internal GameObject Clone(Transform parent)
    {
        GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""), false) { tag = tag, activeSelf = activeSelf };
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localRotation = transform.localRotation;
        copy.transform.localScale = transform.localScale;
        copy.transform.parent = parent;
        foreach (Component c in components.Where(c => !(c is Transform)))
        {
            Component field = c.Copy();
            field.gameObject = copy;
            copy.components.Add(field);
        }
        foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
        if (parent == null)
        {
            Engine.objects.AddRange(copy.Hierarchy());
            foreach (GameObject o in copy.Hierarchy().ToList()) if (o.activeInHierarchy) o.Activated();
        }
        return copy;
    }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    public override string ToString() { return gameObject.name + " (" + GetType().Name + ")"; }
    internal Component Copy()
    {
        // MemberwiseClone copies every field, private ones too, and shares lists and arrays with
        // the original. Unity's Instantiate copies serialized fields and gives the copy its own
        // lists.
        Component c = (Component)MemberwiseClone();
        if (c is MonoBehaviour mb) mb.awake = mb.started = false;
        return c;
    }
}

public class Behaviour : Component
{
    /// <summary>
    /// This is a plain field here, so setting it calls no OnEnable or OnDisable, as Unity's enabled
    /// property does.
    /// </summary>
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awake, started;

    internal void Wake()
    {
        if (Engine.loading) return;
        if (!awake) { awake = true; Engine.Call(this, "Awake"); }
        if (enabled && gameObject.activeInHierarchy) Engine.Call(this, "OnEnable");
    }

    public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

    public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
}

public class Coroutine { }
