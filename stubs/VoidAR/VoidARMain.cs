// Stand-in for VoidAR's camera component (on MainCamera): each frame it tells every Marker whether its
// image is in the camera's view and hands it the pose, and it keeps the cloud key pair.
using UnityEngine;

public class VoidARMain : MonoBehaviour
{
    public bool tracking;
    public string cloudKey, cloudSecret;

    /// <summary>"0" as the key clears the pair.</summary>
    public void setCloudKey(string key, string secret)
    {
        cloudKey = key == "0" ? null : key;
        cloudSecret = key == "0" ? null : secret;
    }

    void Update()
    {
        foreach (Marker marker in (Marker[])FindObjectsOfType(typeof(Marker)))
        {
            bool found = VoidAR.GetInstance().view.TryGetValue(marker.imageFilePath, out Vector3 position);
            marker.UpdateState(found);
            if (!found) continue;
            Matrix4x4 pose = new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1, m03 = position.x, m13 = position.y, m23 = position.z };
            marker.setMatrix(pose);
        }
    }
}
