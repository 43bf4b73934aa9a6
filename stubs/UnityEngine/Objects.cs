// A stand-in for the Unity engine: objects, components and scripts, written from what src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies the object with its children and components. References into the original's
        /// hierarchy, also inside arrays and lists, point at the copies; other references are shared.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var copies = new Dictionary<object, object>();
            var copy = Copy(original, parent, copies);
            foreach (var component in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(component, Remap(field.GetValue(component), copies));
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            // Every copy keeps its original's name, while Unity appends "(Clone)" to the root
            // copy's name.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.forward = original.transform.forward;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, unserialized private ones included, and
                // shares non-Object arrays and other references; Unity's copy carries only
                // serialized fields and gives them new arrays and lists.
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> copies)
        {
            if (value is Object && copies.TryGetValue(value, out var copy))
            {
                return copy;
            }
            var type = value?.GetType();
            if (value is System.Array array && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                var mapped = (System.Array)array.Clone();
                for (int i = 0; i < mapped.Length; i++)
                {
                    mapped.SetValue(Remap(array.GetValue(i), copies), i);
                }
                return mapped;
            }
            if (value is IList list && type.IsGenericType && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
            {
                var mapped = (IList)System.Activator.CreateInstance(type);
                foreach (var item in list)
                {
                    mapped.Add(Remap(item, copies));
                }
                return mapped;
            }
            return value;
        }

        /// <summary>Takes effect at the end of the frame, children included.</summary>
        public static void Destroy(Object obj)
        {
            // Anything but a GameObject is ignored, so destroying a component does nothing here,
            // whereas Unity removes it.
            if (obj is GameObject gameObject && !PlayerLoop.doomed.Contains(gameObject))
            {
                PlayerLoop.doomed.Add(gameObject);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return PlayerLoop.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.Cast<Object>().Prepend(o)).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName)
        {
            PlayerLoop.Send(this, methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            PlayerLoop.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            PlayerLoop.Send(this, methodName, null, options);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return PlayerLoop.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        internal Component Clone()
        {
            var clone = (Component)MemberwiseClone();
            if (clone is MonoBehaviour script)
            {
                script.started = false;
            }
            return clone;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; }
        /// <summary>
        /// Stored on its own, so setting rotation never changes it, while Unity derives forward
        /// from rotation.
        /// </summary>
        public Vector3 forward { get; set; } = new Vector3(0, 0, 1);

        public Vector3 position
        {
            // Adds only the parents' positions, ignoring their rotation and scale, which Unity
            // applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum KeyCode
    {
        Space,
        Escape
    }
}
