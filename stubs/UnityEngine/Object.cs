// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// RectTransform, Behaviour, MonoBehaviour, ScriptableObject). Plain C# objects run by the stand-in
// frame loop in Engine.cs; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString() => $"{name} ({GetType().FullName})";

        // A destroyed object compares equal to null and is false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, position, rotation);

        /// <summary>Deep copy of the object, its children and components; references inside the copied
        /// tree point into the copy. Awake runs on the copy after it is placed.</summary>
        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    Serializer.Copy(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            var t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            t.rotation = source.transform.rotation;
            map[source.transform] = t;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = copy.Add(c.GetType(), false);
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(t);
            }
            return copy;
        }

        /// <summary>Destroys at the end of the frame; a destroyed GameObject takes its children along.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = (Transform)Add(transformType, false);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool isPersistent => transform.parent == null ? persistent : transform.parent.gameObject.isPersistent;

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                if (value)
                {
                    Engine.Activate(this);
                }
                else
                {
                    Engine.Deactivate(this);
                }
            }
        }

        /// <summary>Adding a RectTransform replaces the plain Transform, as in Unity.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var old = transform;
                var rect = (RectTransform)Add(type, false);
                components.Remove(rect);
                components[components.IndexOf(old)] = rect;
                rect.localPosition = old.localPosition;
                rect.SetParent(old.parent);
                foreach (var child in old.children.ToArray())
                {
                    child.SetParent(rect);
                }
                old.SetParent(null);
                old.destroyed = true;
                transform = rect;
                return rect;
            }
            return Add(type, true);
        }

        internal Component Add(Type type, bool awake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Serializer.InitLists(c);
            components.Add(c);
            Engine.Register(c);
            if (awake && activeInHierarchy)
            {
                Engine.Awake(c);
            }
            return c;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        internal IEnumerable<T> GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Depth first, this object first; inactive objects are skipped, as in Unity.</summary>
        public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }

        /// <summary>Finds an active object by name, or by a path such as "UI/infoUI/HPUI" matched from
        /// the leaf up through its parents' names.</summary>
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.name != path[path.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                var t = go.transform;
                var i = path.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == path[i]; i--)
                {
                    t = t.parent;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, enabledCalled;
        internal System.Action update, fixedUpdate;

        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            // Only stores the flag: Unity calls OnEnable or OnDisable when enabled changes on an
            // active object, and neither is called here. A disabled behaviour only drops out of
            // Start, FixedUpdate and Update in the frame loop.
            set => m_Enabled = value;
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>Starts the named method of this object, private ones too.</summary>
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.InitLists(so);
            // Only OnEnable is called here; Unity calls Awake and then OnEnable on a newly created
            // ScriptableObject.
            Engine.Call(so, "OnEnable");
            return so;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        /// <summary>World position; a parent's position is added, its rotation and scale are not.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            // localPosition is kept, so the world position moves with the new parent. Unity's
            // SetParent(parent) and parent setter keep the world position instead.
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Finds a descendant by name or path ("a/b"), inactive ones too.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t?.children.FirstOrDefault(c => c.name == part);
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Insert(Math.Max(0, Math.Min(index, parent.children.Count)), this);
            }
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            // Adds the angles to the stored Euler angles whatever relativeTo says. Unity composes
            // the rotation in local or world space, which gives other angles once the object is
            // turned about more than one axis.
            rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = value;
        }
    }
}
