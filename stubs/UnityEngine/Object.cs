// Stand-in for the Unity engine (UnityEngine), not Unity itself: scene objects, components and
// transforms, with only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A GameObject is copied with its components and children into the scene as "<name>(Clone)";
        // anything else is copied as it is.
        public static Object Instantiate(Object original)
        {
            var go = original as GameObject;
            // Components are copied shallowly, so a field that points at the original or its
            // children still points there, where Unity's Instantiate redirects such references to
            // the copy's own objects; a copy also keeps its original's started flag.
            return go != null ? go.Copy(null) : original.Clone();
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component
        {
            foreach (var c in components)
                if (c is T) return (T)c;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        // Finds an active object by its name, or by a "parent/child" path.
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            var found = Engine.objects.Find(g => g.name == names[0] && g.activeInHierarchy);
            for (int i = 1; i < names.Length && found != null; i++)
            {
                var child = found.transform.children.Find(t => t.gameObject.name == names[i] && t.gameObject.active);
                found = child == null ? null : child.gameObject;
            }
            return found;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is skipped silently; Unity's SendMessage by
            // default logs an error when no receiver is found.
            foreach (var c in components.ToArray())
                Engine.Call(c, methodName, value);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { active = active };
            foreach (var c in components)
            {
                if (c is Transform) continue;
                var k = (Component)c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(routine); }

        public void StartCoroutine(string methodName, object value = null)
        {
            Engine.StartCoroutine((IEnumerator)Engine.Call(this, methodName, value));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public bool IsChildOf(Transform other) { return this == other || parent != null && parent.IsChildOf(other); }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }
}
