// A plain stand-in for the Unity engine: objects, components, transforms and assets, with only what the scripts call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && o.Alive;

        internal virtual bool Alive => !destroyed;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        /// <summary>
        /// Casts to GameObject, so passing a component throws InvalidCastException here, where
        /// Unity would destroy just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(original, null, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (var component in copies.Values.OfType<Component>())
            {
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(component) is Object o && copies.TryGetValue(o, out var c))
                    {
                        field.SetValue(component, c);
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            Engine.objects.Add(copy);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components.Skip(1))
            {
                // MemberwiseClone is shallow, so a list or array field is shared between original
                // and copy, whereas Unity's Instantiate gives the copy its own serialized lists
                // and arrays.
                var c = (Component)component.MemberwiseClone();
                c.gameObject = copy;
                copy.components.Add(c);
                copies[component] = c;
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            // In Unity, every new GameObject enters the active scene. Here, one made outside a
            // scene build stays out of Engine.objects, so it gets no Update or physics and serves
            // only as a template to copy.
            if (SceneManager.building)
            {
                Engine.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        internal override bool Alive => gameObject;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent ? parent.rotation * localPosition + parent.position : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 eulerAngles
        {
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 right
        {
            get => rotation * new Vector3(1, 0, 0);
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public Transform GetChild(int index) => children[index];
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName;
        public string menuName;
    }
}
