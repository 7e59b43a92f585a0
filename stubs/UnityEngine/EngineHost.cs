// Stand-in for the Unity engine's player loop (not a Unity API): the host program builds a level's
// objects and calls Frame() to run one frame in Unity's order. It also makes prefabs (objects kept
// out of the scene for Instantiate to copy) and sets the input. Messages, coroutines, invokes,
// destroys and trigger and collision contacts all run from here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Keeps all scene state in static collections that every method shares: the objects, running
    /// coroutines, repeating invokes, pending destroys and the collider pairs that touched in the
    /// last step. Each script moves through its awoken, live and started flags. Awake and OnEnable
    /// run when an object or script becomes active outside loading, and Start runs at the next
    /// Frame. Message methods are found by reflection and cached per type and name, misses
    /// included, and an exception thrown inside one is rethrown as itself with its stack, not
    /// wrapped. ClearScene marks everything destroyed, empties every list and sets loading again,
    /// so the next Frame wakes the new level's root objects.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>
        /// The scene's objects in creation order.
        /// </summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();

        // While a level loads, its objects wait for the first frame to wake.
        static bool loading = true;

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Repeat> repeats = new List<Repeat>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
            public float rate;
        }

        /// <summary>
        /// Seconds per frame.
        /// </summary>
        public static float frameTime = 0.02f;

        /// <summary>
        /// Starts over: no scene, time 0, no input held, the local social platform, level 0.
        /// </summary>
        public static void Reset()
        {
            Application.LoadLevel(0);
            Time.time = 0f;
            Time.frameCount = 0;
            Input.axes.Clear();
            Input.held.Clear();
            Input.heldLastFrame.Clear();
            Social.Active = new LocalPlatform();
        }

        /// <summary>
        /// An object out of the scene, as a prefab asset is; Instantiate copies it into the scene.
        /// </summary>
        public static GameObject Prefab(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name, true);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            return go;
        }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void SetButton(string buttonName, bool isHeld)
        {
            if (isHeld)
            {
                Input.held.Add(buttonName);
            }
            else
            {
                Input.held.Remove(buttonName);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - frameTime * 0.5f; t += frameTime)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start, FixedUpdate, triggers and collisions, Update, invokes, coroutines,
        /// LateUpdate, end-of-frame coroutines, then the destroys that are due.
        /// </summary>
        public static void Frame()
        {
            if (loading)
            {
                loading = false;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && go.activeInHierarchy)
                    {
                        Wake(go);
                    }
                }
            }
            Time.frameCount++;
            Time.deltaTime = frameTime;
            Time.time += frameTime;

            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started && script.awoken && script.isActiveAndEnabled)
                {
                    script.started = true;
                    IEnumerator routine = Call(script, "Start", null) as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine(script, routine, null);
                    }
                }
            }
            // FixedUpdate and the physics step run exactly once per frame, using the frame's
            // deltaTime. In Unity, fixed steps keep their own interval, so a frame can run none or
            // several.
            Broadcast("FixedUpdate");
            PhysicsStep();
            Broadcast("Update");
            RunRepeats();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys();

            Input.heldLastFrame.Clear();
            Input.heldLastFrame.UnionWith(Input.held);
        }

        internal static void ClearScene()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            coroutines.Clear();
            repeats.Clear();
            destroys.Clear();
            contacts.Clear();
            loading = true;
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour)
                        {
                            scripts.Add((MonoBehaviour)c);
                        }
                    }
                }
            }
            return scripts;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && !script.destroyed && script.isActiveAndEnabled)
                {
                    Call(script, message, null);
                }
            }
        }

        #region Messages

        /// <summary>
        /// The method of that name on the script's class, private ones included, else on its
        /// bases: only the most derived one.
        /// </summary>
        static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour script, string name, object argument)
        {
            MethodInfo method = FindMethod(script.GetType(), name);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Calls the method on each script of the object that has it; false when none has.
        /// </summary>
        internal static bool Send(GameObject go, string name, object argument)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && !script.destroyed && FindMethod(script.GetType(), name) != null)
                {
                    received = true;
                    Call(script, name, argument);
                }
            }
            return received;
        }

        #endregion

        #region Activation

        internal static void Added(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (!loading && script != null && component.gameObject.activeInHierarchy)
            {
                Awaken(script);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (loading)
            {
                return;
            }
            if (nowActive)
            {
                Wake(go);
            }
            else
            {
                Sleep(go);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour script = behaviour as MonoBehaviour;
            if (loading || script == null || !script.awoken || !script.gameObject.activeInHierarchy)
            {
                return;
            }
            if (script.enabled)
            {
                Enable(script);
            }
            else
            {
                Disable(script);
            }
        }

        static void Awaken(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
            if (script.enabled && script.gameObject.activeInHierarchy)
            {
                Enable(script);
            }
        }

        static void Enable(MonoBehaviour script)
        {
            if (!script.live)
            {
                script.live = true;
                Call(script, "OnEnable", null);
            }
        }

        static void Disable(MonoBehaviour script)
        {
            if (script.live)
            {
                script.live = false;
                Call(script, "OnDisable", null);
            }
        }

        /// <summary>
        /// Awake and OnEnable, script by script, for an object that became active and its active
        /// children.
        /// </summary>
        static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && !script.destroyed && go.activeInHierarchy)
                {
                    Awaken(script);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Wake(child.gameObject);
                }
            }
        }

        /// <summary>
        /// OnDisable for an object that went inactive and its children; their coroutines stop.
        /// </summary>
        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null)
                {
                    Disable(script);
                    StopCoroutines(script, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Sleep(child.gameObject);
                }
            }
        }

        #endregion

        #region Instantiate and Destroy

        /// <summary>
        /// Copies the object with its children and components into the scene. Serialized fields
        /// are copied: references inside the copied hierarchy point at the copies, serializable
        /// plain objects and arrays are copied rather than shared.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, copies);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), copies);
                }
            }
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            if (!loading && root.activeInHierarchy)
            {
                Wake(root);
            }
            return copies[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.AttachCopy(parent);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.owner = copy;
                if (c is Behaviour)
                {
                    ((Behaviour)made).isEnabled = ((Behaviour)c).isEnabled;
                }
                copy.components.Add(made);
                copies[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> copies)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (Serialized(f))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), copies));
                    }
                }
            }
        }

        /// <summary>
        /// As Unity's serializer does for a new component: a null serialized string becomes "",
        /// a null array or list an empty one, and a null serializable plain object a new one.
        /// </summary>
        internal static void FillSerialized(object target)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type type = f.FieldType;
                    if (!Serialized(f) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(type) || type.IsValueType)
                    {
                        continue;
                    }
                    object value = type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type, true);
                    f.SetValue(target, value);
                    if (!type.IsArray && type != typeof(string) && !(value is IList))
                    {
                        FillSerialized(value);
                    }
                }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object copy;
                return copies.TryGetValue(unityObject, out copy) ? copy : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, copies));
                }
                return copy;
            }
            object plain = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, plain, value.GetType(), copies);
            return plain;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj != null)
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> pending in destroys.ToArray())
            {
                if (pending.Value <= Time.time + 1e-4f)
                {
                    destroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
        }

        /// <summary>
        /// A destroyed script gets OnDisable here but never OnDestroy. Unity also calls OnDestroy
        /// on the scripts of a destroyed object or component that had been active.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                MonoBehaviour script = component as MonoBehaviour;
                if (script != null)
                {
                    Disable(script);
                    StopCoroutines(script, null);
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            if (go.activeInHierarchy)
            {
                Sleep(go);
            }
            go.transform.AttachCopy(null);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        #endregion

        #region Coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            c.name = name;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner && (name == null || c.name == name))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        /// <summary>
        /// Runs the routine to its next yield and notes what it waits for. A finished routine
        /// hands on at once to the routine that waited for it.
        /// </summary>
        static void Step(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            bool more = c.routine.MoveNext();
            if (c.done)
            {
                return;
            }
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                foreach (Coroutine waiting in coroutines.ToArray())
                {
                    if (waiting.waitingFor == c && !waiting.done)
                    {
                        Step(waiting);
                    }
                }
                return;
            }
            object yielded = c.routine.Current;
            c.waitingFor = null;
            c.endOfFrame = yielded is WaitForEndOfFrame;
            c.resumeTime = float.NegativeInfinity;
            c.resumeFrame = Time.frameCount + 1;
            if (yielded is WaitForSeconds)
            {
                c.resumeTime = Time.time + ((WaitForSeconds)yielded).seconds;
                c.resumeFrame = 0;
            }
            else if (yielded is Coroutine && !((Coroutine)yielded).done)
            {
                c.waitingFor = (Coroutine)yielded;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.waitingFor == null && c.endOfFrame == endOfFrame && c.steppedFrame != Time.frameCount
                    && c.resumeFrame <= Time.frameCount && Time.time >= c.resumeTime - 1e-4f)
                {
                    Step(c);
                }
            }
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
        {
            Repeat r = new Repeat();
            r.owner = owner;
            r.method = method;
            r.next = Time.time + time;
            r.rate = rate;
            repeats.Add(r);
        }

        /// <summary>
        /// Invokes go on while their object is inactive, and end when it is destroyed.
        /// </summary>
        static void RunRepeats()
        {
            foreach (Repeat r in repeats.ToArray())
            {
                if (r.owner.destroyed)
                {
                    repeats.Remove(r);
                }
                else if (Time.time >= r.next - 1e-4f)
                {
                    r.next += r.rate;
                    Call(r.owner, r.method, null);
                }
            }
        }

        #endregion

        #region Physics

        /// <summary>
        /// Rigidbodies move by their velocity. Overlapping colliders where one is a trigger get
        /// OnTriggerEnter on the first step and OnTriggerStay after it; two solid ones, one with a
        /// Rigidbody, get OnCollisionEnter. An object doesn't touch its own parents or children.
        /// </summary>
        static void PhysicsStep()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null)
                {
                    go.transform.position += body.velocity * Time.deltaTime;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.enabled)
                    {
                        colliders.Add(c);
                    }
                }
            }

            HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Pairs are tested only by their axis-aligned bounds, not by the collider
                    // shapes Unity tests. A trigger pair here also needs no Rigidbody, while Unity
                    // sends trigger messages only when at least one of the two has one.
                    if (!Touchable(a) || !Touchable(b) || Related(a.transform, b.transform) || Related(b.transform, a.transform)
                        || (!trigger && a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
                        || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
                    touching.Add(pair);
                    bool first = !contacts.Contains(pair);
                    if (trigger)
                    {
                        string message = first ? "OnTriggerEnter" : "OnTriggerStay";
                        Send(a.gameObject, message, b);
                        if (Touchable(a) && Touchable(b))
                        {
                            Send(b.gameObject, message, a);
                        }
                    }
                    else if (first)
                    {
                        // Collisions send a message only on the first overlapping step.
                        // OnCollisionStay, OnCollisionExit and OnTriggerExit are never sent here,
                        // whereas Unity sends all three.
                        Send(a.gameObject, "OnCollisionEnter", new Collision(b));
                        if (Touchable(a) && Touchable(b))
                        {
                            Send(b.gameObject, "OnCollisionEnter", new Collision(a));
                        }
                    }
                }
            }
            contacts = touching;
        }

        static bool Touchable(Collider c) { return c.enabled && !c.destroyed && c.gameObject.activeInHierarchy; }

        static bool Related(Transform child, Transform ancestor)
        {
            for (Transform t = child.parent; t != null; t = t.parent)
            {
                if (t == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// A running routine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        internal bool endOfFrame;
        internal int resumeFrame;
        internal float resumeTime;
        internal int steppedFrame;
        internal Coroutine waitingFor;
    }
}
