// Stand-in for the Unity engine (not Unity, no Unity code): time, input, screen and quality
// settings, physics, navigation, rendering placeholders and the coroutine yields that the game's
// scripts use. What the host sets (input, frames) comes from Host.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameLength = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { None, Space, Escape, BackQuote }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttonsHeld = new HashSet<int>(), buttonsHeldBefore = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => buttonsHeld.Contains(button);
        public static bool GetMouseButtonDown(int button) => buttonsHeld.Contains(button) && !buttonsHeldBefore.Contains(button);
        /// <summary>
        /// An axis name that was not set this frame gives 0 here, where Unity throws an
        /// ArgumentException for an axis missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>One seeded generator for the whole game.</summary>
    public static class Random
    {
        /// <summary>
        /// Numbers come from System.Random, seeded with 0 until InitState is called, so a given
        /// seed yields a different sequence from Unity's.
        /// </summary>
        static System.Random generator = new System.Random(0);
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Application
    {
        /// <summary>
        /// This is the application's base directory, not Unity's Assets or data folder.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static void Quit() => Host.quitRequested = true;
    }

    public struct Resolution
    {
        public int width, height;
        public override string ToString() => width + " x " + height;
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed list of three sizes, where Unity lists the resolutions the monitor
        /// supports.
        /// </summary>
        public static Resolution[] resolutions => new[] {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 } };
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        internal static int level = 2;
        public static string[] names => new[] { "Zema", "Vidēja", "Augsta", "Visaugstākā" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, names.Length - 1);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main => Host.Live().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { public float alpha = 1f; }
    public class Animator : Behaviour { }
    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public class Material : Object { public Texture mainTexture; }

    public class Renderer : Component
    {
        Material _material;
        /// <summary>Each renderer has its own material, so changing one leaves the others alone.</summary>
        public Material material { get => _material ??= new Material(); set => _material = value; }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    /// <summary>A collider is tested as a sphere of its radius round its position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            Vector3 dir = direction.normalized;
            foreach (GameObject go in Host.Live().ToList())
            {
                Collider c = go.GetComponent<Collider>();
                if (c == null) continue;
                Vector3 oc = c.transform.position - origin;
                // A ray that starts inside a collider does not hit it.
                if (oc.sqrMagnitude <= c.radius * c.radius) continue;
                float along = Vector3.Dot(oc, dir);
                float miss = oc.sqrMagnitude - along * along;
                if (along < 0 || miss > c.radius * c.radius) continue;
                float distance = along - (float)Math.Sqrt(c.radius * c.radius - miss);
                if (distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = origin + dir * distance, distance = distance, collider = c };
                found = true;
            }
            return found;
        }
    }

    /// <summary>
    /// A body that a force and a spin set moving; it slows down each frame and, once slow, settles
    /// with the local axis nearest to world up lying exactly up.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float maxAngularVelocity = 7f;
        public float damping = 0.96f;
        bool sleeping = true;

        public bool IsSleeping() => sleeping;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode is ignored, and every call adds force divided by mass to the velocity at
            // once, where Unity's ForceMode.Force spreads it over the physics step; no gravity is
            // applied either.
            velocity += force / mass;
            sleeping = false;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += torque / mass;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            sleeping = false;
        }

        internal void Step(float dt)
        {
            if (sleeping) return;
            transform.position += velocity * dt;
            float spin = angularVelocity.magnitude;
            if (spin > 0) transform.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            if (dt <= 0) return;
            velocity *= damping;
            angularVelocity *= damping;
            if (velocity.magnitude < 0.05f && angularVelocity.magnitude < 0.05f)
            {
                Vector3[] axes = { transform.right, -transform.right, transform.up, -transform.up, transform.forward, -transform.forward };
                Vector3 nearest = axes.OrderByDescending(a => Vector3.Dot(a, Vector3.up)).First();
                transform.rotation = Quaternion.FromToRotation(nearest, Vector3.up) * transform.rotation;
                velocity = Vector3.zero;
                angularVelocity = Vector3.zero;
                sleeping = true;
            }
        }
    }

    /// <summary>Walks a straight path to its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 _destination;
        public float speed = 3.5f;
        /// <summary>
        /// Never read: the agent walks all the way to the destination, while Unity's agent stops
        /// within this distance.
        /// </summary>
        public float stoppingDistance;
        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public float remainingDistance { get; private set; }
        public Vector3 velocity { get; private set; }

        public Vector3 destination
        {
            get => _destination;
            set
            {
                _destination = value;
                remainingDistance = Vector3.Distance(transform.position, value);
                hasPath = remainingDistance > 0;
            }
        }

        internal void Step(float dt)
        {
            if (!hasPath || !enabled) return;
            Vector3 toGo = _destination - transform.position;
            float step = speed * dt;
            if (toGo.magnitude <= step)
            {
                transform.position = _destination;
                velocity = Vector3.zero;
                remainingDistance = 0;
                hasPath = false;
                return;
            }
            transform.rotation = Quaternion.LookRotation(new Vector3(toGo.x, 0, toGo.z));
            velocity = toGo.normalized * speed;
            transform.position += velocity * dt;
            remainingDistance = toGo.magnitude - step;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal System.Collections.IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done, atEndOfFrame;
        internal int readyFrame;
        internal float readyTime;
        internal Coroutine waitingFor;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }
}
