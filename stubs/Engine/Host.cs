// Stand-in for the game engine's player loop: the life cycle of the scripts (by reflection, as the
// engine does), coroutines, Destroy, Instantiate with the whole hierarchy, time and key input.
// A host program (example/, tests/) builds the scene and calls Step or Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static Assembly gameAssembly;

        /// <summary>Unscaled seconds of one frame.</summary>
        public static float FrameTime = 0.02f;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                foreach (GameObject go in objects.ToArray())
                    if (go.InScene)
                        yield return go;
            }
        }

        internal static string GameVersion => gameAssembly?.GetName().Version?.ToString(3) ?? "1.0.0";
        internal static string GameName => gameAssembly?.GetName().Name ?? "game";

        internal static void NoteGameAssembly(Type type)
        {
            if (gameAssembly == null && type.Assembly != typeof(Host).Assembly)
                gameAssembly = type.Assembly;
        }

        /// <summary>Loads a scene built under this root, which was marked as a prefab while it was built
        /// so that nothing ran: now Awake and OnEnable run, as when the engine loads a scene.</summary>
        public static void Load(GameObject root)
        {
            root.isPrefab = false;
            if (root.activeInHierarchy)
                ChangeActivation(root, true);
        }

        /// <summary>Runs the frames of that many unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += FrameTime)
                Step();
        }

        /// <summary>One frame: Start, FixedUpdate, Update (with the host's input event, a tap or a contact,
        /// where it gives one), coroutines, tweens, then the destroyed objects go.</summary>
        public static void Step(Action inputEvent = null)
        {
            // Every frame here lasts exactly FrameTime, while Unity's frame times vary.
            Time.Advance(FrameTime);
            Input.BeginFrame();
            Action[] actions = later.ToArray();
            later.Clear();
            foreach (Action action in actions)
                Guard(action);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    if (Invoke(b, "Start", new object[0]) is IEnumerator routine)
                        b.StartCoroutine(routine);
                }
            // FixedUpdate runs exactly once per frame here, with the frame's deltaTime. Unity runs
            // it zero or more times per frame at a fixed step and reports fixedDeltaTime inside
            // it.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b))
                    Invoke(b, "FixedUpdate", new object[0]);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b))
                    Invoke(b, "Update", new object[0]);
            // A contact sent here arrives after Update. In Unity, collision messages come in the
            // physics step, before that frame's Update.
            if (inputEvent != null)
                Guard(inputEvent);
            foreach (MonoBehaviour b in behaviours.ToArray())
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (c.Ready && b.gameObject.activeInHierarchy)
                        c.Step();
            DG.Tweening.DOTween.Advance(Time.deltaTime, FrameTime);
            Object[] dying = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in dying)
                DestroyNow(o);
            Input.EndFrame();
        }

        /// <summary>Destroys every object and forgets time, input and queued work (a new start of the program).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            later.Clear();
            DG.Tweening.DOTween.KillAll();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            Time.Reset();
            Input.Reset();
            QuitRequested = false;
        }

        internal static void Later(Action action) => later.Add(action);

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy;

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Calls a script's own method by name (also private, protected or inherited); null when it has none.</summary>
        internal static object Invoke(MonoBehaviour b, string name, object[] args)
        {
            var key = (b.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == args.Length)
                            method = m;
                methods[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Invoke(b, "Awake", new object[0]);
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                Invoke(b, "OnEnable", new object[0]);
        }

        static void Deactivate(MonoBehaviour b)
        {
            b.StopAllCoroutines();
            if (b.awoken && b.enabled)
                Invoke(b, "OnDisable", new object[0]);
        }

        internal static void ChangeActivation(GameObject go, bool on)
        {
            if (!go.activeSelf && on)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (on)
                        Activate(b);
                    else
                        Deactivate(b);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    ChangeActivation(child.gameObject, on);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed)
                return;
            if (o is Component component)
            {
                if (component is MonoBehaviour b)
                    DestroyBehaviour(b);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            var go = (GameObject)o;
            bool live = go.InScene && go.activeInHierarchy;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour b)
                {
                    if (live)
                        Deactivate(b);
                    DestroyBehaviour(b);
                }
                c.destroyed = true;
            }
            go.transform.parent = null;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyBehaviour(MonoBehaviour b)
        {
            b.StopAllCoroutines();
            if (b.awoken && b.gameObject.InScene)
                Invoke(b, "OnDestroy", new object[0]);
            behaviours.Remove(b);
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.parent = parent;
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (rotation.HasValue)
                copy.transform.rotation = rotation.Value;
            if (copy.InScene && copy.activeInHierarchy)
                ChangeActivation(copy, true);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                if (component is MonoBehaviour b)
                    behaviours.Add(b);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        // Serialized fields, as the engine copies them: a script's public or [SerializeField] fields,
        // every field of the engine's own components; references into the original go to the copy.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = t.Assembly == typeof(Host).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (serialized && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
                }
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }

        /// <summary>
        /// Only arrays are copied with their elements remapped. A List or a nested serializable
        /// object ends up shared by original and copy, whereas Unity's Instantiate gives the copy
        /// its own.
        /// </summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o && map.TryGetValue(o, out object mapped))
                return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
            unscaledTime += frame;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>Host side: the key goes down; GetKeyDown is true in the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);
        /// <summary>Host side: the key goes up; GetKeyUp is true in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => released.Add(key);

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            up.UnionWith(released);
            pressed.Clear();
            released.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            released.Clear();
            EndFrame();
        }
    }

    /// <summary>
    /// Members count up from None as 0 here, so their numeric values differ from Unity's KeyCode,
    /// where Space is 32 and A is 97.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }
}
