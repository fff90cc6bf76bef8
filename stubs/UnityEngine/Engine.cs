// The stand-in engine's own machinery (no Unity type): the scene's objects, the MonoBehaviour life cycle,
// the frame loop the player runs, scene loading, and the placeholder rule for scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class InvokeEntry
        {
            public string method;
            public float due;
            public float repeat;
        }

        private class PendingDestroy
        {
            public Object obj;
            public float due;
        }

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        private static string pendingScene;
        private static bool buildingScene;

        /// <summary>Gives a prefab placeholder the parts its scripts find in it (by path); set by the player.</summary>
        public static Action<string, GameObject> PrefabBuilder;
        /// <summary>Builds a scene's root objects by name; set by the player.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>The scenes in build order, for LoadScene(int).</summary>
        public static readonly List<string> SceneNames = new List<string>();
        public static string ActiveScene { get; private set; } = "";
        /// <summary>Seconds of game time one frame advances.</summary>
        public const float FrameStep = 0.02f;

        internal static void RegisterRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        internal static void UnregisterRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static IEnumerable<GameObject> Roots()
        {
            return roots.Where(r => !r.destroyed && !r.isAsset).ToList();
        }

        /// <summary>Every GameObject in the scene, depth first in hierarchy order.</summary>
        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in Roots()) AddTree(r.transform, list);
            return list;
        }

        private static void AddTree(Transform t, List<GameObject> list)
        {
            if (t.gameObject.destroyed) return;
            list.Add(t.gameObject);
            foreach (var c in t.children.ToList()) AddTree(c, list);
        }

        // ---------- life cycle ----------

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            methodCache[key] = m;
            return m;
        }

        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try
            {
                var ps = m.GetParameters();
                var result = m.Invoke(b, ps.Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && (name == "Start" || name.StartsWith("OnTrigger") || name.StartsWith("OnCollision")))
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        /// <summary>Calls a method by name on every MonoBehaviour of the object that declares it (Unity's SendMessage).</summary>
        public static void SendMessageToBehaviours(GameObject go, string method, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.destroyed || !b.enabled) continue;
                Call(b, method, arg);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (buildingScene || c.gameObject.isAsset || !c.gameObject.activeInHierarchy) return;
            Wake(b);
        }

        internal static void RegisterBehaviour(MonoBehaviour b)
        {
            behaviours.Add(b);
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                if (b.gameObject.isPlaceholder) FillPlaceholderFields(b);
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        /// <summary>The object has just become active in the hierarchy: Awake/OnEnable on it and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            if (buildingScene || go.isAsset || !go.activeInHierarchy) return;
            foreach (var g in ActiveTree(go))
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b.destroyed && g.activeInHierarchy) Wake(b);
                }
            }
        }

        /// <summary>The object has just left the active hierarchy: OnDisable, coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            if (buildingScene || go.isAsset) return;
            foreach (var g in ActiveTree(go))
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed || !b.awoken) continue;
                    b.StopAllCoroutines();
                    if (b.enabled) Call(b, "OnDisable");
                }
            }
        }

        private static List<GameObject> ActiveTree(GameObject go)
        {
            var list = new List<GameObject>();
            AddActive(go.transform, list);
            return list;
        }

        private static void AddActive(Transform t, List<GameObject> list)
        {
            if (t.gameObject.destroyed || !t.gameObject.activeSelfFlag) return;
            list.Add(t.gameObject);
            foreach (var c in t.children.ToList()) AddActive(c, list);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || buildingScene) return;
            Call(mb, value ? "OnEnable" : "OnDisable");
        }

        // ---------- destroy ----------

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new PendingDestroy { obj = obj, due = Time.time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToList()) DestroyComponent(c, active);
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                roots.Remove(go);
                go.destroyed = true;
                go.transform.destroyed = true;
            }
            else if (obj is Transform)
            {
                DestroyNow(((Transform)obj).gameObject);
            }
            else if (obj is Component comp)
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                b.CancelInvoke();
                if (b.awoken)
                {
                    if (active && b.enabled) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---------- frame loop ----------

        /// <summary>Runs one frame: Start, FixedUpdate, triggers, Update, coroutines and Invoke, LateUpdate,
        /// end of frame, destroys, and a requested scene load.</summary>
        public static void Frame()
        {
            // Each frame advances exactly FrameStep (0.02 s), never the real elapsed time as in
            // Unity.
            Time.Advance(FrameStep);
            RunStarts();
            // FixedUpdate runs once every frame, even at timeScale 0, unlike Unity, which runs it
            // zero or more times per frame by fixedDeltaTime and not at all while timeScale is 0.
            ForEachLive("FixedUpdate");
            Physics2DSimulation.Step();
            RunStarts();
            ForEachLive("Update");
            ResumeCoroutines(false);
            RunInvokes();
            ForEachLive("LateUpdate");
            ResumeCoroutines(true);
            foreach (var d in destroyQueue.Where(d => d.due <= Time.time + 1e-5f).ToList())
            {
                destroyQueue.Remove(d);
                if (!d.obj.destroyed) DestroyNow(d.obj);
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                BuildScene(name);
            }
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void RunFor(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Frame();
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = behaviours.Where(b => b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        private static void ForEachLive(string method)
        {
            foreach (var b in behaviours.ToList())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, method);
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var b in behaviours.ToList())
            {
                if (b.destroyed || b.coroutines.Count == 0) continue;
                foreach (var co in b.coroutines.ToList())
                {
                    if (co.finished || !co.Ready(endOfFrame)) continue;
                    if (b.destroyed || !b.gameObject.activeInHierarchy) break;
                    co.waitingOn = null;
                    co.Step();
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (var b in behaviours.ToList())
            {
                if (b.destroyed || b.invokes.Count == 0) continue;
                foreach (var inv in b.invokes.ToList())
                {
                    if (inv.due > Time.time + 1e-5f || !b.invokes.Contains(inv)) continue;
                    if (inv.repeat > 0) inv.due += inv.repeat;
                    else b.invokes.Remove(inv);
                    if (b.isActiveAndEnabled || inv.repeat <= 0) Call(b, inv.method);
                }
            }
        }

        /// <summary>Sends OnApplicationPause/OnApplicationQuit to every live behaviour, as the player does on exit.</summary>
        public static void Quit()
        {
            foreach (var b in behaviours.ToList())
            {
                if (!b.destroyed && b.awoken) Call(b, "OnApplicationQuit");
            }
        }

        // ---------- scenes ----------

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        /// <summary>Unloads the current scene's objects (not those kept with DontDestroyOnLoad) and builds the named one.</summary>
        public static void BuildScene(string name)
        {
            foreach (var r in roots.ToList())
            {
                if (!r.dontDestroyOnLoad && !r.isAsset) DestroyNow(r);
            }
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            ActiveScene = name;
            var kept = roots.ToList();
            buildingScene = true;
            try
            {
                SceneBuilder?.Invoke(name);
            }
            finally
            {
                buildingScene = false;
            }
            var built = roots.Except(kept).ToList();
            foreach (var r in built) FillTree(r);
            foreach (var r in built) Activate(r);
        }

        /// <summary>Forgets every object and all state: a fresh start, as a new process would have.</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            ActiveScene = "";
            Time.Reset();
            // A fixed seed of 0 on every reset, unlike Unity, which seeds Random differently at
            // each startup.
            Random.InitState(0);
            PlayerPrefs.Reload();
            Resources.ClearCache();
        }

        // ---------- placeholders ----------

        /// <summary>Marks an object the player builds for a scene: a placeholder, whose missing parts answer blank.</summary>
        public static GameObject SceneObject(string name, Transform parent = null, bool ui = false)
        {
            var go = new GameObject(name, ui);
            go.isPlaceholder = true;
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A prefab asset: a placeholder not in the scene, carrying the script whose class name is its file name.</summary>
        internal static GameObject MakePrefab(string path)
        {
            string file = path.Substring(path.LastIndexOf('/') + 1);
            var go = new GameObject(file, true);
            go.isAsset = true;
            roots.Remove(go);
            var type = FindScriptType(file);
            if (type != null) go.AddComponent(type);
            PrefabBuilder?.Invoke(path, go);
            return go;
        }

        private static Type FindScriptType(string name)
        {
            // The game's own assembly first, as Unity's Assembly-CSharp; then the others.
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name != "Assembly-CSharp"))
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var t = types.FirstOrDefault(x => x.Name == name && typeof(MonoBehaviour).IsAssignableFrom(x) && !x.IsAbstract);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>A placeholder's scripts hold their serialized fields from the start, active or not.</summary>
        internal static void FillTree(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.isPlaceholder && !b.awoken) FillPlaceholderFields(b);
            }
            foreach (var c in go.transform.children.ToList()) FillTree(c.gameObject);
        }

        internal static Transform MakeBlankChild(Transform parent, string name)
        {
            var go = new GameObject(name, parent is RectTransform);
            go.isPlaceholder = parent.gameObject.isPlaceholder;
            go.isAsset = parent.gameObject.isAsset;
            roots.Remove(go);
            go.transform.parentRef = parent;
            parent.children.Add(go.transform);
            return go.transform;
        }

        internal static Type ConcreteType(Type type)
        {
            if (!type.IsAbstract && !type.IsInterface) return type;
            if (type.IsInterface) return null;
            return type.Assembly.GetTypes().FirstOrDefault(t => type.IsAssignableFrom(t) && !t.IsAbstract);
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    yield return f;
                }
            }
        }

        /// <summary>The placeholder rule: each null serialized field of an engine-object type gets a blank object
        /// (a GameObject field an inactive blank child, whose copies are active as a prefab's are; a component field a blank child carrying it, an asset a blank
        /// asset); arrays and lists start empty, strings empty, serializable classes new.</summary>
        internal static void FillPlaceholderFields(Component owner)
        {
            // In Unity an unassigned object field stays null and a HideInInspector field is still
            // filled like any serialized field; here a placeholder gets blank objects in null
            // object fields, and HideInInspector fields are left untouched.
            foreach (var f in SerializedFields(owner.GetType()))
            {
                if (f.GetValue(owner) != null || f.GetCustomAttribute<HideInInspector>() != null) continue;
                var ft = f.FieldType;
                object value = null;
                if (ft == typeof(GameObject))
                {
                    var child = MakeBlankChild(owner.transform, f.Name).gameObject;
                    child.activeSelfFlag = false;
                    child.isBlankField = true;
                    value = child;
                }
                else if (typeof(Component).IsAssignableFrom(ft))
                {
                    var concrete = ConcreteType(ft);
                    if (concrete == null) continue;
                    var child = MakeBlankChild(owner.transform, f.Name).gameObject;
                    value = typeof(Transform).IsAssignableFrom(ft) ? child.transform : child.AddComponent(concrete);
                }
                else if (typeof(Object).IsAssignableFrom(ft))
                {
                    var concrete = ConcreteType(ft);
                    if (concrete == null || concrete.GetConstructor(Type.EmptyTypes) == null) continue;
                    var asset = (Object)Activator.CreateInstance(concrete);
                    asset.name = f.Name;
                    value = asset;
                }
                else if (ft == typeof(string))
                {
                    value = "";
                }
                else if (ft.IsArray)
                {
                    value = Array.CreateInstance(ft.GetElementType(), 0);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    value = Activator.CreateInstance(ft);
                }
                else if (ft.IsClass && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(ft);
                }
                if (value != null) f.SetValue(owner, value);
            }
        }

        /// <summary>Instantiate's field copy: serialized fields are copied, references into the copied hierarchy remapped.</summary>
        internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform) return;
            var type = src.GetType();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineState = t.Assembly == typeof(Engine).Assembly;
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    // As in Unity, the game's types copy only public or [SerializeField] fields;
                    // unlike Unity, [NonSerialized] public fields are copied too, and the engine's
                    // own classes copy every field but the identity and life-cycle flags.
                    if (!engineState && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (engineState && (f.Name == "gameObjectRef" || f.Name == "_id" || f.Name == "destroyed" || f.Name == "awoken" || f.Name == "started")) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Unity's Instantiate copies a UnityEvent with its persistent listeners; here such a
            // value is replaced by a fresh instance from its parameterless constructor, or shared
            // as is when there is none.
            if (value != null && value.GetType().Namespace == "UnityEngine.Events")
            {
                return value.GetType().GetConstructor(Type.EmptyTypes)?.Invoke(null) ?? value;
            }
            return value;
        }
    }
}
