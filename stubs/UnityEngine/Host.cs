// Stand-in for the Unity engine (not Unity, no Unity code): the host's controls and the frame loop.
// The example and the tests use Host; the game's scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingLoad;
        static int loadFrame;
        static bool atEndOfFrame;
        internal static bool building;
        internal static bool quitRequested;

        /// <summary>Frames run since the last reset.</summary>
        public static int frame { get; private set; }
        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool hasQuit => quitRequested;
        /// <summary>The scene last loaded.</summary>
        public static string activeScene { get; private set; }

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Destroys everything and puts time, input and the random generator back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sceneObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            sceneObjects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingScene = null;
            pendingLoad = null;
            building = false;
            quitRequested = false;
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1f;
            QualitySettings.level = 2;
            Random.InitState(0);
            ClearInput();
            Input.buttonsHeldBefore.Clear();
        }

        /// <summary>Loads a scene at once, as the engine does with the first scene.</summary>
        public static void LoadScene(string name)
        {
            Load(name);
        }

        /// <summary>Takes a built object and its children out of the scene, to be copied by Instantiate.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (Transform t in root.AllInHierarchy<Transform>(true))
            {
                t.gameObject.isPrefab = true;
                sceneObjects.Remove(t.gameObject);
            }
            return root;
        }

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        /// <summary>Holds a mouse button at a position for the next frame.</summary>
        public static void HoldMouse(int button, Vector3 position)
        {
            Input.buttonsHeld.Add(button);
            Input.mousePosition = position;
        }

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        public static void AddTouch(Vector2 deltaPosition, TouchPhase phase) =>
            Input.touchList.Add(new Touch { deltaPosition = deltaPosition, phase = phase });

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frameLength);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds or the seconds run out; tells which.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.frameLength);
            for (int i = 0; i < frames && !quitRequested; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts a fixed 0.02 seconds scaled by timeScale, unlike Unity, where
            // deltaTime is the measured frame time.
            Time.deltaTime = Time.frameLength * Time.timeScale;
            Time.time += Time.deltaTime;

            List<GameObject> live = Live().ToList();
            foreach (GameObject go in live)
            {
                // Bodies and agents move once per frame, before any script's Update. Unity moves
                // bodies in fixed physics steps and calls FixedUpdate, which this loop never
                // calls.
                go.GetComponent<Rigidbody>()?.Step(Time.deltaTime);
                go.GetComponent<NavMeshAgent>()?.Step(Time.deltaTime);
            }
            List<MonoBehaviour> running = live.SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(m => m.awoken && m.enabled).ToList();
            foreach (MonoBehaviour mb in running)
                if (!mb.started && Running(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in running)
                if (mb.started && Running(mb)) Call(mb, "Update");
            StepCoroutines();
            foreach (MonoBehaviour mb in running)
                if (mb.started && Running(mb)) Call(mb, "LateUpdate");
            atEndOfFrame = true;
            StepCoroutines();
            atEndOfFrame = false;

            foreach (Object obj in pendingDestroy.ToList()) DestroyNow(obj);
            pendingDestroy.Clear();
            if (pendingScene != null && frame >= loadFrame) Load(pendingScene);

            Input.buttonsHeldBefore.Clear();
            Input.buttonsHeldBefore.UnionWith(Input.buttonsHeld);
            // Input lasts one frame, so a mouse button the host held reads as released on the next
            // frame unless held again, whereas in Unity it stays down until let go.
            ClearInput();
        }

        static void ClearInput()
        {
            Input.keysDown.Clear();
            Input.buttonsHeld.Clear();
            Input.axes.Clear();
            Input.touchList.Clear();
        }

        /// <summary>The scene's objects that are neither destroyed nor inactive.</summary>
        internal static IEnumerable<GameObject> Live() => sceneObjects.Where(g => !g.destroyed && g.activeInHierarchy);
        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        internal static AsyncOperation QueueLoad(string name)
        {
            Builder(name);
            pendingScene = name;
            loadFrame = frame + 1;
            return pendingLoad = new AsyncOperation();
        }

        static Action Builder(string name) =>
            builders.TryGetValue(name, out Action builder) ? builder : throw new ArgumentException("Scene '" + name + "' is not registered with the host.");

        static void Load(string name)
        {
            Action builder = Builder(name);
            AsyncOperation operation = pendingLoad;
            pendingScene = null;
            pendingLoad = null;
            foreach (GameObject go in sceneObjects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            int first = sceneObjects.Count;
            building = true;
            try { builder(); }
            finally { building = false; }
            activeScene = name;
            foreach (GameObject go in sceneObjects.Skip(first).ToList()) WakeComponents(go);
            if (operation != null) operation.isDone = true;
        }

        /// <summary>
        /// Awake, then OnEnable, for each component of the active hierarchy not yet awake; OnEnable
        /// alone for those awake already, when the hierarchy is activated again.
        /// </summary>
        internal static void Wake(GameObject root, bool activated = false)
        {
            if (building) return;
            foreach (Transform t in root.AllInHierarchy<Transform>(false).ToList()) WakeComponents(t.gameObject, activated);
        }

        static void WakeComponents(GameObject go, bool activated = false)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed || !mb.gameObject.activeInHierarchy || (mb.awoken && !activated)) continue;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            bool wasBuilding = building;
            building = true;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.SetParent(parent, true);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, copy.transform);
            if (!source.activeSelf) copy.SetActive(false);
            building = wasBuilding;
            return copy;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                // Only OnDisable is called on destruction, while Unity also calls OnDestroy on
                // scripts that were awoken.
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                go.transform.SetParent(null);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                sceneObjects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, method)] = info;
            }
            if (info == null) return;
            // An exception from a script's method is rethrown and ends the whole frame, while
            // Unity logs it and goes on with the other scripts.
            try { info.Invoke(mb, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (c.atEndOfFrame != atEndOfFrame || frame < c.readyFrame || Time.time < c.readyTime) continue;
                if (c.waitingFor != null && !c.waitingFor.done) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            c.waitingFor = null;
            c.readyTime = 0;
            c.atEndOfFrame = false;
            c.readyFrame = frame + 1;
            if (!c.routine.MoveNext()) { c.done = true; return; }
            switch (c.routine.Current)
            {
                case WaitForSeconds wait:
                    c.readyTime = Time.time + wait.seconds;
                    break;
                case WaitForEndOfFrame _:
                    c.atEndOfFrame = true;
                    if (!atEndOfFrame) c.readyFrame = frame;
                    break;
                case Coroutine inner:
                    c.waitingFor = inner;
                    break;
            }
        }
    }
}
