// Stand-in for the Unity engine: objects, components, transforms and behaviours, written from what
// the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        static bool IsNull(Object o) => (object)o == null || o.Dead;

        // A destroyed object compares equal to null, as the scripts expect.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// This stub accepts only GameObjects, so passing a component throws InvalidCastException.
        /// Unity's Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        /// <summary>
        /// The rotation argument is ignored in this stub. Unity gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        // A copy of this object and its children with their components and field values.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.local = transform.local;
            copy.transform.yaw = transform.yaw;
            foreach (Component c in components.Skip(1)) copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Dead => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>Position and a turn about the vertical axis, both relative to the parent.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 local;
        internal float yaw;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        float worldYaw => (parentTransform == null ? 0 : parentTransform.worldYaw) + yaw;

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * (float)System.Math.PI / 180, sin = (float)System.Math.Sin(r), cos = (float)System.Math.Cos(r);
            return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
        }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + Turn(local, parentTransform.worldYaw);
            set => local = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.worldYaw);
        }

        // Setting the parent keeps the world position and facing.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 at = position;
                float facing = worldYaw;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                yaw = facing - (value == null ? 0 : value.worldYaw);
                position = at;
            }
        }

        public Vector3 forward => Turn(new Vector3(0, 0, 1), worldYaw);

        /// <summary>
        /// In this stub only the turn about the vertical axis changes. Unity also tilts the forward
        /// axis up or down toward the point.
        /// </summary>
        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.x != 0 || d.z != 0)
                yaw += (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI) - worldYaw;
        }

        /// <summary>
        /// This stub ignores x and z. Unity rotates about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => yaw += y;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// This stub returns nothing. Unity returns a Coroutine that StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
