// Stand-in for the Unity engine: the object model (Object, GameObject, Component, MonoBehaviour, Transform).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; false as a bool once destroyed.
    /// </summary>
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed && !(obj is Component c && c.gameObject.destroyed);
        }

        /// <summary>
        /// Copies the object, its children and its components into the scene at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children.ToList())
            {
                Vector3 offset = child.position - original.transform.position;
                Instantiate(child.gameObject, position + offset, child.rotation).transform.parent = copy.transform;
            }
            return copy;
        }

        /// <summary>
        /// Removes the GameObject at the end of the frame, or after the given seconds.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Host.removals.Add(((GameObject)obj, Host.frame + (int)Math.Round(t / Time.deltaTime)));
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.scene.SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A new GameObject is part of the scene; Host.Prefab makes one that is not.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.scene.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component of type T or of a subclass of T.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Host.scene.FirstOrDefault(go => go.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.scene.Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Scripts get Start, FixedUpdate, Update, OnCollisionEnter2D and OnTriggerEnter2D from Host.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Turns the held rotation; colliders stay axis-aligned.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            rotation.eulerAngles = rotation.eulerAngles + axis * angle;
        }
    }
}
