// Stand-in for Unity, written for this project: vectors, rotations (degrees, Euler order Z, X, Y, as Unity),
// colours and curves, carried by System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 N => new N.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public float sqrMagnitude => Dot(this, this);
        public float magnitude => (float)System.Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 ClampMagnitude(Vector3 v, float maxLength) => v.magnitude > maxLength ? v.normalized * maxLength : v;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        internal Quaternion(N.Quaternion q) { this.q = q; }

        internal static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        internal static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));

        const float Rad = (float)System.Math.PI / 180f;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.N), angle * Rad));

        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.sqrMagnitude < 1e-10f)
                return identity;
            N.Vector3 z = N.Vector3.Normalize(forward.N);
            N.Vector3 x = N.Vector3.Cross(upwards.N, z);
            x = x.LengthSquared() < 1e-10f ? N.Vector3.UnitX : N.Vector3.Normalize(x);
            N.Vector3 y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(
                new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1))));
        }

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)));

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = 2f * (float)System.Math.Acos(System.Math.Min(1f, System.Math.Abs(N.Quaternion.Dot(from.q, to.q)))) / Rad;
            if (angle < 1e-4f)
                return to;
            return new Quaternion(N.Quaternion.Slerp(from.q, to.q, System.Math.Min(1f, maxDegreesDelta / angle)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.N, r.q));

        // Angles in 0..360 such that Euler(eulerAngles) gives this rotation back.
        public Vector3 eulerAngles
        {
            get
            {
                N.Quaternion n = N.Quaternion.Normalize(q);
                double sx = System.Math.Clamp(2 * (n.W * n.X - n.Y * n.Z), -1, 1);
                double x = System.Math.Asin(sx);
                double y = System.Math.Atan2(2 * (n.X * n.Z + n.W * n.Y), 1 - 2 * (n.X * n.X + n.Y * n.Y));
                double z = System.Math.Atan2(2 * (n.X * n.Y + n.W * n.Z), 1 - 2 * (n.X * n.X + n.Z * n.Z));
                return new Vector3(Wrap(x), Wrap(y), Wrap(z));
            }
        }

        static float Wrap(double radians) => (float)((radians / Rad % 360 + 360) % 360);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Cos(float f) => (float)System.Math.Cos(f);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1, so every run gives the same sequence; Unity's generator starts from a
        /// different seed each run.
        /// </summary>
        static readonly System.Random random = new System.Random(1);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static float value => (float)random.NextDouble();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    // A straight line from (timeStart, valueStart) to (timeEnd, valueEnd), held flat outside it.
    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

        /// <summary>
        /// The stub holds only a two-point straight line; Unity's curves hold any number of keys
        /// with tangents, and its Linear gives the same straight line between its two keys.
        /// </summary>
        public float Evaluate(float time) => Mathf.Lerp(valueStart, valueEnd, (time - timeStart) / (timeEnd - timeStart));
    }
}
