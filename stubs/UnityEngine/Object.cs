// Engine stand-in: not Unity. A plain replacement for the UnityEngine object model (objects, game
// objects, components, transforms, behaviours), with only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int _lastId;
        private readonly int _id = Interlocked.Increment(ref _lastId);

        internal bool Destroyed { get; set; }

        public virtual string name { get; set; }

        public int GetInstanceID() => _id;

        /// <summary>
        /// Takes effect at the end of the frame, as in Unity.
        /// </summary>
        public static void Destroy(Object obj) => StandInPlayer.Destroy(obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            StandInPlayer.GameObjects.SelectMany(g => g.Components.Prepend<Object>(g)).OfType<T>().ToArray();

        /// <summary>
        /// As in Unity, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b) =>
            (object)a == null ? IsNull(b) : (object)b == null ? IsNull(a) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !IsNull(obj);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => _id;

        public override string ToString() => $"{name} ({GetType().FullName})";

        private static bool IsNull(Object obj) => (object)obj == null || obj.Destroyed;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
    }

    public sealed class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the first step at once; each yield resumes in the next frame, after every Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            StandInPlayer.Step(this, routine);
            return new Coroutine();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            StandInPlayer.GameObjects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        /// <summary>
        /// Fills the serialized fields, then sends Awake before returning.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            Components.Add(component);
            StandInPlayer.Added(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            Components.OfType<T>().Concat(transform.Children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// Matches whole names only. Unity's GameObject.Find also treats a name containing '/' as a
        /// hierarchy path and skips inactive objects.
        /// </summary>
        public static GameObject Find(string name) => StandInPlayer.GameObjects.FirstOrDefault(g => g.name == name);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// worldPositionStays is ignored because this stub keeps no positions. In Unity, the flag
        /// decides whether the world position is preserved when the parent changes.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent?.Children.Remove(this);
            this.parent = parent;
            parent?.Children.Add(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
