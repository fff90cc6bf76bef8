// Stand-in for Unity's GameObject: components, active state, tags, Find, and the placeholder rule
// (on a placeholder, GetComponent<T> of an engine component answers with a blank one made on first ask;
// the game's own scripts are those the scene table or the prefab carries).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroyOnLoad;
        /// <summary>Scene objects and prefab copies built by the player (not by the game's own code).</summary>
        internal bool isPlaceholder;
        /// <summary>A prefab asset from Resources: not in the scene, its scripts don't run.</summary>
        internal bool isAsset;
        /// <summary>A blank made for a null GameObject field: inactive in place, but a copy of it is active, as a prefab's is.</summary>
        internal bool isBlankField;
        private Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = new Transform();
            AttachComponent(_transform);
            Engine.RegisterRoot(this);
            foreach (var t in components) AddComponent(t);
        }

        /// <summary>Makes a GameObject whose transform is a RectTransform (a UI object).</summary>
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            _transform = rect ? new RectTransform() : new Transform();
            AttachComponent(_transform);
            Engine.RegisterRoot(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = _transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfFlag || t.gameObject.isAsset) return false;
                }
                return true;
            }
        }

        public bool CompareTag(string t)
        {
            // Any string is compared as it stands, so a tag that is not defined simply compares
            // false here, while Unity reports an error for a tag missing from its tag list.
            return tag == t;
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (!wasActive && nowActive) Engine.Activate(this);
            else if (wasActive && !nowActive) Engine.Deactivate(this);
        }

        internal void AttachComponent(Component c)
        {
            c.gameObjectRef = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(_transform is RectTransform)) ReplaceTransform(new RectTransform());
            if (typeof(Transform).IsAssignableFrom(type)) return _transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var rt in req.types)
                {
                    if (rt != null && GetComponentNoCreate(rt) == null) AddComponent(rt);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            Engine.ComponentAdded(c);
            return c;
        }

        /// <summary>Adding a RectTransform swaps the Transform for one, as Unity does.</summary>
        private void ReplaceTransform(Transform t)
        {
            _transform.CopyLocalTo(t);
            t.parentRef = _transform.parentRef;
            if (t.parentRef != null) t.parentRef.children[t.parentRef.children.IndexOf(_transform)] = t;
            t.children.AddRange(_transform.children);
            foreach (var c in t.children) c.parentRef = t;
            components[components.IndexOf(_transform)] = t;
            t.gameObjectRef = this;
            _transform.destroyed = true;
            _transform = t;
        }

        internal Component GetComponentNoCreate(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            var c = GetComponentNoCreate(type);
            // Unlike Unity, where GetComponent gives null when the object lacks the component, a
            // placeholder that lacks an engine component gets a blank one. It is made through
            // Engine.ConcreteType and added on the first ask, so later calls find that same
            // instance. The call still gives null when no concrete type is found, or when the
            // object is not a placeholder.
            if (c == null && isPlaceholder && typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly)
            {
                var concrete = Engine.ConcreteType(type);
                if (concrete != null) c = AddComponent(concrete);
            }
            return c;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)GetComponentNoCreate(typeof(T));
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponents<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var root in Engine.Roots().Where(r => r.name == parts[0] && r.activeInHierarchy))
                {
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException for it.
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, _transform is RectTransform);
            copy.tag = tag;
            copy.layer = layer;
            copy.activeSelfFlag = activeSelfFlag || isBlankField;
            copy.isPlaceholder = isPlaceholder || isAsset;
            map[this] = copy;
            map[_transform] = copy._transform;
            _transform.CopyLocalTo(copy._transform);
            foreach (var c in components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AttachComponent(cc);
                if (cc is MonoBehaviour mb) Engine.RegisterBehaviour(mb);
                map[c] = cc;
            }
            foreach (var child in _transform.children.ToList())
            {
                if (child.gameObject.destroyed) continue;
                var childCopy = child.gameObject.CloneHierarchy(map);
                Engine.UnregisterRoot(childCopy);
                childCopy._transform.parentRef = copy._transform;
                copy._transform.children.Add(childCopy._transform);
            }
            return copy;
        }
    }
}
