// A stand-in for the Unity engine: objects, components and transforms, with Unity's null semantics.
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool dead => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.dead;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject clone = Clone(source, null);
            // The clone is always made active, whereas Unity's Instantiate keeps the original's
            // active state, so an inactive prefab would give an inactive clone there.
            clone.SetActive(true);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (original is Component component)
            {
                return (T)(Object)clone.components[source.components.IndexOf(component)];
            }
            return (T)(Object)clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            clone.SetActive(source.activeSelf);
            clone.components.Clear();
            foreach (Component component in source.components)
            {
                // Each component is a shallow copy whose fields still point at the original's
                // objects and lists. Unity's Instantiate instead points references inside the
                // copied hierarchy at the copies.
                Component copy = (Component)((Object)component).MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                if (copy is Transform transform)
                {
                    clone.transform = transform;
                    transform.children = new List<Transform>();
                    transform.parentTransform = parent;
                    parent?.children.Add(transform);
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, clone.transform);
            }
            return clone;
        }

        // Takes effect at the end of the frame, or after the delay.
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject is removed when due; a component passed here is dropped without
            // effect, whereas Unity destroys just that component.
            Engine.destroys.Add((obj, Engine.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        // Public List<> fields left null get an empty list, as Unity's serializer does.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            foreach (var field in typeof(T).GetFields())
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>) && field.GetValue(component) == null)
                {
                    field.SetValue(component, System.Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool dead => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.calls.Add(new Engine.Call { target = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        }
    }

    // Children follow their parent: world position = parent position + parent rotation * local position.
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.x != 0 || direction.y != 0 || direction.z != 0)
            {
                rotation = Quaternion.LookRotation(direction);
            }
        }
    }
}
