// A stand-in for the Unity engine, not Unity itself: vectors, rotations and colours, with Unity's
// conventions (Euler angles in degrees, applied Z, then X, then Y). System.Numerics does the work.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // As in Unity, vectors this close count as equal.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion value;

        private Quaternion(Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z)
        {
            // Yaw, pitch, roll is Y after X after Z, Unity's order.
            return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public Vector3 eulerAngles
        {
            get
            {
                var q = value;
                float x = MathF.Asin(Math.Clamp(2f * (q.W * q.X - q.Y * q.Z), -1f, 1f));
                float y = MathF.Atan2(2f * (q.X * q.Z + q.W * q.Y), 1f - 2f * (q.X * q.X + q.Y * q.Y));
                float z = MathF.Atan2(2f * (q.X * q.Y + q.W * q.Z), 1f - 2f * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        // The rotation whose forward (z) axis points along forward, with no roll.
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward == Vector3.zero)
            {
                return identity;
            }
            var f = forward.normalized;
            return Euler(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0f);
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float dot = Math.Min(Math.Abs(Numerics.Quaternion.Dot(from.value, to.value)), 1f);
            float angle = 2f * MathF.Acos(dot) * Mathf.Rad2Deg;
            if (angle < 1e-3f)
            {
                return to;
            }
            return new Quaternion(Numerics.Quaternion.Slerp(from.value, to.value, Math.Min(1f, maxDegreesDelta / angle)));
        }

        internal Quaternion Then(Quaternion local) => new Quaternion(value * local.value);

        internal Vector3 Rotate(Vector3 v)
        {
            var rotated = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), value);
            return new Vector3(rotated.X, rotated.Y, rotated.Z);
        }

        private static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360f + 360f) % 360f;
    }

    /// <summary>
    /// This stub has only the four fields, with no constructors or named colours such as
    /// Color.white, which Unity provides.
    /// </summary>
    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        /// <summary>
        /// These are internal in this stub, so the game's scripts cannot use them, whereas Unity
        /// makes both constants public.
        /// </summary>
        internal const float Deg2Rad = MathF.PI / 180f;
        internal const float Rad2Deg = 180f / MathF.PI;

        public static float Abs(float f) => Math.Abs(f);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }
}
