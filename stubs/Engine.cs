// Stand-in for the Unity engine (not the engine, and not its code): the objects, components and
// frames that this project's scripts call, written from those calls. Host is the stand-in's own
// player loop, which a host program (the example, the tests) drives in Unity's place.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool gone => destroyed;

        internal Object Copy() => (Object)MemberwiseClone();

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.gone, bNull = (object)b == null || b.gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            if (clone.activeSelf)
            {
                clone.Wake();
            }
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Destruction here takes effect at once and no OnDestroy message is sent. Unity delays it
        /// to the end of the current frame and calls OnDestroy, so here a destroyed object already
        /// reads as null on the very next line.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                if (gameObject.activeInHierarchy)
                {
                    gameObject.Sleep();
                }
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                gameObject.Kill();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static Object FindObjectOfType(System.Type type)
        {
            foreach (GameObject gameObject in Host.objects)
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (type.IsInstanceOfType(component))
                        {
                            return component;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only a GameObject is taken here, and a component makes the cast throw. Unity accepts a
        /// component too and keeps that component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        internal bool asset;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Host.objects.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && !Host.building && activeInHierarchy)
            {
                Host.Enable(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (Host.building)
            {
                return;
            }
            if (!wasActive && activeInHierarchy)
            {
                Wake();
            }
            if (wasActive && !activeInHierarchy)
            {
                Sleep();
            }
        }

        // Awake (the first time) and OnEnable for this object and its active children.
        internal void Wake()
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Host.Enable(behaviour);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Wake();
                }
            }
        }

        internal void Sleep()
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Host.Call(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Sleep();
                }
            }
        }

        internal void Kill()
        {
            destroyed = true;
            Host.objects.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Kill();
            }
        }

        // Clones the object tree and its components; the clone's behaviours wake as new ones.
        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { activeSelf = activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.rotation = transform.rotation;
            clone.transform.SetParent(parent, false);
            foreach (Component component in components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component copy = (Component)component.Copy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }

        // A message with no receiver needed: every behaviour of the object that has the method.
        internal void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Host.Call(behaviour, methodName);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool gone => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        // World position: the parent's position plus the parent's scale times the local position.
        public Vector3 position
        {
            // Parent rotation plays no part in the world position here, unlike Unity, where a
            // rotated parent turns its children's offsets. A parent at (1,0,0) with scale (2,2,2)
            // puts a local (1,0,0) at (3,0,0), whatever its rotation.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                }
                else
                {
                    Vector3 scale = parent.lossyScale, offset = value - parent.position;
                    localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
                }
            }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
            }
        }

        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Mathf.Min(index, parent.children.Count), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Call(this, methodName));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object current;
        float waitTime;

        // Runs the routine to its next yield.
        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            current = routine.Current is IEnumerator nested ? owner.StartCoroutine(nested) : routine.Current;
            waitTime = current is WaitForSeconds wait ? wait.seconds : 0;
        }

        // Once a frame: a coroutine ends with its object, else goes on once what it waits for is over.
        internal void Step()
        {
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            bool ready = current switch
            {
                WaitForSeconds _ => (waitTime -= Time.deltaTime) <= 0.0001f,
                Coroutine other => other.done,
                CustomYieldInstruction instruction => !instruction.keepWaiting,
                _ => true
            };
            if (ready)
            {
                Advance();
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// The stand-in's player loop: the live objects, the scenes the host program holds by name, the
    /// assets that Resources loads, and one frame at a time.
    /// </summary>
    public static class Host
    {
        public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        public static string scene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static string nextScene;

        // Keeps a prefab as the asset of its Resources path, out of every scene.
        public static void Asset(string path, GameObject prefab)
        {
            Forget(prefab);
            assets[path] = prefab;
        }

        static void Forget(GameObject gameObject)
        {
            gameObject.asset = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Forget(child.gameObject);
            }
        }

        public static void Frame()
        {
            // Each frame advances time by a fixed step, 1/60 s unless targetFrameRate is set (1/30
            // s at 30), where Unity uses measured clock time; a one-second WaitForSeconds
            // therefore always takes about 60 frames at the default.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Live(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            if (nextScene != null)
            {
                LoadScene();
            }
        }

        // The application pause the platform sends to every live behaviour.
        public static void Pause()
        {
            // Only OnApplicationPause(true) is sent, and nothing sends the false that Unity sends
            // when the application resumes.
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Call(behaviour, "OnApplicationPause", true);
            }
        }

        static void LoadScene()
        {
            scene = nextScene;
            nextScene = null;
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null && !gameObject.persistent)
                {
                    Object.Destroy(gameObject);
                }
            }
            building = true;
            try
            {
                scenes.TryGetValue(scene, out System.Action build);
                build?.Invoke();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour && !behaviour.awoken)
                        {
                            Enable(behaviour);
                        }
                    }
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.activeInHierarchy)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is MonoBehaviour behaviour && behaviour.awoken)
                        {
                            behaviours.Add(behaviour);
                        }
                    }
                }
            }
            return behaviours;
        }

        static bool Live(MonoBehaviour behaviour) => behaviour != null && behaviour.gameObject.activeInHierarchy;

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            Call(behaviour, "OnEnable");
        }

        // Calls a behaviour's own method by name, as Unity's messages do, with or without its bool.
        internal static object Call(MonoBehaviour behaviour, string methodName, bool argument = false)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(behaviour, method.GetParameters().Length == 1 ? new object[] { argument } : null);
            }
            catch (TargetInvocationException exception)
            {
                // The behaviour's own exception goes on to the host program with its original
                // stack, so it ends the frame there. Unity would log it and go on with the other
                // behaviours.
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }
    }
}
