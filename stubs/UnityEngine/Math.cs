// Stand-in for the Unity engine: the vector, rotation and geometry types, with Unity's conventions
// (left-handed, Y up, Z forward; Euler angles applied Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float pX, float pY)
        {
            x = pX;
            y = pY;
        }

        public static implicit operator Vector3(Vector2 pVector) => new Vector3(pVector.x, pVector.y, 0);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float pX, float pY, float pZ)
        {
            x = pX;
            y = pY;
            z = pZ;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(Dot(this, this));

        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length > 1e-5f ? this / length : zero;
            }
        }

        public static Vector3 Cross(Vector3 pA, Vector3 pB) =>
            new Vector3(pA.y * pB.z - pA.z * pB.y, pA.z * pB.x - pA.x * pB.z, pA.x * pB.y - pA.y * pB.x);

        public static float Dot(Vector3 pA, Vector3 pB) => pA.x * pB.x + pA.y * pB.y + pA.z * pB.z;

        public static Vector3 Scale(Vector3 pA, Vector3 pB) => new Vector3(pA.x * pB.x, pA.y * pB.y, pA.z * pB.z);

        /// <summary>
        /// Unity's Vector3 also has == and != with a small tolerance; this stub defines neither.
        /// </summary>
        public static Vector3 operator +(Vector3 pA, Vector3 pB) => new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
        public static Vector3 operator -(Vector3 pA, Vector3 pB) => new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z);
        public static Vector3 operator -(Vector3 pA) => new Vector3(-pA.x, -pA.y, -pA.z);
        public static Vector3 operator *(Vector3 pA, float pD) => new Vector3(pA.x * pD, pA.y * pD, pA.z * pD);
        public static Vector3 operator *(float pD, Vector3 pA) => pA * pD;
        public static Vector3 operator /(Vector3 pA, float pD) => new Vector3(pA.x / pD, pA.y / pD, pA.z / pD);

        public static implicit operator Vector2(Vector3 pVector) => new Vector2(pVector.x, pVector.y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float pX, float pY, float pZ, float pW)
        {
            x = pX;
            y = pY;
            z = pZ;
            w = pW;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Z degrees about Z, then X about X, then Y about Y.</summary>
        public static Quaternion Euler(float pX, float pY, float pZ) =>
            AngleAxis(pY, Vector3.up) * AngleAxis(pX, Vector3.right) * AngleAxis(pZ, Vector3.forward);

        public static Quaternion Inverse(Quaternion pRotation) => new Quaternion(-pRotation.x, -pRotation.y, -pRotation.z, pRotation.w);

        /// <summary>
        /// The rotation whose forward is pForward and whose up lies toward world up. A forward along
        /// the up axis turns the shortest way from world forward instead, as Unity does.
        /// </summary>
        public static Quaternion LookRotation(Vector3 pForward)
        {
            Vector3 forward = pForward.normalized;
            Vector3 right = Vector3.Cross(Vector3.up, forward);
            // A zero pForward also ends up here, with a zero axis, and returns (0, 0, 0, 0.71);
            // Unity instead logs a message and returns identity.
            if (right.magnitude < 1e-5f)
            {
                float angle = MathF.Acos(Math.Clamp(forward.z, -1f, 1f)) * 180f / MathF.PI;
                return AngleAxis(angle, Vector3.Cross(Vector3.forward, forward).normalized);
            }
            right = right.normalized;
            Vector3 up = Vector3.Cross(forward, right);
            // Columns right, up, forward of a rotation matrix, turned into a quaternion.
            float trace = right.x + up.y + forward.z;
            if (trace > 0)
            {
                float s = MathF.Sqrt(trace + 1) * 2;
                return new Quaternion((up.z - forward.y) / s, (forward.x - right.z) / s, (right.y - up.x) / s, s / 4);
            }
            if (right.x > up.y && right.x > forward.z)
            {
                float s = MathF.Sqrt(1 + right.x - up.y - forward.z) * 2;
                return new Quaternion(s / 4, (up.x + right.y) / s, (forward.x + right.z) / s, (up.z - forward.y) / s);
            }
            if (up.y > forward.z)
            {
                float s = MathF.Sqrt(1 + up.y - right.x - forward.z) * 2;
                return new Quaternion((up.x + right.y) / s, s / 4, (forward.y + up.z) / s, (forward.x - right.z) / s);
            }
            float t = MathF.Sqrt(1 + forward.z - right.x - up.y) * 2;
            return new Quaternion((forward.x + right.z) / t, (forward.y + up.z) / t, t / 4, (right.y - up.x) / t);
        }

        public static Quaternion operator *(Quaternion pA, Quaternion pB) => new Quaternion(
            pA.w * pB.x + pA.x * pB.w + pA.y * pB.z - pA.z * pB.y,
            pA.w * pB.y + pA.y * pB.w + pA.z * pB.x - pA.x * pB.z,
            pA.w * pB.z + pA.z * pB.w + pA.x * pB.y - pA.y * pB.x,
            pA.w * pB.w - pA.x * pB.x - pA.y * pB.y - pA.z * pB.z);

        public static Vector3 operator *(Quaternion pRotation, Vector3 pPoint)
        {
            Vector3 axis = new Vector3(pRotation.x, pRotation.y, pRotation.z);
            Vector3 t = 2 * Vector3.Cross(axis, pPoint);
            return pPoint + pRotation.w * t + Vector3.Cross(axis, t);
        }

        /// <summary>
        /// Unity's AngleAxis is public; here it is private and uses pAxis as given, so the result
        /// is a unit rotation only for a unit axis.
        /// </summary>
        private static Quaternion AngleAxis(float pDegrees, Vector3 pAxis)
        {
            float half = pDegrees * MathF.PI / 360f;
            Vector3 axis = pAxis * MathF.Sin(half);
            return new Quaternion(axis.x, axis.y, axis.z, MathF.Cos(half));
        }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public void SetNormalAndPosition(Vector3 pNormal, Vector3 pPoint)
        {
            normal = pNormal.normalized;
            distance = -Vector3.Dot(normal, pPoint);
        }

        /// <summary>True on the side that the normal points to.</summary>
        public bool GetSide(Vector3 pPoint) => GetDistanceToPoint(pPoint) > 0;

        public float GetDistanceToPoint(Vector3 pPoint) => Vector3.Dot(normal, pPoint) + distance;
    }

    /// <summary>Holds the translation, rotation and scale that it was made from.</summary>
    public struct Matrix4x4
    {
        public Vector3 translation;
        public Quaternion rotation;
        public Vector3 scale;

        /// <summary>
        /// Unity's TRS computes the sixteen matrix elements; this one only stores its inputs and
        /// offers no products with points or matrices.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 pPosition, Quaternion pRotation, Vector3 pScale) =>
            new Matrix4x4 { translation = pPosition, rotation = pRotation, scale = pScale };
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float pR, float pG, float pB, float pA = 1)
        {
            r = pR;
            g = pG;
            b = pB;
            a = pA;
        }

        public static Color red => new Color(1, 0, 0);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 pOrigin, Vector3 pDirection)
        {
            origin = pOrigin;
            direction = pDirection.normalized;
        }
    }

    /// <summary>
    /// Unity's RaycastHit also carries normal, collider and more; this one has only these three
    /// fields.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Transform transform;
    }
}
