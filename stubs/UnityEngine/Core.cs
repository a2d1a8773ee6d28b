// Stand-in for the Unity engine's object model: objects, components, the script lifecycle,
// transforms and coroutines. Scripts' messages (Awake, Start, Update...) are found by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this Object overloads neither == nor a bool conversion, so a destroyed object
    /// never compares equal to null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only GameObjects can be copied here, and passing a component throws
        /// InvalidCastException. Unity instead clones the component's whole object and returns the
        /// copy's component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!Engine.building) Engine.Activation(copy, true);
            return copy;
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keep;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.makingAsset;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            if (!isAsset) Engine.objects.Add(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool InScene { get { return !isAsset && !destroyed && !Engine.building; } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (InScene && was != activeInHierarchy) Engine.Activation(this, value);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (InScene && activeInHierarchy) c.Wake();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>This object's components, then those of its active children, depth first.</summary>
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = components.OfType<T>().ToList();
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no script has is skipped silently here, while Unity by default logs an
            // error for a message without a receiver.
            foreach (Component c in components.ToArray()) c.Send(methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity's Find also accepts a path such as
            // Parent/Child.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object carries simply gives an empty array here, whereas Unity throws
            // for a tag that is not defined in the project.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken, live;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal virtual bool isEnabled { get { return true; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Awake once, then OnEnable while the object is active and the component enabled.</summary>
        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake", null);
            }
            if (isEnabled && !live && !destroyed && gameObject.activeInHierarchy)
            {
                live = true;
                Send("OnEnable", null);
            }
        }

        internal virtual void Sleep()
        {
            if (!live) return;
            live = false;
            Send("OnDisable", null);
        }

        internal virtual void Send(string method, object arg) { }
        internal virtual void FixedStep() { }
        internal virtual void FrameStep() { }

        internal virtual Component CloneFor(GameObject go)
        {
            // Fields are copied shallowly, so a copied script shares arrays and lists with the
            // original. Unity's Instantiate gives the copy its own serialized arrays and remaps
            // references within the cloned hierarchy.
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.awoken = c.live = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isOn = true;
        internal override bool isEnabled { get { return isOn; } }

        public bool enabled
        {
            get { return isOn; }
            set
            {
                isOn = value;
                if (!value) Sleep();
                else if (awoken && gameObject.InScene) Wake();
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal float resumeAt;
        internal int steppedInFrame = -1;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;

        internal override void Send(string method, object arg)
        {
            MethodInfo m;
            string key = GetType().FullName + "." + method;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException);
            }
        }

        internal override void Sleep()
        {
            base.Sleep();
            // Disabling a script here stops its coroutines, unlike Unity, where they keep running
            // until the GameObject is deactivated or the script destroyed.
            coroutines.Clear();
        }

        internal override void FixedStep() { Send("FixedUpdate", null); }
        internal override void FrameStep() { Send("Update", null); }

        internal override Component CloneFor(GameObject go)
        {
            MonoBehaviour c = (MonoBehaviour)base.CloneFor(go);
            c.coroutines = new List<Coroutine>();
            c.started = false;
            return c;
        }

        /// <summary>Runs the routine to its first yield now; later steps run each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.routine == routine); }
        public void StopAllCoroutines() { coroutines.Clear(); }

        internal void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.steppedInFrame != Engine.frameCount && Time.time >= c.resumeAt && coroutines.Contains(c)) Step(c);
        }

        void Step(Coroutine c)
        {
            c.steppedInFrame = Engine.frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e);
                more = false;
            }
            if (!more) coroutines.Remove(c);
            else if (c.routine.Current is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.routine.Current).seconds;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The direct child of that name, active or not; null when there is none.</summary>
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            // With worldPositionStays set, only the world position is kept here, while Unity also
            // keeps the world rotation and scale.
            Vector3 p = worldPositionStays ? position : Vector3.zero;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = p;
        }

        Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, p = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
    }

    /// <summary>
    /// A UI rectangle. Its local position is the anchored position plus the anchor's offset from
    /// the middle of the parent rectangle (whose size is its sizeDelta).
    /// </summary>
    public sealed class RectTransform : Transform
    {
        Vector2 min = new Vector2(.5f, .5f), max = new Vector2(.5f, .5f);
        public Vector2 sizeDelta;

        Vector2 AnchorOffset
        {
            get
            {
                RectTransform p = parent as RectTransform;
                if (p == null) return Vector2.zero;
                return new Vector2(((min.x + max.x) / 2 - .5f) * p.sizeDelta.x, ((min.y + max.y) / 2 - .5f) * p.sizeDelta.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorOffset; }
            set { Vector2 p = value + AnchorOffset; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        public Vector2 anchorMin { get { return min; } set { Vector2 a = anchoredPosition; min = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get { return max; } set { Vector2 a = anchoredPosition; max = value; anchoredPosition = a; } }
    }
}
