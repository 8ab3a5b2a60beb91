// Stand-in for the Unity engine, which is not rebuilt here: Unity's vector and rotation types,
// with the maths handed to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Vector3, this stub declares no == or != operator, so vectors cannot be
    /// compared with them. Unity's operators count vectors within a tiny distance as equal.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 v { get { return new N.Vector3(x, y, z); } }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return v.Length(); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.v + b.v); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.v - b.v); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.v * d); }

        public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.v, b.v); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(N.Vector3.Lerp(a.v, b.v, Math.Clamp(t, 0f, 1f))); }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float left = Distance(current, target);
            return left <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / left);
        }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    /// <summary>
    /// As with Vector3, no == operator is declared here. Unity's Quaternion == counts two rotations
    /// as equal when their dot product is within a small tolerance of 1.
    /// </summary>
    public struct Quaternion
    {
        const float Deg = 180f / MathF.PI;
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
        Quaternion(N.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
        N.Quaternion q { get { return new N.Quaternion(x, y, z, w); } }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Degrees; turns about z, then x, then y, as Unity does.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y / Deg, x / Deg, z / Deg));
        }
        public Vector3 eulerAngles
        {
            get
            {
                float sinX = Math.Clamp(-2 * (y * z - w * x), -1f, 1f);
                if (MathF.Abs(sinX) > 0.9999f)
                    return new Vector3(Wrap(MathF.Asin(sinX)), Wrap(MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z))), 0);
                return new Vector3(Wrap(MathF.Asin(sinX)),
                    Wrap(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                    Wrap(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }
        static float Wrap(float radians)
        {
            float d = radians * Deg % 360f;
            return d < 0 ? d + 360f : d;
        }

        // y up; a zero direction gives identity.
        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.v.LengthSquared() < 1e-10f) return identity;
            N.Vector3 f = N.Vector3.Normalize(forward.v);
            N.Vector3 r = N.Vector3.Cross(upwards.v, f);
            if (r.LengthSquared() < 1e-10f) return Euler(f.Y > 0 ? -90 : 90, 0, 0);
            r = N.Vector3.Normalize(r);
            N.Vector3 u = N.Vector3.Cross(f, r);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
                r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));
        }
        public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(N.Quaternion.Inverse(rotation.q)); }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
        public static Vector3 operator *(Quaternion rotation, Vector3 point) { return new Vector3(N.Vector3.Transform(point.v, rotation.q)); }
    }
}
