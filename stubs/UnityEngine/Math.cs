// Stand-in for the Unity engine: vectors, rotations, colours, Mathf and Random, with the members and
// conversions the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public float magnitude => MathF.Sqrt(x * x + y * y);

        /// <summary>
        /// Only an exact zero length gives zero here; Unity's normalized also gives zero for
        /// lengths up to 1e-5.
        /// </summary>
        public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).magnitude;
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 delta = target - current;
            float distance = delta.magnitude;
            return distance <= maxDistanceDelta ? target : current + delta * (maxDistanceDelta / distance);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        /// <summary>
        /// As with Vector2, only an exact zero length gives a zero vector, where Unity uses a 1e-5
        /// threshold.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : new Vector3();

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(y, new Vector3(0, 1, 0)) * Axis(x, new Vector3(1, 0, 0)) * Axis(z, new Vector3(0, 0, 1));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

        // Angles in 0..360, read back from the rotation matrix of the z, x, y order.
        internal Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(-2.0 * (y * z - w * x), -1, 1))),
            Degrees(Math.Atan2(2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y))),
            Degrees(Math.Atan2(2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z))));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        private static Quaternion Axis(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360;
            Vector3 v = axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        private static float Degrees(double radians)
        {
            // The angle is rounded to three decimals before it is wrapped into 0..360; Unity's
            // eulerAngles does no such rounding.
            return (float)((Math.Round(radians * 180 / Math.PI, 3) % 360 + 360) % 360);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Sin(float f) => MathF.Sin(f);

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so maxInclusive is never returned; Unity's float Range can
            // return it.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
