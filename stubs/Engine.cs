// Stand-in for the Unity engine's object model and frame loop (UnityEngine.Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform). Engine is the host side, not Unity API: the
// example and the tests build a world, then call Step once a frame.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        // The labels GUILayout drew in the last frame.
        public static readonly List<string> Labels = new List<string>();

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            Labels.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Reset();
            Application.RegisterLogCallback(null);
            AudioRecorderAndroidManager.Reset();
            AudioRecorderAndroid.path = null;
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = Live<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && script.live)
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.live)
                {
                    script.Call("Update");
                }
            }
            // Only a destroyed owner ends its routines here, while Unity also stops them when the
            // owner's object is deactivated.
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.gameObject.destroyed || !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
            Live<Animation>().ForEach(p => p.Advance(deltaTime));
            Live<AudioSource>().ForEach(p => p.Advance(deltaTime));
            Labels.Clear();
            Live<MonoBehaviour>().ForEach(p => p.Call("OnGUI"));
            Input.EndFrame();
        }

        static List<T> Live<T>() where T : Behaviour
        {
            return objects.Where(p => p.activeInHierarchy).SelectMany(p => p.components.OfType<T>()).Where(p => p.enabled).ToList();
        }
    }

    /// <summary>
    /// Object has no == overload here, so a destroyed object does not compare equal to null, unlike
    /// in Unity.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject can be copied here, and the copy gets Awake but not OnEnable, while
        /// Unity also copies components and enables active copies.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name += "(Clone)";
            foreach (MonoBehaviour script in copy.GetComponentsInChildren<MonoBehaviour>())
            {
                script.Call("Awake");
            }
            return copy;
        }

        /// <summary>
        /// The object is removed at once here, while Unity delays destruction until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                go.Remove();
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        // No scene is ever loaded over this one, so everything stays.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Awake and OnEnable run at once here even on an inactive object, while Unity waits until
        /// the object becomes active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            (component as MonoBehaviour)?.Call("OnEnable");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Inactive children are included here, unlike Unity's overload without arguments, which
        /// skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(p => p.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            transform.children.ForEach(p => p.gameObject.SetActiveRecursively(state));
        }

        // Calls the method on every script of this object, as Unity does; an inactive object gets nothing.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= script.Call(methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Only an exact name matches here, while Unity also treats a name containing slashes as a
        /// path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(p => p.name == name && p.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { layer = layer, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components.Where(p => !(p is Transform)))
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.started = false;
                }
                copy.components.Add(clone);
            }
            transform.children.ForEach(p => p.gameObject.Copy(copy.transform));
            return copy;
        }

        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            transform.children.ForEach(p => p.gameObject.Remove());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Animation animation { get { return gameObject.animation; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Finds the method, private or public, by reflection; an exception in it is logged, as Unity does.
        internal bool Call(string method, object value = null)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                return false;
            }
            try
            {
                info.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Write(e.InnerException.GetType().Name + ": " + e.InnerException.Message, e.InnerException.StackTrace, LogType.Exception);
            }
            return true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        internal bool live { get { return enabled && !gameObject.destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine at once up to its first yield; the frames go on with the rest.
        public void StartCoroutine(IEnumerator routine)
        {
            // Yielded values are ignored here, so the routine always resumes on the next step, and
            // a WaitForSeconds would not wait as it does in Unity.
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform mParent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return mParent; }
            // localPosition is kept when the parent changes, so the world position moves, unlike
            // Unity's parent setter, which keeps the world position.
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                mParent?.children.Add(this);
            }
        }

        // Relative to the parent by position alone: no rotation or scale.
        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }
    }
}
