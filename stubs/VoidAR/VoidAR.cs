// Stand-in for the VoidAR AR SDK, whose camera and tracker are a device: the targets are kept by image
// url, and the camera's view is what the host says it sees (view: image name -> position).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class VoidAR
{
    public class Image2ImageTarget
    {
        public string imageUrl;
        public bool isMarkerLocal;
        public GameObject ImageTarget;
        public byte[] imagedata;
    }

    static VoidAR instance;
    readonly Dictionary<string, Image2ImageTarget> targets = new Dictionary<string, Image2ImageTarget>();
    public readonly Dictionary<string, Vector3> view = new Dictionary<string, Vector3>();

    public static VoidAR GetInstance() { return instance ?? (instance = new VoidAR()); }

    public bool isMarkerExist(string imageUrl) { return targets.ContainsKey(imageUrl); }

    public void addTargets(List<Image2ImageTarget> list)
    {
        foreach (Image2ImageTarget target in list) targets[target.imageUrl] = target;
    }

    public void removeTarget(string imageUrl)
    {
        if (targets.Remove(imageUrl, out Image2ImageTarget target)) Object.Destroy(target.ImageTarget);
    }

    public void reset()
    {
        foreach (string imageUrl in targets.Keys.ToList()) removeTarget(imageUrl);
    }

    /// <summary>0: no target in view; 1: one is, not tracking; 2: one is, tracking.</summary>
    public int getTrackStatus()
    {
        if (!targets.Keys.Any(view.ContainsKey)) return 0;
        return Object.FindObjectOfType<VoidARMain>().tracking ? 2 : 1;
    }

    /// <summary>Adds the image in view as a target, writes its name into data and the number of targets into pcount.</summary>
    public void addCurrentShapeImageTarget(ref int pcount, byte[] data, int isTracking)
    {
        string name = view.Keys.FirstOrDefault();
        if (name != null)
        {
            targets[name] = new Image2ImageTarget { imageUrl = name, isMarkerLocal = true };
            Encoding.UTF8.GetBytes(name, 0, name.Length, data, 0);
        }
        pcount = targets.Count;
    }
}
