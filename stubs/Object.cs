// Stands in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// Engine runs them as Unity runs a scene: load, Awake, OnEnable, Start, Update, Invoke, coroutines, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        static bool is_null(Object o) { return o is null || o.destroyed; }
        public static implicit operator bool(Object o) { return !is_null(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (is_null(a) || is_null(b)) return is_null(a) && is_null(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Engine.clone(original, position, rotation);
        }
        public static void Destroy(Object obj) { Engine.destroy_at(obj, float.NegativeInfinity); }
        public static void Destroy(Object obj, float t) { Engine.destroy_at(obj, Time.time + t); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool is_asset;
        internal bool awoken;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was_active = activeInHierarchy;
            active = value;
            if (!Engine.live(this)) return;
            if (value && activeInHierarchy) Engine.wake(Engine.tree(this));
            if (!value && was_active) Engine.sleep(this, true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (Engine.live(this) && activeInHierarchy) Engine.wake(new List<GameObject> { this }, c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>()
        {
            return Engine.tree(this).Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToList())
                {
                    MethodInfo m = Engine.find(c.GetType(), methodName);
                    if (m == null || c.destroyed) continue;
                    received = true;
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null,
                        m.GetParameters().Length == 0 ? null : new[] { value }, null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array here, and FindGameObjectWithTag
            // null, where Unity throws.
            return Engine.objects.Where(go => go.tag == tag && Engine.live(go) && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

        // The stand-in's own per-frame work (bodies, agents) and its own state that a clone must not share.
        internal virtual void engine_update() { }
        internal virtual void cloned() { }
    }

    public class Behaviour : Component
    {
        bool enabled_value = true;
        public bool enabled
        {
            get { return enabled_value; }
            set
            {
                if (enabled_value == value) return;
                enabled_value = value;
                if (Engine.live(gameObject) && gameObject.awoken && gameObject.activeInHierarchy)
                    Engine.call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time)); }
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine(this, routine);
            // The first step runs at once whatever the object's state, where Unity refuses to
            // start a coroutine on an inactive object and logs an error; nothing is returned,
            // unlike Unity's Coroutine.
            if (r.step()) Engine.routines.Add(r);
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal Vector3 local_position;
        internal Quaternion local_rotation = Quaternion.identity;
        Transform parent_value;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parent_value; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                attach(value);
                position = p;
                rotation = r;
            }
        }
        internal void attach(Transform p)
        {
            if (parent_value != null) parent_value.children.Remove(this);
            parent_value = p;
            if (p != null) p.children.Add(this);
        }
        public Transform root { get { return parent == null ? this : parent.root; } }

        public Vector3 position
        {
            // Parents' localScale plays no part in world position here, whereas Unity scales a
            // child's local offset by its parents' scale.
            get { return parent == null ? local_position : parent.position + parent.rotation * local_position; }
            set { local_position = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? local_rotation : parent.rotation * local_rotation; }
            set { local_rotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>
        /// Matches a direct child's name only; Unity's Find also takes a slash-separated path down
        /// several levels.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
        }
        public void Rotate(Vector3 eulers) { local_rotation = local_rotation * Quaternion.Euler(eulers); }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }
}
