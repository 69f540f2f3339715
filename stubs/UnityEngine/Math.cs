// Stand-in for the Unity engine, not the engine itself: the vectors, quaternions, bounds and math
// helpers that the scripts of src/ call.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        // In the plane: 2D physics leaves z out.
        internal bool Intersects(Bounds other)
        {
            // Unity's Bounds.Intersects is public and also compares z, so boxes that are apart
            // only in z overlap here but not in Unity.
            return System.Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2
                && System.Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2;
        }

        internal bool Contains(Vector2 point) { return Intersects(new Bounds(point, new Vector3(0, 0))); }
    }

    public static class Mathf
    {
        /// <summary>
        /// Runs from 0 up to length and back down as t grows.
        /// </summary>
        public static float PingPong(float t, float length)
        {
            float repeated = t - (float)System.Math.Floor(t / (2 * length)) * 2 * length;
            return length - System.Math.Abs(repeated - length);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The result can equal min but never max, while Unity's float Random.Range can return max
        /// as well.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }
}
