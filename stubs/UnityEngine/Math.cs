// Stand-in for the game engine's math types (namespace UnityEngine): vectors, quaternions, Rect,
// Mathf and Random, written from what the scripts call. System.Numerics does the vector math.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static readonly Vector3 forward = new Vector3(0, 0, 1);
        public float magnitude { get { return ((N.Vector3)this).Length(); } }
        public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
        public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return N.Vector3.Add(a, b); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return N.Vector3.Subtract(a, b); }
        public static Vector3 operator *(Vector3 a, float d) { return (N.Vector3)a * d; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static readonly Quaternion identity = N.Quaternion.Identity;
        public static implicit operator N.Quaternion(Quaternion q) { return new N.Quaternion(q.x, q.y, q.z, q.w); }
        public static implicit operator Quaternion(N.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }

        // Degrees, applied z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = (float)(System.Math.PI / 180);
            return N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad);
        }
        public static Quaternion Inverse(Quaternion q) { return N.Quaternion.Inverse(q); }
        public static Vector3 operator *(Quaternion q, Vector3 v) { return N.Vector3.Transform(v, q); }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return N.Quaternion.Multiply(a, b); }

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * new Vector3(0, 1, 0);
                return new Vector3(Degrees(System.Math.Asin(Mathf.Clamp(-f.y, -1, 1))), Degrees(System.Math.Atan2(f.x, f.z)), Degrees(System.Math.Atan2(r.y, u.y)));
            }
        }
        static float Degrees(double radians) { return (float)((radians * 180 / System.Math.PI + 360) % 360); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return System.Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Round(float f) { return (float)System.Math.Round(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }

        // Takes the short way round, so from 350 to 10 it passes through 0.
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            if (delta > 180)
                delta -= 360;
            return a + delta * Clamp(t, 0, 1);
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        /// <summary>
        /// A seed gives System.Random's sequence in this stub, so a seeded run draws other numbers
        /// than Unity, whose generator is its own, would draw for the same seed.
        /// </summary>
        public static void InitState(int seed) { source = new System.Random(seed); }
        // The upper bound is excluded.
        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
    }
}
