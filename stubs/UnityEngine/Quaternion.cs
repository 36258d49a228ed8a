// A stand-in for the Unity engine: its Quaternion, with the rotation maths handed on to System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Quaternion
    {
        private const float Deg2Rad = MathF.PI / 180;
        private readonly Numerics.Quaternion value;

        private Quaternion(Numerics.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity => new(Numerics.Quaternion.Identity);

        // Degrees about z, then x, then y, each wrapped into 0-360.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 forward = this * Vector3.forward;
                return new Vector3(
                    Wrap(MathF.Asin(Math.Clamp(-forward.y, -1, 1))),
                    Wrap(MathF.Atan2(forward.x, forward.z)),
                    Wrap(MathF.Atan2((this * new Vector3(1, 0, 0)).y, (this * Vector3.up).y)));
            }
        }

        public static Quaternion Euler(float x, float y, float z) =>
            new(Numerics.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new(Numerics.Quaternion.CreateFromAxisAngle(Vector3.Normalize(axis).numerics, angle * Deg2Rad));

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        // A zero direction gives identity.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.numerics == Numerics.Vector3.Zero) { return identity; }
            var z = Numerics.Vector3.Normalize(forward.numerics);
            var x = Numerics.Vector3.Normalize(Numerics.Vector3.Cross(upwards.numerics, z));
            var y = Numerics.Vector3.Cross(z, x);
            return new(Numerics.Quaternion.CreateFromRotationMatrix(
                new Numerics.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new(Numerics.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0, 1)));

        public static Quaternion Inverse(Quaternion rotation) => new(Numerics.Quaternion.Inverse(rotation.value));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);

        public static Vector3 operator *(Quaternion rotation, Vector3 point) =>
            new(Numerics.Vector3.Transform(point.numerics, rotation.value));

        private static float Wrap(float radians)
        {
            return (radians / Deg2Rad % 360 + 360) % 360;
        }
    }
}
