// Stand-in for the Unity engine (not available here): the host loop that Unity runs. It loads a built
// scene (Awake/OnEnable in creation order, then Start), runs fixed 0.02 s frames (Start, FixedUpdate,
// physics, Update, coroutines, LateUpdate, destroys), copies objects, and unloads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal double resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        internal static double now, unscaledNow;
        public static float timeScale = 1;
        /// <summary>
        /// Read-only here and always 0.02 s, where Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.Step; } }
        /// <summary>
        /// Every frame lasts exactly one Step scaled by timeScale, so at timeScale 0.5 deltaTime is
        /// 0.01 everywhere, including inside FixedUpdate, where Unity returns the unscaled fixed
        /// step instead.
        /// </summary>
        public static float deltaTime { get { return Engine.Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.Step; } }
        public static float time { get { return (float)now; } }
        public static float unscaledTime { get { return (float)unscaledNow; } }
    }

    public static class Engine
    {
        public const float Step = 0.02f;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly string[] FrameMessages = { "FixedUpdate", "Update", "LateUpdate" };
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The scene's objects in creation order, for the host.</summary>
        public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static bool loading;
        static int frame;

        /// <summary>Where Debug, OpenURL and Vibrate write (the console unless a test redirects it).</summary>
        public static TextWriter Log = Console.Out;
        /// <summary>Exceptions thrown by scripts: logged and kept, the game goes on as in Unity.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Unloads the running scene; objects created until EndLoad get no message yet.</summary>
        public static void BeginLoad()
        {
            Unload();
            loading = true;
        }

        /// <summary>Awake/OnEnable for every object active at its turn, in creation order.</summary>
        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) if (!c.awoken) Activate(c);
            }
        }

        public static void Unload()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            Errors.Clear();
            Physics.contacts.Clear();
            Time.now = Time.unscaledNow = 0;
            // Unity keeps timeScale across scene loads; unloading here puts it back to 1.
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            RenderSettings.fog = false;
            RenderSettings.skybox = null;
            frame = 0;
        }

        /// <summary>Marks a built object and its children as a prefab: kept, copied, never run.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds / Step)); }

        public static void Frame()
        {
            frame++;
            Time.now += Time.deltaTime;
            Time.unscaledNow += Step;
            foreach (MonoBehaviour mb in Running(false))
            {
                if (!mb.started && Ready(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // Runs exactly one FixedUpdate and physics step per frame, whatever the timeScale.
                // Unity runs fixed steps by accumulated scaled time, so at timeScale 0.5 it runs
                // them about every other frame.
                CallFrame(0);
                Physics.Simulate();
            }
            CallFrame(1);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.lastFrame != frame && Time.now >= c.resumeAt) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            CallFrame(2);
            FlushDestroy();
        }

        static List<MonoBehaviour> Running(bool startedOnly)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c is MonoBehaviour && (!startedOnly || (c as MonoBehaviour).started)) list.Add(c as MonoBehaviour);
            }
            return list;
        }

        static bool Ready(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void CallFrame(int index)
        {
            foreach (MonoBehaviour mb in Running(true))
            {
                if (mb.frameCalls == null)
                {
                    mb.frameCalls = new Action[3];
                    for (int i = 0; i < 3; i++)
                    {
                        MethodInfo m = FindMethod(mb.GetType(), FrameMessages[i]);
                        if (m != null && m.GetParameters().Length == 0) mb.frameCalls[i] = (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
                    }
                }
                if (mb.frameCalls[index] != null && Ready(mb))
                {
                    try { mb.frameCalls[index](); }
                    catch (Exception e) { Report(e); }
                }
            }
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Errors.Add(e);
            Log.WriteLine("Exception: " + e);
        }

        /// <summary>The method of that name on the class or its bases, any visibility.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(All)) if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>A Unity message: the named method with or without its one parameter.</summary>
        internal static void Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Report(e); }
        }

        internal static bool IsLive(GameObject go) { return !loading && !go.isPrefab && !go.destroyed && go.activeInHierarchy; }

        /// <summary>Awake once, then OnEnable when enabled and still active.</summary>
        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour && (c as Behaviour).enabled && IsLive(c.gameObject)) Send(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (loading || go.isPrefab || go.destroyed || wasActive == go.activeInHierarchy) return;
            if (wasActive) Deactivate(go);
            else Activate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Activate(c);
            }
            foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && c is Behaviour && (c as Behaviour).enabled) Send(c, "OnDisable");
                if (c is MonoBehaviour) StopCoroutines(c as MonoBehaviour, null);
            }
            foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = frame;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays a coroutine. Any other yielded value, including a nested
            // Coroutine or IEnumerator, resumes it on the next frame. Unity instead waits for a
            // yielded coroutine to finish.
            c.resumeAt = wait == null ? 0 : Time.now + wait.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines) if (c.owner == owner && (name == null || c.name == name)) c.done = true;
        }

        static void FlushDestroy()
        {
            foreach (Object o in pendingDestroy.ToArray())
            {
                if (o.destroyed) continue;
                GameObject go = o as GameObject;
                if (go != null)
                {
                    if (IsLive(go)) Deactivate(go);
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else if (o is Component)
                {
                    Component c = o as Component;
                    if (c.awoken && c is Behaviour && (c as Behaviour).enabled && IsLive(c.gameObject)) Send(c, "OnDisable");
                    if (c is MonoBehaviour) StopCoroutines(c as MonoBehaviour, null);
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(All))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), true)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    Type ft = f.FieldType;
                    if (ft.IsInterface || typeof(Delegate).IsAssignableFrom(ft)) continue;
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    yield return f;
                }
            }
        }

        /// <summary>Serialized fields left null get Unity's defaults: "", empty array or List, new curve.</summary>
        internal static void ApplyDefaults(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                // Only strings, arrays, generic Lists and AnimationCurve get a default. A null
                // field of a plain serializable class stays null, where Unity's serializer would
                // create an instance.
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType) f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft == typeof(AnimationCurve)) f.SetValue(c, new AnimationCurve());
            }
        }

        /// <summary>Deep copy of a GameObject tree; references into the tree point at the copies.</summary>
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original is GameObject ? original as GameObject : (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CloneTree(source, null, map);
            loading = wasLoading;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                foreach (FieldInfo f in SerializedFields(pair.Key.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                if (pair.Key is Behaviour) (pair.Value as Behaviour).enabled = (pair.Key as Behaviour).enabled;
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            if (IsLive(copy)) Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components) if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
            IList list = value as IList;
            // Values that are neither an Object nor a list are copied as they stand, so a plain
            // serializable class instance ends up shared by the original and its copy. Unity gives
            // the copy its own instance.
            if (list == null) return value;
            IList copy = value is Array ? (IList)Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (value is Array) copy[i] = Remap(list[i], map);
                else copy.Add(Remap(list[i], map));
            }
            return copy;
        }
    }
}
