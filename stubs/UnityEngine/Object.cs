// Stand-in for Unity's object model (not Unity itself): GameObjects with their components and
// hierarchy, enough for the game's scripts to run on Engine's frames.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which can also clone from a component, this stub casts the original to
        /// GameObject, so any other original throws.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Clone(null);
        }

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Clone(null);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Unity defers destruction until after the current frame's update and also accepts
        /// components; this stub detaches and removes a GameObject at once, and any other object
        /// throws on the cast.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.transform.parent = null;
            go.Leave();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator steps;
            public int frame;
            public double resumeAt;
        }

        List<Routine> routines = new List<Routine>();
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { steps = routine };
            routines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.frame = Engine.frameCount;
            r.resumeAt = Engine.time + (wait == null ? 0 : wait.seconds) - 0.0001;
        }

        internal void StepCoroutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < Engine.frameCount && Engine.time >= r.resumeAt)
                {
                    Step(r);
                }
            }
        }

        internal void StopAllCoroutines()
        {
            routines.Clear();
        }

        // Says whether this behaviour has the method, called or refused.
        internal bool Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return false;
            }
            if (m.GetParameters().Length != args.Length)
            {
                Debug.Log("Failed to call function " + method + " of class " + GetType().Name + ": it takes "
                    + m.GetParameters().Length + " parameter(s), " + args.Length + " given");
                return true;
            }
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.routines = new List<Routine>();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene = true;
        bool active = true;

        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        internal bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            active = value;
            if (!value)
            {
                ForEachBehaviour(b => b.StopAllCoroutines());
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && inScene && activeInHierarchy)
            {
                b.awoken = true;
                b.Call("Awake");
            }
            return c;
        }

        public void SendMessage(string methodName)
        {
            Send(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, value);
        }

        void Send(string methodName, params object[] args)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c).Call(methodName, args))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    // The copy is shallow, so its fields still point at the original's objects,
                    // whereas Unity remaps references inside the cloned hierarchy to the new
                    // copies.
                    Component k = c.Copy();
                    k.gameObject = copy;
                    copy.components.Add(k);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }

        internal void Leave()
        {
            inScene = false;
            Engine.objects.Remove(this);
            ForEachBehaviour(b => b.StopAllCoroutines());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Leave();
            }
        }

        void ForEachBehaviour(System.Action<MonoBehaviour> action)
        {
            foreach (Component c in components)
            {
                if (c is MonoBehaviour)
                {
                    action((MonoBehaviour)c);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.ForEachBehaviour(action);
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // World position here is the parent's position plus the local offset, ignoring the
            // parent's rotation and scale, which Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found.children.Find(child => child.gameObject.name == name);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public void Rotate(Vector3 eulers)
        {
            // Rotation is plain per-axis addition of Euler angles modulo 360, not Unity's
            // quaternion rotation in local space.
            eulerAngles = new Vector3((eulerAngles.x + eulers.x) % 360, (eulerAngles.y + eulers.y) % 360, (eulerAngles.z + eulers.z) % 360);
        }
    }
}
