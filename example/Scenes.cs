using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as Unity would load them: each object with the name that the scripts look up, and the
/// components and fields that they need. Engine scenes are data; these are their plainest form.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "AllDemo": break;
            case "Image": Image(); break;
            default: Debug.LogError("Scene '" + name + "' couldn't be loaded"); break;
        }
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(GameObject o, Action<T> set = null) where T : Component, new()
    {
        T c = o.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>The OnClick handler that a scene wires to an NGUI button.</summary>
    public class OnClickWiring : MonoBehaviour
    {
        public Action handler;
        void OnClick() { handler(); }
    }

    static void Wire(GameObject button, Action handler) { Add<OnClickWiring>(button, w => w.handler = handler); }

    static GameObject Camera()
    {
        GameObject camera = Obj("MainCamera");
        Add<VoidARMain>(camera);
        return camera;
    }

    static GameObject Button(string name)
    {
        GameObject button = Obj(name);
        Add<Button>(button);
        return button;
    }

    /// <summary>A marker with its quad and its model.</summary>
    static GameObject Marker(string image, GameObject model)
    {
        GameObject marker = Obj("Marker_" + image);
        Obj("MarkerQuad", marker);
        model.transform.parent = marker.transform;
        Add<Marker>(marker, m => { m.imageFilePath = image; m.model = model; });
        return marker;
    }

    static void Image()
    {
        Add<ImageUI>(Camera());
        Button("Exit");
        Marker("1yuan.jpg", Obj("Cube"));
    }
}
