// Stand-in for the Unity engine's math and physics (not the engine): vectors, rotations, camera
// rays and raycasts against box colliders, worked out with System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => ((N.Vector3)this).Length();
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
        public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => ((N.Vector3)this).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");

        // Turns current toward target by at most maxRadiansDelta, and its length toward target's
        // by at most maxMagnitudeDelta.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            N.Vector3 a = current.normalized, b = target.normalized;
            float angle = MathF.Acos(Math.Clamp(N.Vector3.Dot(a, b), -1, 1));
            N.Vector3 axis = N.Vector3.Cross(a, b);
            if (axis.LengthSquared() < 1e-12f) axis = N.Vector3.Cross(a, MathF.Abs(a.Y) < 0.9f ? N.Vector3.UnitY : N.Vector3.UnitX);
            var turn = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), MathF.Min(angle, maxRadiansDelta));
            float d = target.magnitude - current.magnitude;
            return N.Vector3.Transform(a, turn) * (current.magnitude + Math.Clamp(d, -maxMagnitudeDelta, maxMagnitudeDelta));
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        const float Rad = MathF.PI / 180;

        public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        public static Quaternion identity => N.Quaternion.Identity;
        public static Quaternion operator *(Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
        public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
        // Rotates z degrees around z, then x around x, then y around y.
        public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad);
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Lerp(a, b, Math.Clamp(t, 0, 1));

        // The rotation whose forward is the given direction and whose up leans to the world's up.
        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 f = forward.normalized, r = N.Vector3.Cross(N.Vector3.UnitY, f);
            if (f == N.Vector3.Zero) return identity;
            r = r.LengthSquared() < 1e-12f ? N.Vector3.UnitX : N.Vector3.Normalize(r);
            N.Vector3 u = N.Vector3.Cross(f, r);
            return N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    // A box collider's box is its object's position and scale.
    public class BoxCollider : Component { }

    public static class Physics
    {
        // The nearest box collider of an active object that the ray meets within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            // Boxes come from position and localScale only, ignoring rotation. A ray starting
            // inside a box hits it at distance 0, while Unity's Physics.Raycast misses colliders
            // that contain the ray's origin.
            hit = default;
            bool found = false;
            foreach (var o in GameObject.all)
            {
                if (!o.activeSelf || o.GetComponent<BoxCollider>() == null) continue;
                Vector3 c = o.transform.position, s = o.transform.localScale;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float half = MathF.Abs(s[i]) / 2, t1 = (c[i] - half - ray.origin[i]) / ray.direction[i], t2 = (c[i] + half - ray.origin[i]) / ray.direction[i];
                    if (float.IsNaN(t1) || float.IsNaN(t2)) continue;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                if (near > far) continue;
                maxDistance = near;
                hit = new RaycastHit { point = ray.origin + ray.direction * near, transform = o.transform };
                found = true;
            }
            return found;
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Returns the first camera on any active object; Unity's Camera.main returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var o in GameObject.all) if (o.activeSelf && o.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        // A ray from the camera through a screen point; fieldOfView is the vertical angle.
        public Ray ScreenPointToRay(Vector3 p)
        {
            // The ray starts at the camera's position, and the screen is fixed at 1280 by 720;
            // Unity's ray starts on the near clip plane and uses the camera's pixel rect.
            float t = MathF.Tan(fieldOfView * MathF.PI / 360);
            var d = new Vector3((2 * p.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }
}
