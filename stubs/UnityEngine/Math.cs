// Stand-in for Unity's math types: Vector2, Vector3, Quaternion and Mathf.
using N = System.Numerics;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3();
    public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
    public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) => Distance(a, b) <= d ? b : a + (b - a) * (d / Distance(a, b));
    public override string ToString() => System.FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    Quaternion(N.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
    N.Quaternion q => new N.Quaternion(x, y, z, w);
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
    public static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);
    public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
    public static Quaternion LookRotation(Vector3 f) => Euler(-Mathf.Atan2(f.y, Mathf.Sqrt(f.x * f.x + f.z * f.z)) / Mathf.Deg2Rad, Mathf.Atan2(f.x, f.z) / Mathf.Deg2Rad, 0);
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
    public static Vector3 operator *(Quaternion a, Vector3 v)
    {
        var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
        return new Vector3(r.X, r.Y, r.Z);
    }
    public override string ToString() => System.FormattableString.Invariant($"({x:F5}, {y:F5}, {z:F5}, {w:F5})");
}

public static class Mathf
{
    public const float Deg2Rad = System.MathF.PI / 180;
    public const float Rad2Deg = 180 / System.MathF.PI;
    /// <summary>
    /// System.Math.Clamp throws when min exceeds max; Unity's Mathf.Clamp does not.
    /// </summary>
    public static float Clamp(float v, float min, float max) => System.Math.Clamp(v, min, max);
    public static float Round(float f) => System.MathF.Round(f);
    public static float Atan2(float y, float x) => System.MathF.Atan2(y, x);
    public static float Sqrt(float f) => System.MathF.Sqrt(f);
    public static float Pow(float f, float p) => System.MathF.Pow(f, p);
}
