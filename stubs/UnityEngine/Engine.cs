// Stand-in of Unity's player loop: lifecycle calls (Awake, OnEnable, Start, Update, OnDisable), coroutines,
// deferred Destroy, Instantiate's deep copy and scene loading. Not Unity: a plain loop that follows its rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal bool finished;
        public virtual bool isDone { get { return finished; } }
        /// <summary>
        /// Progress is a fixed 0.9 until the operation is done in this stub, unlike Unity, where it
        /// climbs from 0 as the operation runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        internal static int building;
        internal static float time;
        internal static bool quit;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        internal static bool Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            // A message declared to return IEnumerator, such as a Start written as a coroutine, is
            // invoked but its result is dropped, so its body never runs here, unlike Unity, which
            // starts it as a coroutine.
            Guard(() => m.Invoke(c, null));
            return true;
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string at = e.StackTrace?.Split('\n')[0].Trim();
                Debug.Log(e.GetType().Name + ": " + e.Message + (at == null ? "" : " (" + at + ")"));
            }
        }

        internal static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Walk(child.go, activeOnly)) yield return g;
        }

        internal static List<GameObject> AllActive()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) list.AddRange(Walk(root, true));
            return list;
        }

        internal static void ActivityChanged(GameObject go, bool was)
        {
            if (building > 0 || was == go.activeInHierarchy) return;
            if (was) Deactivate(go);
            else Activate(go);
        }

        internal static void Enable(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.live && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Enable(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.go.activeInHierarchy) Activate(child.go);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Disable(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.go.activeSelf) Deactivate(child.go);
        }

        private static void Disable(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.live) return;
            mb.live = false;
            StopCoroutines(mb);
            Call(mb, "OnDisable");
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)mb) co.done = true;
            coroutines.RemoveAll(co => co.done);
        }

        internal static void Step(Coroutine co)
        {
            co.wait = null;
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator e = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = e.MoveNext());
                if (!moved) { co.stack.Pop(); continue; }
                if (e.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = e.Current;
                if (co.wait is WaitForSeconds w) co.until = time + w.seconds;
                return;
            }
            co.done = true;
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return time >= co.until;
                case AsyncOperation ao: return ao.isDone;
                case Coroutine other: return other.done;
                // Any other yielded value, such as an end-of-frame wait, resumes on the next frame
                // in this stub, unlike Unity, where an end-of-frame wait resumes later in the same
                // frame.
                default: return true;
            }
        }

        /// <summary>One frame of the player loop, Unity's order: Start, Update, coroutines, tweens, destroys, scene load.</summary>
        internal static void Frame(float dt)
        {
            time += dt;
            Time.deltaTime = dt;
            var live = new List<MonoBehaviour>();
            foreach (GameObject go in AllActive())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.live) live.Add(mb);
            foreach (MonoBehaviour mb in live)
                if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live)
                if (mb.live && mb.started && !mb.destroyed) Call(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co)) Step(co);
            coroutines.RemoveAll(co => co.done);
            foreach (DG.Tweening.Tween t in tweens.ToArray()) t.Tick(dt);
            FlushDestroyed();
            SceneManagement.SceneManager.LoadPending();
        }

        internal static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Destroying a Transform destroys its whole GameObject in this stub, unlike Unity,
            // which refuses to destroy a Transform and logs an error.
            if (o is Transform t) o = t.go;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                else roots.Remove(go);
                foreach (GameObject g in Walk(go, false))
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
                }
            }
            else if (o is Component c)
            {
                Disable(c);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }
    }

    /// <summary>Instantiate: copies a hierarchy with its components and their fields; references into the original,
    /// and button listeners bound to its components, are pointed at the copy.</summary>
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).go;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.building++;
            GameObject copy = CopyTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            Engine.building--;
            if (position.HasValue) copy.transform.position = position.Value;
            if (Engine.building == 0 && copy.activeInHierarchy) Engine.Activate(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, active = src.activeSelf };
            if (parent != null)
            {
                Engine.roots.Remove(g);
                g.transform.parentTransform = parent;
                parent.children.Add(g.transform);
            }
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var dst = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.go = g;
                g.components.Add(dst);
                map[c] = dst;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.go, g.transform, map);
            return g;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        internal static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is UnityEventBase ev) return ev.CloneRemapped(map);
            return value;
        }
    }
}
