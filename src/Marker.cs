/*
 * Tracks whether one image marker is detected, shows or hides its model, and places the model from
 * a world matrix. UpdateState turns a per-frame found flag into single OnFind and OnLost events.
 * These events set shared flags on CloudUI and takephoto and forward the event to every
 * FinderInterface component on the model. MyUtils holds the matrix helpers that setMatrix uses to
 * split the matrix into scale, rotation and position.
 */
using System;
using UnityEngine;


public class Marker : MonoBehaviour
{
    /// <summary>
    /// INIT is the state before the first detection, and UpdateState treats it the same as LOST.
    /// </summary>
    private enum EMarkerState {
        INIT,
        FIND,
        LOST
    }

    EMarkerState markerState;

    public GameObject model;
    public string imageFilePath;
    // Use this for initialization
    void Start()
    {
        if (model)
        {
            model.SetActive(false);
        }

        // Start needs a child named MarkerQuad, and the call throws if it is missing. The quad is
        // hidden at runtime.
        GameObject quad = transform.FindChild("MarkerQuad").gameObject;
        quad.SetActive(false);

        markerState = EMarkerState.INIT;
    }

    /// <summary>
    /// Only changes fire events: found while not FIND calls OnFind, and not found while FIND calls
    /// OnLost. For example, found, found, lost gives one OnFind and then one OnLost.
    /// </summary>
    public void UpdateState(bool find)
    {
        if (markerState == EMarkerState.FIND)
        {
            if (find == false)
            {
                OnLost();
            }
        }
        else {
            if (find) {
                OnFind();
            }
        }

        
    }

    public void OnFind()
    {
        markerState = EMarkerState.FIND;
        // Set even when model is null, so picname follows the last detected marker.
        CloudUI.picname = imageFilePath;
        if (model)
        {
            model.SetActive(true);
            // A model tagged monster switches on both the monster and share-photo flags, and any
            // other tag clears both.
            if(model.tag=="monster"){
                CloudUI.ismonster = true;
                takephoto.dirweixinsharephoto = true;
            }
            else{
                CloudUI.ismonster = false;
                takephoto.dirweixinsharephoto = false;
            }
            CloudUI.Loadingdir = false;
            CloudUI.MayDirPlayButtonBefore = true;
            Component[] components = model.GetComponents(typeof(FinderInterface));
            if (components == null)
                return;
            foreach (FinderInterface item in components)
            {
                item.OnFind();
            }
        }
    }

    public void OnLost()
    {
        if (model)
        {
            model.SetActive(false);
            CloudUI.Loadingdir = true;
            Component[] components = model.GetComponents(typeof(FinderInterface));
            if (components == null)
                return;
            foreach (FinderInterface item in components)
            {
                item.OnLost();
            }
        }

        markerState = EMarkerState.LOST;
    }

    public void OnTracking()
    {
        Debug.Log("[Marker]=====OnTracking");
    }

    public void setMatrix(Matrix4x4 worldMatrix)
    {
        if (model)
        {
            model.transform.localScale = MyUtils.GetScale(worldMatrix);
            model.transform.localRotation = MyUtils.GetRotation(worldMatrix);
            model.transform.localPosition = MyUtils.GetPosition(worldMatrix);
        }
    }

}
public static class MyUtils
{
     /// <summary>
     /// Takes column 2 as the forward axis and column 1 as the up axis. LookRotation only uses
     /// their directions, so the scale held in those columns does not change the result.
     /// </summary>
     public static Quaternion GetRotation(this Matrix4x4 matrix)
    {
        Vector3 forward;                          
        forward.x = matrix.m02;
        forward.y = matrix.m12;
        forward.z = matrix.m22;

        Vector3 upwards;
        upwards.x = matrix.m01;
        upwards.y = matrix.m11;
        upwards.z = matrix.m21;

        return Quaternion.LookRotation(forward, upwards);
    }

    /// <summary>
    /// The translation is stored in column 3 of the matrix.
    /// </summary>
    public static Vector3 GetPosition(this Matrix4x4 matrix)
    {

        var x = matrix.m03;
        var y = matrix.m13;
        var z = matrix.m23;

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Each axis scale is the length of one full column, including the bottom row, which is zero
    /// for an affine matrix. Example: column 0 of (2, 0, 0, 0) gives an x scale of 2.
    /// </summary>
    public static Vector3 GetScale(this Matrix4x4 matrix)
    {
        var x = new Vector4(matrix.m00, matrix.m10, matrix.m20, matrix.m30).magnitude;  
        var y = new Vector4(matrix.m01, matrix.m11, matrix.m21, matrix.m31).magnitude;  
        var z = new Vector4(matrix.m02, matrix.m12, matrix.m22, matrix.m32).magnitude;
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Builds an orthonormal basis: back is the unit direction from pos to target, right is up
    /// crossed with back, and newUp is recomputed so all three are perpendicular. The basis vectors
    /// fill the first three columns, and the last column holds their negative dot products with
    /// pos. If up is parallel to target minus pos, the cross product is zero and Normalize returns
    /// a zero vector.
    /// </summary>
    public static Matrix4x4 getLookAtMatrix(Vector3 pos, Vector3 target, Vector3 up)
    {
       Vector3 back = Vector3.Normalize(target - pos);
       Vector3 right = Vector3.Normalize(Vector3.Cross( up, back));
       Vector3 newUp = Vector3.Normalize(Vector3.Cross(back, right));

        Matrix4x4 mat = new Matrix4x4();
        mat.SetRow(0, new Vector4(right.x, newUp.x, back.x, - Vector3.Dot(pos, right)));
        mat.SetRow(1, new Vector4(right.y, newUp.y, back.y, -Vector3.Dot(pos, newUp)));
        mat.SetRow(2, new Vector4(right.z, newUp.z, back.z, -Vector3.Dot(pos, back)));
        mat.SetRow(3, new Vector4(0, 0, 0, 1));
        return mat;
    } 
}
