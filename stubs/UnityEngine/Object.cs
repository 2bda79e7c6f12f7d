// Stand-in for the Unity engine: objects, components and behaviours, with only the members that
// the game's scripts and its start call. Written from those callers; it is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None, DontSave, HideAndDontSave }

#pragma warning disable CS0660, CS0661 // Equals stays the reference's own, as lists need.
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public HideFlags hideFlags;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // False when null or destroyed, as the engine's own objects test.
        public static implicit operator bool(Object exists)
        {
            return (object)exists != null && !exists.destroyed;
        }

        // A destroyed object equals null, as the engine's own objects compare.
        public static bool operator ==(Object x, Object y)
        {
            return x ? (object)x == y : !y;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        /// <summary>
        /// Destruction happens at once in this stub, unlike Unity's Destroy, which waits until
        /// after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
                gameObject.transform.parent = null;
                PlayerLoop.objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        // The components of that type on active objects.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform(this);
            PlayerLoop.objects.Add(this);
            foreach (Type type in components)
                AddComponent(type);
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // SetActive sends no OnEnable or OnDisable in this stub, unlike Unity, which calls
            // them on the object's behaviours.
            activeSelf = value;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
                PlayerLoop.Send(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // The object itself first, then its children, depth first.
        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched too in this stub, unlike Unity, which by default
            // finds components only on active objects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Transform : IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public GameObject gameObject { get; }

        internal Transform(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Coroutine coroutine = new PlayerLoop.Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(coroutine);
            PlayerLoop.Step(coroutine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (PlayerLoop.Coroutine coroutine in PlayerLoop.coroutines.Where(c => c.routine == routine).ToArray())
            {
                coroutine.stopped = true;
                PlayerLoop.coroutines.Remove(coroutine);
            }
        }
    }

    public class WaitForSecondsRealtime
    {
        public float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }
    }
}
