// Stand-in for Unity's core object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform), coroutines, Time, and the frame loop that Unity runs (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        private static int nextId;
        private readonly int id = ++nextId;
        private string objectName = "";
        internal bool dying;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            // This is reference equality only. Unity's Equals treats a destroyed object as equal
            // to null, as == does, so a destroyed object's Equals(null) is false here but true in
            // Unity.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>
        /// Clones the original's whole GameObject tree into the scene at the original's world pose.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Transform source = Engine.SourceOf(original).transform;
            return Engine.Clone(original, null, true, source.position, source.rotation);
        }

        /// <summary>
        /// The clone keeps the original's local pose under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        /// <summary>
        /// Destroys at once (Unity waits for the frame's end): OnDisable, then OnDestroy, then the
        /// object and its children compare equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                Engine.DestroyTree(go);
            }
            else if (obj is Component c)
            {
                // A Transform is removed here like any other component; Unity refuses to destroy a
                // Transform and logs an error instead.
                Engine.DestroyComponent(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Components of type T on active objects of the scene, in hierarchy order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Transform root in Engine.roots.ToArray())
            {
                foreach (GameObject go in Engine.Tree(root.gameObject))
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (go is T self)
                    {
                        found.Add(self);
                    }
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform tr;
        private bool active = true;
        /// <summary>
        /// Set on prefab assets (and on a clone while it is built): not in the scene, so never active.
        /// </summary>
        internal bool isAsset;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform. Here every GameObject, clones
            // included, gets a RectTransform, so casting any transform to RectTransform succeeds.
            tr = new RectTransform();
            Attach(tr);
            if (inScene)
            {
                Engine.roots.Add(tr);
            }
        }

        public Transform transform
        {
            get { return tr; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || dying)
                {
                    return false;
                }
                return tr.parent != null ? tr.parent.gameObject.activeInHierarchy : !isAsset;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Engine.SyncTree(this);
        }

        internal void SetActiveQuiet(bool value)
        {
            active = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                Engine.behaviours.Add(b);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Awake and OnEnable run at once when the object is active.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b)
            {
                Engine.Sync(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>(false);
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// This object and its descendants, depth first; inactive objects only when asked.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Tree(this))
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method (private too, with no parameter or one) on every behaviour here.
        /// </summary>
        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// When no behaviour has the method, nothing happens here; Unity's default SendMessage
        /// reports an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b)
                {
                    if (!Engine.Send(b, methodName, value))
                    {
                        Engine.Send(b, methodName);
                    }
                }
            }
        }

        /// <summary>
        /// The first active object of that name at any depth; with '/', the first active object named
        /// by the first part that holds the rest as a path to an active object.
        /// </summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            string first = slash < 0 ? name : name.Substring(0, slash);
            foreach (Transform root in Engine.roots.ToArray())
            {
                foreach (GameObject go in Engine.Tree(root.gameObject))
                {
                    if (go.name != first || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (slash < 0)
                    {
                        return go;
                    }
                    Transform found = go.transform.Find(name.Substring(slash + 1));
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public bool CompareTag(string value)
        {
            return owner.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>(false);
        }
    }

    /// <summary>
    /// The stand-in gives every Behaviour the lifecycle messages.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        internal bool awoken;
        internal bool started;
        internal bool isOn;

        /// <summary>
        /// Read-only in this stub, so code cannot turn a behaviour off. Unity's enabled can be set,
        /// and setting it sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return m_Enabled; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield; it goes on each frame after Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The object's state is not checked. Unity refuses to start a coroutine on an inactive
            // GameObject and logs an error. Here the routine runs to its first yield anyway, and
            // the frame loop then ends it.
            Coroutine co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Local pose plus parent and ordered children; world values are worked out through the parents.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        /// <summary>
        /// Set only in this stub; Unity's localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles
        {
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        /// <summary>
        /// forward and up are read-only here; in Unity, setting either one turns the transform.
        /// </summary>
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>
        /// No setter in this stub, so SetParent is the only way to reparent; Unity also allows
        /// assigning parent, which keeps the world pose.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPos + localRot * Vector3.Scale(localScl, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            return Vector3.Scale(Quaternion.Inverse(localRot) * (p - localPos), Reciprocal(localScl));
        }

        /// <summary>
        /// Rotates about the local axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        /// <summary>
        /// Keeps the world pose. Behaviours whose activity changes get OnEnable / OnDisable.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            Vector3 s = lossyScale;
            Link(newParent);
            position = p;
            rotation = r;
            localScl = newParent == null ? s : Vector3.Scale(s, Reciprocal(newParent.lossyScale));
            Engine.SyncTree(gameObject);
        }

        /// <summary>
        /// Moves this into newParent's children (or the scene's roots) without any message.
        /// </summary>
        internal void Link(Transform newParent)
        {
            Unlink();
            parentTransform = newParent;
            if (newParent != null || !gameObject.isAsset)
            {
                Siblings.Add(this);
            }
        }

        internal void Unlink()
        {
            Siblings.Remove(this);
            parentTransform = null;
        }

        private List<Transform> Siblings
        {
            get { return parentTransform != null ? parentTransform.children : Engine.roots; }
        }

        public void SetSiblingIndex(int index)
        {
            if (Siblings.Remove(this))
            {
                Siblings.Insert(Math.Min(index, Siblings.Count), this);
            }
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>
        /// Follows a '/' path of child names, inactive children included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        /// <summary>
        /// A world axis-aligned box around a local box (center, size) under this transform.
        /// </summary>
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 half = Vector3.Scale(lossyScale, size) * 0.5f;
            Quaternion r = rotation;
            Vector3 x = Abs(r * new Vector3(half.x, 0, 0));
            Vector3 y = Abs(r * new Vector3(0, half.y, 0));
            Vector3 z = Abs(r * new Vector3(0, 0, half.z));
            return new Bounds(TransformPoint(center), (x + y + z) * 2f);
        }

        private static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
        }

        private static Vector3 Reciprocal(Vector3 v)
        {
            return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z);
        }
    }

    /// <summary>
    /// Every GameObject's transform: anchoredPosition is the local position, sizeDelta a plain size.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPos; }
            set { localPos = new Vector3(value.x, value.y, localPos.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPos; }
            set { localPos = value; }
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>
    /// Waits in scaled game time, so it does not end while timeScale is 0.
    /// </summary>
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine: a stack of nested routines and what the top one waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int waitFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// The stand-in's frame loop and scene (not Unity API): the host calls Step once a frame and Reset
    /// to start over.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>
        /// One frame: time, Start then Update of active behaviours, coroutines, the physics pass, the
        /// visibility pass, then this frame's input edges are cleared.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            behaviours.RemoveAll(b => b.destroyed);
            Behaviour[] frame = behaviours.ToArray();
            foreach (Behaviour b in frame)
            {
                if (b.isOn && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in frame)
            {
                if (b.isOn && b.started)
                {
                    // Only Start and Update are sent each frame. LateUpdate and FixedUpdate, which
                    // Unity calls, never run here.
                    Send(b, "Update");
                }
            }

            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                else if (Ready(co))
                {
                    Advance(co);
                }
            }

            // Physics and trigger checks run here after Update and the coroutines, once per frame.
            // Unity steps physics and sends trigger messages before Update, at fixed time steps.
            Rigidbody.GravityPass();
            Collider.TriggerPass();
            Renderer.VisibilityPass();
            Input.EndFrame();
        }

        /// <summary>
        /// Destroys the scene without messages and zeroes time and input; loaded assets and unsaved
        /// PlayerPrefs are dropped too, so the next use reads the files again.
        /// </summary>
        public static void Reset()
        {
            foreach (Transform root in roots.ToArray())
            {
                foreach (GameObject go in Tree(root.gameObject))
                {
                    go.destroyed = true;
                    foreach (Component c in go.components)
                    {
                        c.destroyed = true;
                    }
                }
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Rigidbody.all.Clear();
            Collider.all.Clear();
            Collider.touching.Clear();
            Renderer.all.Clear();
            Camera.all.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.unscaledTime = 0;
            Time.unscaledDeltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            Resources.Clear();
            PlayerPrefs.Unload();
        }

        /// <summary>
        /// The object and all its descendants, depth first, as they are now.
        /// </summary>
        internal static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddTree(go.transform, list);
            return list;
        }

        private static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                AddTree(child, list);
            }
        }

        /// <summary>
        /// Brings one behaviour's messages in line with its state: Awake once when its object is first
        /// active, then OnEnable / OnDisable when "active and enabled" changes.
        /// </summary>
        internal static void Sync(Behaviour b)
        {
            if (b.destroyed)
            {
                return;
            }
            bool active = !b.dying && b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                active = !b.dying && !b.destroyed && b.gameObject.activeInHierarchy;
            }
            bool on = active && b.enabled;
            if (on != b.isOn)
            {
                b.isOn = on;
                Send(b, on ? "OnEnable" : "OnDisable");
            }
        }

        internal static void SyncTree(GameObject go)
        {
            foreach (GameObject o in Tree(go))
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        Sync(b);
                    }
                }
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            List<GameObject> tree = Tree(go);
            foreach (GameObject o in tree)
            {
                o.dying = true;
            }
            SyncTree(go);
            foreach (GameObject o in tree)
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c is Behaviour b && b.awoken)
                    {
                        Send(b, "OnDestroy");
                    }
                }
            }
            go.transform.Unlink();
            foreach (GameObject o in tree)
            {
                o.destroyed = true;
                foreach (Component c in o.components)
                {
                    c.destroyed = true;
                }
            }
        }

        internal static void DestroyComponent(Component c)
        {
            c.dying = true;
            if (c is Behaviour b)
            {
                Sync(b);
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        /// <summary>
        /// Finds a message by name and parameter count (private too, any return type) and calls it;
        /// false when the behaviour has no such method. Exceptions reach the caller unwrapped.
        /// </summary>
        internal static bool Send(Behaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            MethodInfo m;
            if (!methods.TryGetValue((type, name, args.Length), out m))
            {
                for (Type t = type; m == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (mi.Name == name && mi.GetParameters().Length == args.Length)
                        {
                            m = mi;
                            break;
                        }
                    }
                }
                methods[(type, name, args.Length)] = m;
            }
            if (m == null)
            {
                return false;
            }
            // Unity logs an exception thrown by a message and goes on with the next behaviour.
            // Here the exception propagates out of Step and cuts short the rest of that frame.
            m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.waitFrame)
            {
                return false;
            }
            if (co.waitFor is WaitForSeconds)
            {
                return Time.time >= co.resumeAt;
            }
            if (co.waitFor is Coroutine inner)
            {
                return inner.done;
            }
            return true;
        }

        /// <summary>
        /// Runs the routine to its next yield; a yielded IEnumerator runs nested, in place.
        /// </summary>
        internal static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = current;
                co.waitFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    co.resumeAt = Time.time + wait.seconds;
                }
                return;
            }
        }

        internal static GameObject SourceOf(Object original)
        {
            return original as GameObject ?? ((Component)original).gameObject;
        }

        /// <summary>
        /// Clones the original's GameObject tree: components made fresh, serialized fields copied with
        /// references into the tree pointed at the clones, named "(Clone)", placed, then woken.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, bool world, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = SourceOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.isAsset = false;
            copy.transform.Link(parent);
            if (world)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            SyncTree(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Copies what Unity serializes: fields public or [SerializeField], not static, readonly or
        /// [NonSerialized], of a serializable type. Arrays, lists and [Serializable] classes are copied
        /// deep; references to objects of the cloned tree go to their clones.
        /// </summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.IsArray)
            {
                // Jagged arrays pass this test and are deep copied, though Unity does not
                // serialize such nested containers.
                return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                // Lists of lists or of arrays also pass and are copied, unlike in Unity, which
                // skips nested containers.
                return Serialized(t.GetGenericArguments()[0]);
            }
            if (t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            // Any value type outside the core library counts here, with or without [Serializable];
            // Unity serializes a custom struct only when it carries that attribute.
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                Object clone;
                return map.TryGetValue(o, out clone) ? clone : o;
            }
            Type t = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (t.IsClass && t != typeof(string))
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.isAsset = true;
            go.SetActiveQuiet(source.activeSelf);
            go.tag = source.tag;
            go.layer = source.layer;
            Transform from = source.transform;
            RectTransform to = (RectTransform)go.transform;
            to.localPos = from.localPos;
            to.localRot = from.localRot;
            to.localScl = from.localScl;
            to.sizeDelta = ((RectTransform)from).sizeDelta;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in from.children)
            {
                GameObject clone = CloneTree(child.gameObject, map);
                clone.isAsset = false;
                clone.transform.parentTransform = to;
                to.children.Add(clone.transform);
            }
            return go;
        }
    }
}
