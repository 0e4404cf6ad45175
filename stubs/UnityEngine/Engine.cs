// Stand-in for the Unity engine's core: objects, components, the hierarchy, the frame loop,
// coroutines and time. It draws nothing; a host builds the scene and calls Engine.RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// Destruction takes effect at once here: OnDisable runs and the object compares equal to
        /// null right away. Unity defers Destroy until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject gameObject)
                gameObject.DestroyTree();
            else if (obj is Component component)
                component.gameObject.RemoveComponent(component);
            else
                obj.destroyed = true;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            // The copy keeps the original's name, while Unity appends "(Clone)" to an instantiated
            // object's name.
            GameObject copy = source.CloneTree(map);
            foreach (var pair in map)
                if (pair.Value is Component component && !(component is Transform))
                    Engine.RemapFields(component, map);
            copy.transform.SetParent(parent, false);
            return (T)map[original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component component in Engine.components)
                if (component is T found && component.gameObject.activeInHierarchy)
                    return found;
            return null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool wasActive;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.roots.Add(this);
            wasActive = true;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Refresh();
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Engine.FillSerializedCollections(component);
            Add(component);
            if (wasActive)
                Engine.Activate(component);
            return component;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (!(component is Transform))
                Engine.components.Add(component);
        }

        internal void RemoveComponent(Component component)
        {
            if (wasActive)
                Engine.Deactivate(component);
            component.destroyed = true;
            components.Remove(component);
            Engine.components.Remove(component);
        }

        // Walks this object and its children after an activation change and sends Awake,
        // OnEnable and OnDisable to those whose activeInHierarchy changed.
        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now != wasActive)
            {
                wasActive = now;
                foreach (Component component in components.ToArray())
                {
                    if (now)
                        Engine.Activate(component);
                    else
                        Engine.Deactivate(component);
                }
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Refresh();
        }

        internal void DestroyTree()
        {
            if (destroyed)
                return;
            if (active)
            {
                active = false;
                Refresh();
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyTree();
            transform.SetParent(null, false);
            Engine.roots.Remove(this);
            foreach (Component component in components)
            {
                component.destroyed = true;
                Engine.components.Remove(component);
            }
            destroyed = true;
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.wasActive = false;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                Engine.CopyFields(component, clone);
                copy.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.SetParentSilently(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (owner != null && owner.wasActive && this is MonoBehaviour)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in Engine.coroutines)
                if (coroutine.owner == this)
                    coroutine.done = true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Children are walked by index, as Unity does, so removing one inside a foreach skips the
        // next instead of throwing.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < childCount; i++)
                yield return GetChild(i);
        }

        // Positions add up along the parents; parents' rotation and scale are not applied.
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            SetParentSilently(newParent);
            if (worldPositionStays)
                position = world;
            gameObject.Refresh();
        }

        internal void SetParentSilently(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else if (!gameObject.destroyed)
                Engine.roots.Add(gameObject);
        }
    }

    public static class Time
    {
        internal static double clock;

        public static float timeScale = 1f;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float time;
        public static float realtimeSinceStartup;
        public static float timeSinceLevelLoad;
        public static int frameCount;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        internal bool atEndOfFrame;
        double resumeAt = double.MinValue;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready { get { return !done && Engine.scaledClock >= resumeAt; } }

        internal void Step()
        {
            if (done)
                return;
            atEndOfFrame = false;
            resumeAt = double.MinValue;
            // Like Unity, an exception ends only this coroutine and is logged.
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                return;
            }
            // Any other yielded value, including a Coroutine or a nested IEnumerator, just resumes
            // on the next frame. Unity instead waits for a yielded coroutine to finish.
            if (routine.Current is WaitForSeconds wait)
                resumeAt = Engine.scaledClock + wait.seconds;
            else if (routine.Current is WaitForEndOfFrame)
                atEndOfFrame = true;
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events;
    }

    // Plays clips that the host adds, prints each Play, and fires the clips' events on the
    // components of its own GameObject, as SendMessage does.
    public class Animator : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        AnimationClip current;
        float clipTime;
        bool fresh;

        public void AddClip(string name, float length, params AnimationEvent[] events)
        {
            clips.Add(new AnimationClip { name = name, length = length, events = events });
        }

        public void Play(string stateName)
        {
            Play(stateName, 0, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Console.WriteLine("anim " + stateName);
            // An unknown state name clears the current clip without any message. Unity logs a
            // warning and keeps its current state.
            current = clips.FirstOrDefault(c => c.name == stateName);
            clipTime = current == null ? 0f : current.length * normalizedTime;
            fresh = true;
        }

        internal void Advance()
        {
            if (current == null)
                return;
            AnimationClip clip = current;
            float from = clipTime;
            float to = clipTime + Time.deltaTime;
            bool first = fresh;
            if (to == from && !first)
                return;
            fresh = false;
            // Clip time keeps growing past the clip's length and never wraps, so each event fires
            // at most once per Play, unlike a looping clip in Unity.
            clipTime = to;
            foreach (AnimationEvent animationEvent in clip.events)
            {
                bool passed = (first ? animationEvent.time >= from : animationEvent.time > from) && animationEvent.time <= to;
                if (passed)
                {
                    Engine.SendMessage(gameObject, animationEvent);
                    if (current != clip || clipTime != to)
                        return;
                }
            }
        }
    }

    // The frame loop. A host builds the scene with GameObjects and AddComponent, activates it, and
    // calls RunFrame once per frame.
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double scaledClock;
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public const float FrameTime = 1f / 60f;

        public static void RunFrame()
        {
            Time.frameCount++;
            // Every frame lasts exactly 1/60 s of unscaled time, so deltaTime is timeScale/60
            // (about 0.0083 s at timeScale 0.5). realtimeSinceStartup follows this simulated clock
            // rather than measured wall time as in Unity.
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = Time.timeScale * FrameTime;
            Time.clock += FrameTime;
            scaledClock += Time.deltaTime;
            Time.realtimeSinceStartup = (float)Time.clock;
            Time.time = (float)scaledClock;
            Time.timeSinceLevelLoad += Time.deltaTime;

            Component[] frame = components.ToArray();
            foreach (Component component in frame)
            {
                if (component is MonoBehaviour behaviour && !behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (Component component in frame)
                if (component is MonoBehaviour behaviour && behaviour.started && Runs(behaviour))
                    Send(behaviour, "Update");
            foreach (Component component in frame)
                if (component is MonoBehaviour behaviour && behaviour.started && Runs(behaviour))
                    Send(behaviour, "LateUpdate");
            // Animators advance after LateUpdate here, while Unity evaluates animation between
            // Update and LateUpdate, so animation events fire later in the frame than in Unity.
            foreach (Component component in frame)
                if (component is Animator animator && Runs(animator))
                    animator.Advance();
            // Coroutines resume after LateUpdate and the animators. In Unity, those waiting on
            // null or WaitForSeconds resume after Update and before LateUpdate.
            RunCoroutines(false);
            RunCoroutines(true);
        }

        // Destroys every object, so that a host can build a fresh scene; time starts again.
        public static void UnloadScene()
        {
            foreach (GameObject root in roots.ToArray())
                Object.Destroy(root);
            roots.Clear();
            components.Clear();
            coroutines.Clear();
            Time.timeScale = 1f;
            Time.timeSinceLevelLoad = 0f;
        }

        static bool Runs(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutine.atEndOfFrame == endOfFrame && coroutine.Ready)
                    coroutine.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Activate(Component component)
        {
            if (component is AudioSource source && source.playOnAwake && source.enabled)
                source.Play();
            if (!(component is MonoBehaviour behaviour))
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                Send(behaviour, "OnEnable");
        }

        internal static void Deactivate(Component component)
        {
            if (component is AudioSource source)
                source.Stop();
            if (!(component is MonoBehaviour behaviour))
                return;
            foreach (Coroutine coroutine in coroutines)
                if (coroutine.owner == behaviour)
                    coroutine.done = true;
            if (behaviour.enabled && behaviour.awoken)
                Send(behaviour, "OnDisable");
        }

        // Calls a message method as Unity does: found on the class or its bases, private ones
        // included, once per component. Like Unity, an exception is logged and the frame goes on.
        internal static void Send(Behaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = Find(behaviour.GetType(), message, arguments.Length);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
            }
        }

        static MethodInfo Find(Type type, string message, int parameters)
        {
            if (methods.TryGetValue((type, message + parameters), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == parameters);
                if (found != null)
                    break;
            }
            methods[(type, message + parameters)] = found;
            return found;
        }

        internal static void SendMessage(GameObject target, AnimationEvent animationEvent)
        {
            bool received = false;
            foreach (Component component in target.components.ToArray())
            {
                if (!(component is MonoBehaviour behaviour))
                    continue;
                MethodInfo method = Find(behaviour.GetType(), animationEvent.functionName, 1);
                if (method != null)
                {
                    Type parameter = method.GetParameters()[0].ParameterType;
                    // Only stringParameter or intParameter is ever passed. Unity can also pass
                    // floatParameter, objectReferenceParameter or the AnimationEvent itself,
                    // chosen by the receiver's parameter type.
                    object argument = parameter == typeof(string) ? animationEvent.stringParameter : (object)animationEvent.intParameter;
                    Send(behaviour, animationEvent.functionName, argument);
                    received = true;
                }
                else if (Find(behaviour.GetType(), animationEvent.functionName, 0) != null)
                {
                    Send(behaviour, animationEvent.functionName);
                    received = true;
                }
            }
            if (!received)
                Debug.LogError("AnimationEvent '" + animationEvent.functionName + "' has no receiver");
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        // Unity's serializer gives a scene object's serialized lists and arrays an empty value.
        internal static void FillSerializedCollections(Component component)
        {
            foreach (FieldInfo field in Fields(component.GetType()))
            {
                if (!field.IsPublic || field.GetValue(component) != null)
                    continue;
                if (field.FieldType.IsArray)
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            }
        }

        // Like Unity's serializer, a copy gets its own lists, arrays and serializable objects.
        internal static void CopyFields(Component from, Component to)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
            {
                if (field.DeclaringType == typeof(MonoBehaviour))
                    continue;
                object value = field.GetValue(from);
                if (value is Array array)
                    value = array.Clone();
                else if (value is IList list && value.GetType().IsGenericType)
                    value = Activator.CreateInstance(value.GetType(), list);
                else if (value != null && !(value is Object) && value.GetType().Assembly == typeof(Engine).Assembly && value.GetType().IsSerializable)
                    value = memberwiseClone.Invoke(value, null);
                field.SetValue(to, value);
            }
        }

        // Points the references of a copied component at the copied objects.
        internal static void RemapFields(Component component, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(component.GetType()))
            {
                object value = field.GetValue(component);
                if (value is Object reference && map.TryGetValue(reference, out Object copy))
                    field.SetValue(component, copy);
                else if (value is IList list)
                    for (int i = 0; i < list.Count; i++)
                        if (list[i] is Object item && map.TryGetValue(item, out Object itemCopy))
                            list[i] = itemCopy;
            }
        }
    }
}
