// Stand-in for Unity's Transform and math types (left-handed, column vectors), with
// System.Numerics doing the arithmetic.
using System;
using System.Collections.Generic;
using Num = System.Numerics;

namespace UnityEngine;

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    Transform mParent;
    public Vector3 localPosition = Vector3.zero;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    /// <summary>
    /// Only the local values are kept, so the world pose moves with the new parent. Unity's parent
    /// setter instead adjusts the local values to keep the world position.
    /// </summary>
    public Transform parent
    {
        get { return mParent; }
        set
        {
            mParent?.children.Remove(this);
            mParent = value;
            value?.children.Add(this);
        }
    }

    /// <summary>
    /// Unlike Unity's Transform, position can only be read here; it has no setter.
    /// </summary>
    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
    }

    public Quaternion rotation
    {
        get { return parent == null ? localRotation : parent.rotation * localRotation; }
        set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
    }

    public Vector3 lossyScale
    {
        get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
    }

    /// <summary>A direct child by name, inactive ones too.</summary>
    public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }

    /// <summary>
    /// relativeTo is ignored, and the turn is always made in world axes. That matches Unity's
    /// Space.World, while Unity's Space.Self turns about the object's own axes.
    /// </summary>
    public void Rotate(Vector3 eulers, Space relativeTo)
    {
        rotation = Quaternion.Euler(eulers) * rotation;
    }
}

public enum Space { World, Self }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
    internal Num.Vector3 N { get { return new Num.Vector3(x, y, z); } }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 down { get { return new Vector3(0, -1, 0); } }

    /// <summary>
    /// A zero vector gives NaN here, as System.Numerics divides by its length. Unity's Normalize
    /// returns zero for vectors shorter than 1e-5.
    /// </summary>
    public static Vector3 Normalize(Vector3 v) { return new Vector3(Num.Vector3.Normalize(v.N)); }
    public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(Num.Vector3.Cross(a.N, b.N)); }
    public static float Dot(Vector3 a, Vector3 b) { return Num.Vector3.Dot(a.N, b.N); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.N * b.N); }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.N + b.N); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.N - b.N); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.N * d); }
    public override string ToString() { return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", x, y, z); }
}

public struct Vector4
{
    public float x, y, z, w;
    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public float magnitude { get { return new Num.Vector4(x, y, z, w).Length(); } }
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    Quaternion(Num.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
    Num.Quaternion N { get { return new Num.Quaternion(x, y, z, w); } }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    /// <summary>Rotates z first, then x, then y, as Unity does; in degrees.</summary>
    public static Quaternion Euler(Vector3 e)
    {
        const float rad = MathF.PI / 180;
        return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(e.y * rad, e.x * rad, e.z * rad));
    }

    /// <summary>The rotation whose z axis is forward and whose y axis is as near up as it can be.</summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        Num.Vector3 z = Num.Vector3.Normalize(forward.N);
        Num.Vector3 x = Num.Vector3.Normalize(Num.Vector3.Cross(upwards.N, z));
        Num.Vector3 y = Num.Vector3.Cross(z, x);
        return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(
            x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(Num.Quaternion.Inverse(q.N)); }
    public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.N * b.N); }
    public static Vector3 operator *(Quaternion q, Vector3 v) { return new Vector3(Num.Vector3.Transform(v.N, q.N)); }
    public override string ToString() { return string.Format("({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", x, y, z, w); }
}

/// <summary>Fields mRC: row R, column C.</summary>
public struct Matrix4x4
{
    public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

    public void SetRow(int row, Vector4 v)
    {
        switch (row)
        {
            case 0: m00 = v.x; m01 = v.y; m02 = v.z; m03 = v.w; break;
            case 1: m10 = v.x; m11 = v.y; m12 = v.z; m13 = v.w; break;
            case 2: m20 = v.x; m21 = v.y; m22 = v.z; m23 = v.w; break;
            case 3: m30 = v.x; m31 = v.y; m32 = v.z; m33 = v.w; break;
            default: throw new IndexOutOfRangeException("Invalid row index!");
        }
    }
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color red { get { return new Color(1, 0, 0, 1); } }
    public static Color green { get { return new Color(0, 1, 0, 1); } }
    public static Color blue { get { return new Color(0, 0, 1, 1); } }
    public override string ToString() { return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
}
