// Stands in for the Unity engine's player loop: scene loads, frames, Invoke, coroutines, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int pending_level = -1;
        internal static int loaded_level = -1;
        internal static int frame_count;

        internal class Pending
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal readonly float due;
            internal Pending(MonoBehaviour target, string method, float due) { this.target = target; this.method = method; this.due = due; }
        }

        internal class Routine
        {
            internal readonly MonoBehaviour owner;
            readonly IEnumerator body;
            object wait;
            int frame;
            float until;
            internal Routine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; this.body = body; }

            internal bool step()
            {
                if (!body.MoveNext()) return false;
                wait = body.Current;
                frame = frame_count;
                if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                if (wait is WaitForSecondsRealtime r) until = Time.unscaledTime + r.seconds;
                return true;
            }
            internal bool due()
            {
                if (wait is WaitForSeconds) return Time.time >= until;
                if (wait is WaitForSecondsRealtime) return Time.unscaledTime >= until;
                // Any other yielded value waits a single frame here, unlike Unity, where yielding
                // a Coroutine waits until that coroutine ends.
                return frame_count > frame;
            }
        }

        // Scene objects once the scene is built; prefabs (assets) get no callbacks.
        internal static bool live(GameObject go) { return !building && !go.destroyed && !go.transform.root.gameObject.is_asset; }

        internal static List<GameObject> tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            foreach (Transform child in go.transform.children) list.AddRange(tree(child.gameObject));
            return list;
        }

        // A script's method of that name, public or not, taking no parameter or one.
        internal static MethodInfo find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static void call(Component c, string name)
        {
            MethodInfo m = find(c.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Awake (once an object) for all, then OnEnable for the enabled ones.
        internal static void wake(List<GameObject> gos, Component only = null)
        {
            // Here every Awake of the batch runs before any OnEnable, whereas Unity calls each
            // script's OnEnable right after its own Awake.
            List<Behaviour> enable = new List<Behaviour>();
            foreach (GameObject go in gos.Where(g => g.activeInHierarchy).ToList())
            {
                bool first = !go.awoken;
                go.awoken = true;
                foreach (Component c in only != null ? new List<Component> { only } : go.components.ToList())
                {
                    if (first || only != null) call(c, "Awake");
                    if (c is Behaviour b && b.enabled) enable.Add(b);
                }
            }
            foreach (Behaviour b in enable) if (b.isActiveAndEnabled) call(b, "OnEnable");
        }

        internal static void sleep(GameObject go, bool root)
        {
            if (!root && !go.activeSelf) return;
            routines.RemoveAll(r => r.owner.gameObject == go);
            if (go.awoken)
                foreach (Component c in go.components.ToList())
                    if (c is Behaviour b && b.enabled) call(b, "OnDisable");
            foreach (Transform child in go.transform.children.ToList()) sleep(child.gameObject, false);
        }

        internal static void destroy_at(Object obj, float due) { destroys.Add(new KeyValuePair<Object, float>(obj, due)); }

        /// <summary>
        /// Destroying calls no OnDisable or OnDestroy here, unlike Unity, which calls them on the
        /// scripts of an object that was active.
        /// </summary>
        static void destroy_now(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject root = obj as GameObject;
            if (root == null || root.destroyed) return;
            root.transform.attach(null);
            foreach (GameObject go in tree(root))
            {
                go.destroyed = true;
                foreach (Component part in go.components) part.destroyed = true;
                objects.Remove(go);
            }
        }

        internal static void request_load(int index) { pending_level = index; }

        static void load(int index)
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Component c in objects.SelectMany(go => go.components)) c.destroyed = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            loaded_level = index;
            wake(objects.Where(live).ToList());
        }

        internal static void frame(float unscaled_delta)
        {
            if (pending_level >= 0)
            {
                int level = pending_level;
                pending_level = -1;
                load(level);
            }
            frame_count++;
            Time.unscaledDeltaTime = unscaled_delta;
            Time.unscaledTime += unscaled_delta;
            Time.deltaTime = unscaled_delta * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Component> all = objects.Where(go => live(go) && go.activeInHierarchy).SelectMany(go => go.components).ToList();
            foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>())
            {
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                // A Start declared as IEnumerator is invoked and its enumerator dropped, so its
                // body never runs, unlike Unity, which runs such a Start as a coroutine.
                call(mb, "Start");
            }
            foreach (Component c in all)
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
                if (!(c is MonoBehaviour mb)) c.engine_update();
                else if (mb.started && mb.enabled) call(mb, "Update");
            }
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
            {
                invokes.Remove(p);
                if (!p.target.destroyed) call(p.target, p.method);
            }
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || !r.due()) continue;
                if (r.owner.destroyed || !r.step()) routines.Remove(r);
            }
            foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                destroy_now(d.Key);
            }
        }

        // Copies the whole hierarchy: references into it point at the copies, arrays are not shared.
        internal static GameObject clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = copy_tree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                // Every instance field is copied, private ones included, unlike Unity's
                // Instantiate, which copies only serialized fields.
                if (!(pair.Key is Component source) || source is Transform) continue;
                for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, copy_value(f.GetValue(source), map));
                Component target = (Component)pair.Value;
                if (target is MonoBehaviour mb) mb.started = false;
                target.cloned();
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (live(copy)) wake(tree(copy));
            return copy;
        }

        static GameObject copy_tree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.local_position = source.transform.local_position;
            copy.transform.local_rotation = source.transform.local_rotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.attach(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children.ToList()) copy_tree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object copy_value(object value, Dictionary<object, object> map)
        {
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(copy_value(copy.GetValue(i), map), i);
                return copy;
            }
            return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
        }
    }
}
