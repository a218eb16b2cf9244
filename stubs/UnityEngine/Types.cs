// Stand-in for the Unity engine: math, time, input, clicks and the data-only components; nothing is simulated or rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, y, 0) * Axis(x, 0, 0) * Axis(0, 0, z);

        static Quaternion Axis(float x, float y, float z)
        {
            float half = (x + y + z) * MathF.PI / 360, s = MathF.Sin(half);
            return new Quaternion(x != 0 ? s : 0, y != 0 ? s : 0, z != 0 ? s : 0, MathF.Cos(half));
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
            float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Sin(float f) => MathF.Sin(f);
        public static float PingPong(float t, float length) => length - Math.Abs(t - MathF.Floor(t / (2 * length)) * 2 * length - length);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (max - min) * rng.Next((1 << 24) + 1) / (1 << 24);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Mouse0 = 323 }

    public static class Input
    {
        internal static bool down;
        /// <summary>
        /// Keeps the last clicked point between clicks, while Unity updates it every frame to where
        /// the pointer is.
        /// </summary>
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only the left mouse button can read true here; Unity reports every key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down && key == KeyCode.Mouse0;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>One world unit a screen pixel: a screen point is the world point x,y, seen along +z.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// A disabled camera component is found too, while Unity's Camera.main returns only an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 point) =>
            new Ray { origin = new Vector3(point.x, point.y, transform.position.z) };
    }

    /// <summary>A unit box around its transform's position.</summary>
    public class Collider : Behaviour { }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = default;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                var p = c.transform.position;
                // A ray that starts inside a box hits it at distance 0 here, while Unity's Raycast
                // ignores colliders that contain the ray's origin.
                float distance = Math.Max(0, p.z - .5f - ray.origin.z);
                if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && Math.Abs(p.x - ray.origin.x) <= .5f
                    && Math.Abs(p.y - ray.origin.y) <= .5f && p.z + .5f >= ray.origin.z && distance <= maxDistance
                    && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
        /// <summary>
        /// The force goes straight into velocity, unscaled by mass or step time, and nothing moves
        /// the body by its velocity. In Unity, AddForce changes velocity by force over mass during
        /// physics steps.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force;
    }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>There is no sound device: it records the clips it played.</summary>
    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    /// <summary>Keeps its flags; the host attaches what the animation does when a flag changes.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public Action<string, bool> changed;

        public bool GetBool(string name) => flags.TryGetValue(name, out var value) && value;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            flags[name] = value;
            if (was != value) changed?.Invoke(name, value);
        }
    }

    public class LineRenderer : Behaviour
    {
        [SerializeField] Vector3[] positions = new Vector3[0];
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
