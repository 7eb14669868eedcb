// Stand-in for the Unity engine: objects, components and behaviours, without a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;
        internal Object Copy() => (Object)MemberwiseClone();

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.Dead, bn = (object)b == null || b.Dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here; Unity also accepts a component and clones its
            // object.
            GameObject copy = Engine.Clone((GameObject)original, null);
            copy.transform.position = position;
            return Engine.Awake(copy);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Engine.Awake(Engine.Clone((GameObject)original, parent.gameObject));
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Destroying a component queues its whole GameObject here, while Unity removes only
            // that component.
            if (obj != null) Engine.destroyQueue.Add((obj is Component c ? c.gameObject : (GameObject)obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal GameObject parent;
        internal List<GameObject> children = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        /// <summary>
        /// Only the flag changes; unlike Unity, no OnEnable or OnDisable runs.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        // Adds the component and those its RequireComponent attributes name, as the editor does.
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// No Awake runs here, while Unity runs it at once on an active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type t in r.types)
                    if (!components.Any(t.IsInstanceOfType)) AddComponent(t);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (GameObject g = this; g != null; g = g.parent)
                if (g.GetComponent<T>() is T found) return found;
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // Calls every method of that name on the object's behaviours, whatever its access level.
        public void SendMessage(string methodName, object value)
        {
            components.ToList().ForEach(c => Engine.Send(c, methodName, value));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Dead => destroyed || gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// Always world up, whatever the rotation, unlike Unity.
        /// </summary>
        public Vector3 up => Vector3.up;

        public Vector3 position
        {
            // The parent's position is simply added, with none of the parent rotation or scale
            // that Unity applies.
            get => gameObject.parent == null ? localPosition : gameObject.parent.transform.position + localPosition;
            set => localPosition = gameObject.parent == null ? value : value - gameObject.parent.transform.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => gameObject.parent?.transform;
            set
            {
                Vector3 world = position;
                gameObject.parent?.children.Remove(gameObject);
                gameObject.parent = value?.gameObject;
                value?.gameObject.children.Add(gameObject);
                position = world;
            }
        }

        public Transform GetChild(int index) => gameObject.children[index].transform;
        public void Translate(Vector3 translation) { position = position + translation; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

        // The first step runs at once; later steps resume after null or a finished WWW.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }
}
