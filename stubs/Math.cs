// A plain stand-in for the Unity engine: vectors, rotations, Mathf, Random and Color, with only what the scripts call.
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

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);

        public float sqrMagnitude => x * x + y * y;

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            var distance = Mathf.Sqrt(toTarget.sqrMagnitude);
            return distance <= maxDistanceDelta ? target : current + toTarget / distance * maxDistanceDelta;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

        public void Normalize()
        {
            var magnitude = Mathf.Sqrt(x * x + y * y + z * z);
            // Only an exact zero length gives the zero vector here, whereas Unity's Normalize also
            // zeroes vectors shorter than a small epsilon.
            this = magnitude > 0 ? this * (1 / magnitude) : new Vector3();
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };

        internal static Quaternion Inverse(Quaternion rotation) => new Quaternion { q = System.Numerics.Quaternion.Inverse(rotation.q) };

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { q = a.q * b.q };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / System.MathF.PI;
        public const float Deg2Rad = System.MathF.PI / 180;

        public static float Abs(float f) => System.MathF.Abs(f);
        public static float Sin(float f) => System.MathF.Sin(f);
        public static float Cos(float f) => System.MathF.Cos(f);
        public static float Sqrt(float f) => System.MathF.Sqrt(f);
        public static float Atan2(float y, float x) => System.MathF.Atan2(y, x);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself is never returned here, whereas Unity's
        /// float Range can return either end.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

        public static Vector2 insideUnitCircle
        {
            get
            {
                var angle = Range(0, 2 * System.MathF.PI);
                return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * Mathf.Sqrt(Range(0f, 1f));
            }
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
    }
}
