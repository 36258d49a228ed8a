// A stand-in for the Unity engine: its Vector3.
namespace UnityEngine
{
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

        internal Vector3(System.Numerics.Vector3 value) : this(value.X, value.Y, value.Z)
        {
        }

        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        internal System.Numerics.Vector3 numerics => new(this.x, this.y, this.z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.numerics + b.numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.numerics - b.numerics);
        public static Vector3 operator *(Vector3 a, float d) => new(a.numerics * d);

        // A vector too short to have a direction gives zero.
        public static Vector3 Normalize(Vector3 value)
        {
            float length = value.numerics.Length();
            return length > 1E-05f ? value * (1 / length) : zero;
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).numerics.Length();

        public override string ToString() => $"({this.x:F2}, {this.y:F2}, {this.z:F2})";
    }
}
