// Stand-in for the Unity engine (UnityEngine): objects, components and the transform hierarchy.
// Plain: no rendering, audio, animation or physics simulation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be copied here, and the rotation is ignored; Unity also clones
        /// from a component and applies the rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = GameObject.Copy(source, null, source.name + "(Clone)");
            copy.transform.position = position;
            return copy as T;
        }

        /// <summary>
        /// When due, only a GameObject is removed; a component queued here stays, whereas Unity
        /// removes it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + t));
        }

        public override string ToString() { return name; }

        // A destroyed object compares equal to null, as it does in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object obj) { return obj != null; }
        public override bool Equals(object other) { return other is Object && this == (Object)other; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool activeSelfValue = true;

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, typeof(Transform)) { }

        public GameObject(string name, params System.Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (System.Type type in components)
                if (type != typeof(Transform) && type != typeof(RectTransform))
                    Attach((Component)System.Activator.CreateInstance(type));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value) { activeSelfValue = value; }

        /// <summary>
        /// Awake runs at the next Engine.Step, unlike Unity, which calls it inside AddComponent on
        /// an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
                received |= Engine.Call(component, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        // A copy of the object with its components and children, as Instantiate makes it.
        internal static GameObject Copy(GameObject source, Transform parent, string name)
        {
            GameObject copy = source.transform is RectTransform
                ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            copy.tag = source.tag;
            copy.activeSelfValue = source.activeSelfValue;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component component in source.components)
                if (!(component is Transform))
                    copy.Attach(component.Copy());
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, child.gameObject.name);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        internal Component Copy()
        {
            // A shallow copy, so fields that point at the source's own objects still point at
            // them; Unity remaps them into the clone.
            Component copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Engine.now + time });
        }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
    }

    public class Transform : Component, System.Collections.IEnumerable
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public Transform parent { get { return parentValue; } }

        /// <summary>
        /// Adds the parents' offsets only, ignoring their rotation and scale, which Unity applies;
        /// Translate inherits this.
        /// </summary>
        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        /// <summary>
        /// Keeps the local position, so the world position moves; Unity's SetParent keeps the world
        /// position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent == null) return;
            newParent.children.Add(this);
            if (newParent.gameObject.isPrefab) Engine.MakePrefab(gameObject);
        }

        /// <summary>
        /// Matches direct children by exact name only; Unity also accepts a path with slashes.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public System.Collections.IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void Translate(Vector3 translation) { position = position + translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform { }
}
