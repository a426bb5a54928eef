// Stand-in for Unity: MonoBehaviour, coroutines and the player loop (Awake, Start, Update,
// LateUpdate, OnGUI, end-of-frame destruction and scene loads). Not Unity itself; the host
// drives it one fixed frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float resumeAt = -1f;
        Coroutine waitFor;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (waitFor != null && !waitFor.done) return false;
                return Time.frameCount > resumeFrame && Time.time >= resumeAt;
            }
        }

        // Runs the routine up to its next yield; a nested enumerator runs at once.
        internal void Step()
        {
            waitFor = null;
            while (!done && stack.Count > 0)
            {
                if (owner.destroyed || !owner.gameObject.activeInHierarchy)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                resumeFrame = Time.frameCount;
                resumeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : -1f;
                waitFor = current as Coroutine;
                return;
            }
            done = true;
        }
    }

    /// <summary>The stand-in's player loop and object registry; the host calls it.</summary>
    public static class Engine
    {
        /// <summary>
        /// Game time advances by exactly this step each frame, whatever the real time, unlike
        /// Unity, where deltaTime follows the real frame time.
        /// </summary>
        public const float FrameStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        internal static bool building;
        internal static string sceneToLoad;
        static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Builds a scene; the host fills the scripts' fields before Awake runs.</summary>
        public static Action<string> SceneBuilder;
        public static bool QuitRequested;
        public static string ActiveScene = string.Empty;
        public static int SceneLoads;
        public static IList<GameObject> Objects { get { return objects; } }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
            }
            destroyQueue.Clear();
            ActiveScene = name;
            SceneLoads++;
            building = true;
            try
            {
                SceneBuilder?.Invoke(name);
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToList()) AwakeAll(go);
        }

        internal static void AwakeAll(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList()) AwakeAll(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour m && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
        }

        static object Call(MonoBehaviour m, string method)
        {
            for (Type t = m.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo info = t.GetMethod(method, Any | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    try
                    {
                        object result = info.Invoke(m, null);
                        if (result is IEnumerator routine) m.StartCoroutine(routine);
                        return result;
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                        return null;
                    }
                }
            }
            return null;
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(m => !m.destroyed && m.enabled && m.awoken).ToList();
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            // This loop runs no FixedUpdate and no physics step, unlike Unity's player loop.
            Time.frameCount++;
            Time.time += FrameStep;
            Time.deltaTime = FrameStep;
            foreach (MonoBehaviour m in Live())
            {
                if (!m.started && m.isActiveAndEnabled && !m.destroyed)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            foreach (MonoBehaviour m in Live())
            {
                if (m.isActiveAndEnabled && !m.destroyed) Call(m, "Update");
            }
            foreach (MonoBehaviour m in Live())
            {
                if (!m.isActiveAndEnabled) continue;
                foreach (Coroutine c in m.coroutines.ToList())
                {
                    if (!c.done && c.Ready) c.Step();
                }
                m.coroutines.RemoveAll(c => c.done);
            }
            foreach (MonoBehaviour m in Live())
            {
                if (m.isActiveAndEnabled && !m.destroyed) Call(m, "LateUpdate");
            }
            // Unlike Unity, which calls OnGUI for a Layout event before each event, this loop
            // calls OnGUI once per queued input event, or once with a Repaint event when none are
            // queued.
            foreach (Event e in Input.guiEvents.DefaultIfEmpty(new Event { type = EventType.Repaint }))
            {
                Event.current = e;
                foreach (MonoBehaviour m in Live())
                {
                    if (m.isActiveAndEnabled && !m.destroyed) Call(m, "OnGUI");
                }
            }
            Event.current = new Event { type = EventType.Repaint };
            foreach (KeyValuePair<float, Object> d in destroyQueue.ToList())
            {
                if (d.Key <= Time.time)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Value);
                }
            }
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // Destroying here calls no OnDisable or OnDestroy on the scripts, unlike Unity, which
            // calls OnDestroy on a destroyed script.
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        internal static void MakeRect(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rect = new RectTransform { gameObject = go };
            rect.localPositionValue = old.localPositionValue;
            rect.localRotationValue = old.localRotationValue;
            rect.localScaleValue = old.localScaleValue;
            rect.parentValue = old.parentValue;
            rect.children.AddRange(old.children);
            foreach (Transform child in old.children) child.parentValue = rect;
            if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rect;
            go.components[0] = rect;
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
            }
            finally
            {
                building = wasBuilding;
            }
            foreach (KeyValuePair<Object, Object> pair in map) Remap(pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            AwakeAll(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelf_ = source.activeSelf_;
            map[source] = copy;
            if (source.transform is RectTransform) MakeRect(copy);
            Transform t = copy.transform;
            t.localPositionValue = source.transform.localPositionValue;
            t.localRotationValue = source.transform.localRotationValue;
            t.localScaleValue = source.transform.localScaleValue;
            if (t is RectTransform rect) rect.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source.transform] = t;
            foreach (Component c in source.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and non-serialized ones too. Unity's
                // Instantiate copies only serialized fields.
                Component clone = (Component)typeof(object).GetMethod("MemberwiseClone", Any).Invoke(c, null);
                clone.gameObject = copy;
                if (clone is MonoBehaviour m)
                {
                    m.awoken = m.started = false;
                    m.coroutines = new List<Coroutine>();
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentValue = t;
                t.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Points a clone's references into its own copy, and gives it fresh events and lists.
        static void Remap(Object clone, Dictionary<Object, Object> map)
        {
            if (clone is GameObject || clone is Transform) return;
            for (Type type = clone.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(Any | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(clone);
                    // A cloned UnityEvent is replaced by a new, empty one, so the copy has no
                    // listeners. In Unity, Instantiate keeps the listeners saved with the object.
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(clone, mapped);
                    else if (value is Events.UnityEventBase) f.SetValue(clone, Activator.CreateInstance(value.GetType()));
                    else if (value is ICloneable cloneable && !(value is string)) f.SetValue(clone, cloneable.Clone());
                    else if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(clone, Activator.CreateInstance(value.GetType(), value));
                }
            }
        }
    }
}
