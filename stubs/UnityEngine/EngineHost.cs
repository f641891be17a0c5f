// Stand-in for the Unity player loop, plus a small host API that is not Unity's: the start
// (examples/Host) and the tests use it to register scene builders, load scenes, run frames and
// feed touches, keys, GUI clicks and application focus, as the engine and the device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly List<string> log = new List<string>();
        public static int exceptions;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int frame;
        internal static bool loading;
        internal static string pendingLevel;
        internal static AsyncOperation pendingOperation;
        internal static string guiClick;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();

        public static string loadedLevelName { get; private set; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            loading = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                loading = false;
            }
            loadedLevelName = name;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) AwakeTree(go);
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i > 0; i--) Frame();
        }

        // One frame of 0.02 s: Start, FixedUpdate and physics, Update, coroutines and Invoke,
        // LateUpdate, OnGUI, then the end of the frame.
        public static void Frame()
        {
            // Each frame advances Time.time by exactly Time.fixedDeltaTime and runs FixedUpdate
            // exactly once, unlike Unity, whose frames vary in length and run FixedUpdate zero or
            // more times each.
            frame++;
            Time.time = frame * Time.fixedDeltaTime;
            keysUp.Clear();
            keysUp.UnionWith(pendingKeys);
            pendingKeys.Clear();

            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            Call("FixedUpdate");
            Physics.Step(Time.fixedDeltaTime);
            Call("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.atEndOfFrame && c.steppedFrame < frame && Time.time >= c.resumeAt) Resume(c);
            foreach (KeyValuePair<float, Action> invoke in invokes.ToArray())
                if (Time.time >= invoke.Key)
                {
                    invokes.Remove(invoke);
                    invoke.Value();
                }
            Call("LateUpdate");
            // OnGUI is sent once per frame here, while Unity sends it for each GUI event, at least
            // a layout and a repaint pass per frame.
            Call("OnGUI");
            guiClick = null;

            foreach (Coroutine c in coroutines.ToArray())
                if (c.atEndOfFrame) Resume(c);
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
                // A requested level is built whole at the end of the frame, and its AsyncOperation
                // jumps straight to progress 1, where Unity's asynchronous load runs over later
                // frames.
                if (pendingOperation != null) pendingOperation.progress = 1;
                pendingOperation = null;
            }
        }

        // A touch on an object reaches its components as NGUI's OnPress and OnClick messages.
        public static void Press(GameObject go)
        {
            if (!Touchable(go)) return;
            Input.touchCount = 1;
            go.SendMessage("OnPress", true);
        }

        public static void Release(GameObject go)
        {
            if (!Touchable(go)) return;
            Input.touchCount = 0;
            go.SendMessage("OnPress", false);
        }

        public static void Tap(GameObject go)
        {
            if (!Touchable(go)) return;
            Press(go);
            Release(go);
            go.SendMessage("OnClick", null);
        }

        public static void KeyUp(KeyCode key) { pendingKeys.Add(key); }

        public static void ClickGui(string text) { guiClick = text; }

        public static void Focus(bool focus) { Broadcast("OnApplicationFocus", focus); }

        public static void Pause(bool pause) { Broadcast("OnApplicationPause", pause); }

        public static void Quit() { Broadcast("OnApplicationQuit", null); }

        // Empties the engine, and runs the game's static initializers again as Unity's domain
        // reload does, so each run starts as a fresh launch. keepPrefs keeps the saved file.
        public static void Reset(bool keepPrefs)
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            keysUp.Clear();
            pendingKeys.Clear();
            pendingLevel = null;
            guiClick = null;
            frame = 0;
            Time.time = 0;
            Input.touchCount = 0;
            log.Clear();
            exceptions = 0;
            Resources.cache.Clear();
            LayerMask.layers.Clear();
            PlayerPrefs.values = null;
            if (!keepPrefs && File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == typeof(Object).Assembly || a.IsDynamic) continue;
                Type[] types = a.GetTypes();
                if (!types.Any(t => t.IsSubclassOf(typeof(MonoBehaviour)))) continue;
                foreach (Type t in types.Where(t => !t.ContainsGenericParameters))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                // Reflection will not run a type initializer twice, so it is called from IL.
                foreach (Type t in types.Where(t => !t.ContainsGenericParameters && t.TypeInitializer != null))
                {
                    DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, t.Module, true);
                    ILGenerator il = rerun.GetILGenerator();
                    il.Emit(OpCodes.Call, t.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    rerun.Invoke(null, null);
                }
            }
        }

        internal static Type FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.GetTypes())
                    if (t.Name == name && t.IsSubclassOf(typeof(Component))) return t;
            throw new ArgumentException("No component class named " + name);
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken || loading || c.go.asset || !c.go.activeInHierarchy) return;
            b.awoken = true;
            Send(b, "Awake", null);
        }

        internal static void AwakeTree(GameObject root)
        {
            if (loading || !root.activeInHierarchy) return;
            foreach (Transform t in root.transform.SelfAndDescendants())
                foreach (Component c in t.gameObject.components.ToArray()) Awake(c);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                o.destroyed = true;
                if (o is Component) ((Component)o).go.components.Remove((Component)o);
                return;
            }
            // Destroying sends no OnDisable or OnDestroy, which Unity sends to the scripts on a
            // destroyed object.
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone(source, null, map);
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            AwakeTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.lp = source.transform.lp;
            copy.transform.lr = source.transform.lr;
            copy.transform.ls = source.transform.ls;
            if (parent != null)
            {
                copy.transform.p = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AddInternal(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        // Copies what Unity serializes: public fields, with references into the copied hierarchy
        // pointed at their copies.
        private static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            // Unlike Unity's serializer, private fields marked SerializeField are not copied,
            // public NonSerialized ones are, and lists, arrays and other objects outside the
            // copied hierarchy are shared with the original rather than duplicated.
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    object value = f.GetValue(source);
                    object mapped;
                    if (value != null && map.TryGetValue(value, out mapped)) value = mapped;
                    f.SetValue(copy, value);
                }
        }

        internal static void Send(MonoBehaviour b, string name, object arg)
        {
            if (!b.alive) return;
            string key = b.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                // The return value is dropped, so a Start that returns IEnumerator runs only to
                // its first yield and never continues as a coroutine, unlike Unity, which starts
                // it as one.
                m.Invoke(b, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void LogException(Exception e)
        {
            exceptions++;
            Debug.LogError(e.ToString());
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        private static bool Runs(MonoBehaviour b) { return b.alive && b.enabled && b.go.activeInHierarchy; }

        private static void Call(string name)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b)) Send(b, name, null);
        }

        private static void Broadcast(string name, object arg)
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, name, arg);
        }

        private static void Resume(Coroutine c)
        {
            if (!c.owner.alive || !c.owner.go.activeInHierarchy) c.done = true;
            else c.Step();
            if (c.done) coroutines.Remove(c);
        }

        private static bool Touchable(GameObject go)
        {
            if (go != null && go.activeInHierarchy) return true;
            Debug.Log("nothing to touch there");
            return false;
        }
    }
}
