// A stand-in for the Unity engine, not the engine: the objects, components and frame loop that the
// game's scripts call, and what a host needs to build a scene and step it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => Engine.dying[obj] = t;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        // Copies the object with its children and components; fields that point into the copied hierarchy point at the copies.
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            // The copy keeps the original's name, unlike Unity, which appends "(Clone)".
            var copy = original.Copy(null, copies);
            foreach (var c in copies.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), copies));
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out var copy)) return copy;
            if (value is not Object[] array) return value;
            array = (Object[])array.Clone();
            for (int i = 0; i < array.Length; i++) array[i] = (Object)Remap(array[i], copies);
            return array;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new();

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform)AddComponent(types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (var type in types.Where(t => t != transform.GetType())) AddComponent(type);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: OnEnable and OnDisable are never called, unlike Unity, which
        /// calls them when an object is activated or deactivated.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the method of that name, private or not, on every behaviour of the object.
        public void SendMessage(string methodName, object value)
        {
            // A behaviour without the method is passed over silently, unlike Unity, whose default
            // SendMessage logs an error when nothing receives the message.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var g = (GameObject)MemberwiseClone();
            copies[this] = g;
            Engine.objects.Add(g);
            g.components = components.Select(c => (Component)(copies[c] = c.Copy(g))).ToList();
            g.transform = (Transform)copies[transform];
            g.transform.children = new();
            g.transform.parent = parent;
            parent?.children.Add(g.transform);
            foreach (var child in transform.children) child.gameObject.Copy(g.transform, copies);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy(GameObject g)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = g;
            if (c is MonoBehaviour b) b.awoken = b.started = false;
            return c;
        }
    }

    // Positions compose with the parent's by translation only; rotation and scale are the object's own.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; internal set; }
        internal List<Transform> children = new();

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Transform GetChild(int index) => children[index];
        public void SetAsLastSibling() => SetSiblingIndex(parent.children.Count - 1);

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }

        public void SetParent(Transform p)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal object Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        public void StartCoroutine(string methodName, object value = null) =>
            Engine.Run(this, methodName, (IEnumerator)(value is null ? Call(methodName) : Call(methodName, value)));

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    // The engine's frame loop, which the host steps.
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator it; public float wait; }

        internal static List<GameObject> objects = new();
        internal static List<Routine> routines = new();
        internal static Dictionary<Object, float> dying = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        // One frame of that many seconds: Awake, Start, triggers, Update, coroutines, then what was destroyed or loaded.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Input.Frame();
            Wake();
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            Physics();
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.started))
                if (b.gameObject.activeInHierarchy && !b.destroyed) b.Call("Update");
            foreach (var r in routines.ToList())
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || (r.wait -= Time.deltaTime) <= 0 && !Resume(r))
                    routines.Remove(r);
            foreach (var (obj, t) in dying.ToList())
                if (t > 0) dying[obj] = t - Time.deltaTime;
                else
                {
                    dying.Remove(obj);
                    Kill(obj);
                }
            if (SceneManager.next != null) Load();
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator it)
        {
            var r = new Routine { owner = owner, name = name, it = it };
            if (Resume(r)) routines.Add(r);
        }

        static bool Resume(Routine r)
        {
            if (!r.it.MoveNext()) return false;
            r.wait = r.it.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        static void Wake()
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
            }
        }

        // Rigidbodies move by their velocity; circles that begin, go on or stop overlapping get the trigger messages.
        static void Physics()
        {
            // Bodies move by velocity once per stepped frame, with no gravity, mass or drag.
            // Unity's Rigidbody2D falls under gravity by default and moves in fixed time steps.
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Vector2 d = colliders[i].transform.position - colliders[j].transform.position;
                    float reach = colliders[i].radius + colliders[j].radius;
                    // Any two overlapping circles count here. Unity sends trigger messages only
                    // when a collider is a trigger and at least one of the pair has a Rigidbody2D.
                    if (d.x * d.x + d.y * d.y < reach * reach) now.Add((colliders[i], colliders[j]));
                }
            foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Except(now)) Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a.gameObject.activeInHierarchy && !pair.a.destroyed) pair.a.gameObject.SendMessage(message, pair.b);
            if (pair.b.gameObject.activeInHierarchy && !pair.b.destroyed) pair.b.gameObject.SendMessage(message, pair.a);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is not GameObject g) return;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var k in g.components) k.destroyed = true;
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
        }

        static void Load()
        {
            foreach (var g in objects.ToList()) Kill(g);
            routines.Clear();
            dying.Clear();
            touching.Clear();
            SceneManager.active.name = SceneManager.next;
            SceneManager.next = null;
            SceneManager.build(SceneManager.active.name);
            Wake();
        }
    }
}
