// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.AI): a plain
// engine with no rendering and no physics simulation, only the members the game's scripts call.
// EngineHost is the host-facing side: it registers scenes and assets, steps frames, holds keys, clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null || b is null ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, position, rotation);

        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var go = CloneTree(src, parent, map);
            go.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            if (position.HasValue) go.transform.position = position.Value;
            if (rotation.HasValue) go.transform.rotation = rotation.Value;
            EngineHost.AwakenTree(go);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.Attach(parent);
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies what Unity serializes: public and [SerializeField] fields of plain values, objects and lists.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsInitOnly) continue;
                    var ft = f.FieldType;
                    bool list = ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                    // Fields of other classes are skipped, even [Serializable] ones that Unity
                    // copies, so the clone keeps its initializer values; lists of such classes
                    // share their elements with the original, where Unity copies each element.
                    if (!ft.IsValueType && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !list) continue;
                    var v = f.GetValue(from);
                    if (v is IList items && list)
                    {
                        var copy = ft.IsArray ? Array.CreateInstance(ft.GetElementType(), items.Count) : (IList)Activator.CreateInstance(ft);
                        for (int i = 0; i < items.Count; i++)
                            if (ft.IsArray) copy[i] = Map(items[i], map); else copy.Add(Map(items[i], map));
                        v = copy;
                    }
                    f.SetValue(to, Map(v, map));
                }
        }

        static object Map(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out var m) ? m : v;

        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.toDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) EngineHost.DestroyTree(go);
            else if (obj is Component c) { EngineHost.DestroyComponent(c); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static T[] FindObjectsOfType<T>() => EngineHost.live.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, keep, asset;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag not defined in the project
        /// is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            var t = new Transform { gameObject = this };
            components.Add(t);
            EngineHost.Created(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (self == value) return;
            var was = EngineHost.ActiveTree(this);
            self = value;
            if (value) EngineHost.AwakenTree(this);
            else foreach (var go in was) foreach (var b in go.components.OfType<Behaviour>().ToList()) b.SetEnabledState(false);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) EngineHost.Awaken(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public static GameObject Find(string name) => EngineHost.live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            // With no receiver the message is dropped silently here; Unity's SendMessage logs an
            // error by default.
            foreach (var c in components.ToList()) EngineHost.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool onEnabled, started;
        public bool enabled
        {
            get => m_Enabled;
            set { m_Enabled = value; if (gameObject != null && gameObject.activeInHierarchy && awoken) SetEnabledState(value); }
        }
        public bool isActiveAndEnabled => !destroyed && m_Enabled && gameObject.activeInHierarchy;

        internal void SetEnabledState(bool on)
        {
            if (onEnabled == on) return;
            onEnabled = on;
            EngineHost.Send(this, on ? "OnEnable" : "OnDisable");
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// A name that matches no method does nothing when it comes due, as Send finds none; Unity
        /// logs an error.
        /// </summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, at = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.target == (object)this);
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            // The first step runs even on an inactive object; Unity refuses to start a coroutine
            // there and logs an error.
            if (EngineHost.Advance(co)) EngineHost.coroutines.Add(co);
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentT;
        public Transform root => parentT is null ? this : parentT.root;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal void Attach(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            Attach(p);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) is null) return null;
            return t;
        }

        public Vector3 position
        {
            // Parent scale is ignored: a child at local (1, 0, 0) under a parent of scale 2 sits 1
            // unit away, where Unity puts it 2 away; SetParent also leaves localScale as it was.
            get => parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }
        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
    }

    public static class EngineHost
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }

        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<GameObject> building;
        static bool assetMode;
        static int sceneToLoad = -1;

        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<string> clicks = new List<string>();
        public static readonly string[] layers = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }.Concat(new string[26]).ToArray();
        /// <summary>Runs once a frame after the scripts, before destroyed objects and scene loads are processed.</summary>
        public static event Action FrameEnd;
        public static int ActiveScene { get; private set; } = -1;
        public static string ActiveSceneName => ActiveScene < 0 ? null : scenes[ActiveScene].name;

        /// <summary>Sets the scenes of the build, in build index order.</summary>
        public static void SetScenes(params (string name, Action build)[] list)
        {
            scenes.Clear();
            scenes.AddRange(list);
        }
        public static void AddAsset(string path, Object asset) => assets[path] = asset;
        public static GameObject AddPrefab(string path, Func<GameObject> build)
        {
            assetMode = true;
            try { var go = build(); assets[path] = go; return go; } finally { assetMode = false; }
        }
        internal static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;

        /// <summary>Clicks the OnGUI button with this text on the next frame.</summary>
        public static void Click(string text) => clicks.Add(text);
        internal static void LoadScene(int index) => sceneToLoad = index;
        /// <summary>
        /// An unknown name gives -1, so nothing loads and nothing is logged; Unity logs an error
        /// for a scene missing from the build.
        /// </summary>
        internal static void LoadScene(string name) => sceneToLoad = scenes.FindIndex(s => s.name == name);

        internal static void Created(GameObject go)
        {
            if (assetMode) { go.asset = true; return; }
            live.Add(go);
            building?.Add(go);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Here this advances by deltaTime like simulated time; in Unity it follows the real
            // clock.
            Time.realtimeSinceStartup += deltaTime;
            foreach (var b in Running()) if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs once per Step whatever deltaTime is; Unity runs it as often as
            // fixedDeltaTime fits the elapsed time, so a 0.05 s frame gets two or three calls
            // there and one here.
            Phase("FixedUpdate");
            Phase("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (!i.target) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                Send(i.target, i.method);
            }
            foreach (var co in coroutines.ToList())
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (co.resumeAt <= Time.time && !Advance(co)) coroutines.Remove(co);
            Phase("LateUpdate");
            Phase("OnGUI");
            clicks.Clear();
            FrameEnd?.Invoke();
            while (toDestroy.Count > 0)
            {
                var obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                Object.DestroyImmediate(obj);
            }
            if (sceneToLoad >= 0) BuildScene();
        }

        static void Phase(string message)
        {
            foreach (var b in Running()) if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        static List<MonoBehaviour> Running() => live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void BuildScene()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (var go in live.Where(g => g.transform.parent is null && !g.keep).ToList()) DestroyTree(go);
            ActiveScene = index;
            building = new List<GameObject>();
            try { scenes[index].build(); }
            finally
            {
                var built = building;
                building = null;
                foreach (var go in built) if (go.activeInHierarchy) Awaken(go);
            }
        }

        internal static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e) { Report(e); return false; }
            // Every other yield, a nested IEnumerator or Coroutine included, resumes on the next
            // frame here; Unity waits for a nested coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static List<GameObject> ActiveTree(GameObject go)
        {
            var list = new List<GameObject>();
            if (!go.activeInHierarchy) return list;
            list.Add(go);
            foreach (var c in go.transform.children) list.AddRange(ActiveTree(c.gameObject));
            return list;
        }

        internal static void AwakenTree(GameObject go)
        {
            if (building != null || go.asset) return;
            foreach (var g in ActiveTree(go)) Awaken(g);
        }

        internal static void Awaken(GameObject go)
        {
            if (go.asset || building != null && building.Contains(go)) return;
            foreach (var c in go.components.ToList())
            {
                if (c.destroyed || !go.activeInHierarchy) return;
                if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
                if (c is Behaviour b && b.enabled && !c.destroyed) b.SetEnabledState(true);
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.components.ToList()) DestroyComponent(c);
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            go.destroyed = true;
            go.transform.Attach(null);
            live.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Behaviour b) b.SetEnabledState(false);
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == (object)c);
        }

        /// <summary>Calls a script's message method by name, as the engine does, printing what it throws.</summary>
        public static void Send(Component c, string method, params object[] args)
        {
            var key = (c.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            // An IEnumerator Start is only called here, so its body never runs; Unity runs it as a
            // coroutine.
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            if (Debug.unityLogger.logEnabled) Console.Error.WriteLine(e);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        /// <summary>
        /// Read-only 0.02 here, Unity's default; Unity lets scripts change it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Random
    {
        static System.Random rand = new System.Random();
        public static void InitState(int seed) => rand = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rand.Next(min, max);
        public static float Range(float min, float max) => min + (float)rand.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger unityLogger = new Logger();
        public static void Log(object message) { if (unityLogger.logEnabled) Console.WriteLine(message); }
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory here and vanish with the process; Unity saves them to the
        /// platform's preference storage.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { S, W }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => EngineHost.keys.Contains(key);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class GUI
    {
        /// <summary>
        /// True here only for a text queued by EngineHost.Click, once per click, whatever the
        /// rectangle; Unity reacts to a pointer press inside the rectangle.
        /// </summary>
        public static bool Button(Rect position, string text) => EngineHost.clicks.Remove(text);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints here; Unity hands the URL to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    public static class Resources
    {
        public static Object Load(string path) => EngineHost.Load(path);
        public static T Load<T>(string path) where T : Object => EngineHost.Load(path) as T;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public void Normalize() => this = normalized;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            return d.magnitude <= maxDistanceDelta || d.magnitude == 0 ? target : current + d / d.magnitude * maxDistanceDelta;
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        const float Deg = 180f / (float)Math.PI;

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }
        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion Axis(float deg, int i)
            {
                float h = deg / Deg / 2, s = (float)Math.Sin(h);
                return new Quaternion(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0, (float)Math.Cos(h));
            }
            return Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
        }
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

        public Vector3 eulerAngles
        {
            get
            {
                float sx = Math.Clamp(2 * (w * x - y * z), -1f, 1f);
                float ex = (float)Math.Asin(sx) * Deg;
                float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) * Deg;
                float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) * Deg;
                float N(float a) => (a % 360 + 360) % 360;
                return new Vector3(N(ex), N(ey), N(ez));
            }
        }

        static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        public static float Angle(Quaternion a, Quaternion b) => (float)Math.Acos(Math.Min(Math.Abs(Dot(a, b)), 1f)) * 2 * Deg;

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float n = (float)Math.Sqrt(Dot(q, q));
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            // Unity slerps, turning by exactly maxDegreesDelta; this normalized lerp turns less
            // across large gaps: from 180 degrees apart with a delta of 10, t is 10 / 180 and the
            // result is only about 6.7 degrees from the start.
            return angle == 0 ? to : Lerp(from, to, Math.Min(1f, maxDegreesDelta / angle));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color cyan => new Color(0, 1, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        public static Color gray => grey;
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct LayerMask
    {
        public int value;
        public static int NameToLayer(string layerName) => Array.IndexOf(EngineHost.layers, layerName);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        // No projection: screen space is the camera's own space.
        public Vector3 WorldToScreenPoint(Vector3 p) => Quaternion.Inverse(transform.rotation) * (p - transform.position);
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * p;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        /// <summary>
        /// Nothing here moves the transform by velocity or applies gravity, whatever useGravity
        /// says; Unity's physics step does both for a non-kinematic body.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Only SphereCollider overrides this, so rays pass through every other collider here;
        /// Unity tests each collider's own shape.
        /// </summary>
        internal virtual float? Hit(Vector3 origin, Vector3 dir) => null;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        // Distance along the ray to the sphere; a ray starting inside does not hit it, as in Unity.
        internal override float? Hit(Vector3 origin, Vector3 dir)
        {
            // center is added along world axes and radius ignores scale here; Unity reads center
            // in the object's local space and scales the radius.
            var oc = origin - (transform.position + center);
            if (oc.sqrMagnitude < radius * radius) return null;
            float b = oc.x * dir.x + oc.y * dir.y + oc.z * dir.z, c = oc.sqrMagnitude - radius * radius, disc = b * b - c;
            if (disc < 0) return null;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : (float?)null;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            // No layer is filtered here; Unity's default mask skips objects on the Ignore Raycast
            // layer.
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled))
                if (c.Hit(origin, dir) is float d && d <= maxDistance && (hitInfo.collider is null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d, point = origin + dir * d };
            return hitInfo.collider is not null;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
    }

    public class PhysicMaterial : Object { }
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class Font : Object { }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// Play only sets the flag here, with no sound, and isPlaying stays true until Stop; in
        /// Unity it turns false when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation { }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
        /// <summary>
        /// Loads exactly as LoadScene does here, and the returned operation has no progress or
        /// isDone; Unity loads in the background and reports through them.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}
