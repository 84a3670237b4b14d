// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform). Unity does not run here: this plain replacement keeps only what the game's
// scripts use, and EngineLoop runs their life cycle. Transforms add positions up the hierarchy and ignore
// rotation and scale, as nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // As in Unity, a destroyed object tests false like null.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                    if (c is T found)
                        return found;
            }
            return null;
        }

        /// <summary>
        /// Clones the original's GameObject with its children and components. References that point inside
        /// the original point at the clone's own copies, as Unity does.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component c && !(c is Transform))
                    CopyFields(pair.Key, c, map);
            copy.name = source.name + "(Clone)";
            copy.transform.parent = parent;
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        // The clone's root stays inactive until Instantiate has wired it, so no Awake sees it half made.
        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Transform from = source.transform;
            var copy = from is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.SetActiveQuietly(parent != null && source.activeSelf);
            Transform to = copy.transform;
            to.parent = parent;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            if (from is RectTransform rect)
                ((RectTransform)to).anchoredPosition = rect.anchoredPosition;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in from)
                CloneTree(child.gameObject, to, map);
            return copy;
        }

        static void CopyFields(Object from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                    continue;
                // Every instance field is copied, private and non-serialized ones too; Unity
                // copies only serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object inside))
                        value = inside;
                    f.SetValue(to, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool m_active = true;

        /// <summary>Pass typeof(RectTransform) to give the object a RectTransform instead of a Transform.</summary>
        public GameObject(string name, params Type[] transformType)
        {
            this.name = name;
            // Only RectTransform is looked for among the types and no other is added; Unity adds
            // every component type passed here.
            Transform t = Array.IndexOf(transformType, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.m_gameObject = this;
            transform = t;
            components.Add(t);
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Only the turn to active is acted on; OnEnable and OnDisable are never sent, where
            // Unity sends them.
            m_active = value;
            if (!was && activeInHierarchy)
                EngineLoop.Awaken(this);
        }

        internal void SetActiveQuietly(bool value)
        {
            m_active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.m_gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy)
                EngineLoop.Awaken(b);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it sends no OnEnable or OnDisable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            // Starts even on an inactive object, running to its first yield before the next Step
            // drops it; Unity refuses and logs an error.
            return EngineLoop.StartRoutine(this, routine, null);
        }

        /// <summary>Starts the named method of this script, private ones too, as a coroutine.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            // A missing method leaves FindMethod null, so Invoke throws NullReferenceException;
            // Unity logs that the coroutine couldn't be started.
            var routine = (IEnumerator)EngineLoop.FindMethod(GetType(), methodName).Invoke(this, null);
            return routine == null ? null : EngineLoop.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineLoop.routines)
                if (c.owner == this && c.name == methodName)
                    c.stopped = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool stopped;
        internal double resumeAt;
        internal int frame;
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                m_parent?.children.Remove(this);
                // The local position is kept, so the world position moves with the new parent;
                // Unity's parent setter keeps the world position.
                m_parent = value;
                value?.children.Add(this);
                if (!was && gameObject.activeInHierarchy)
                    EngineLoop.Awaken(gameObject);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    /// <summary>Anchored at its parent's centre, so the anchored position is the local position's x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
