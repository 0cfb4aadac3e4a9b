// Engine stand-in: not Unity. Plays the engine's part: messages (Awake, Start, Update, OnDestroy),
// coroutines, serialized-field filling and the end-of-frame destroys. Frame() plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandInPlayer
    {
        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        private static List<(MonoBehaviour Owner, IEnumerator Routine)> _coroutines = new List<(MonoBehaviour, IEnumerator)>();
        private static readonly List<Object> PendingDestroys = new List<Object>();
        private static readonly HashSet<Behaviour> Started = new HashSet<Behaviour>();

        /// <summary>
        /// Start for new behaviours, Update for all, coroutines, then the pending destroys.
        /// </summary>
        public static void Frame()
        {
            Time.NextFrame();
            var behaviours = GameObjects.ToArray().SelectMany(g => g.Components.OfType<Behaviour>()).ToArray();
            // Start here goes once to each behaviour found this frame, and Update below goes to
            // each one not destroyed, with no check of whether it is enabled, unlike Unity, which
            // sends both only to enabled behaviours.
            foreach (var behaviour in behaviours.Where(b => Started.Add(b)))
                Send(behaviour, "Start");
            foreach (var behaviour in behaviours.Where(b => !b.Destroyed))
                Send(behaviour, "Update");
            var running = _coroutines;
            _coroutines = new List<(MonoBehaviour, IEnumerator)>();
            foreach (var (owner, routine) in running)
                Step(owner, routine);
            while (PendingDestroys.Count > 0)
            {
                var obj = PendingDestroys[0];
                PendingDestroys.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.Destroyed)
                return;
            try
            {
                if (routine.MoveNext())
                    _coroutines.Add((owner, routine));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj != null)
                PendingDestroys.Add(obj);
        }

        /// <summary>
        /// As Unity's serializer does: null public or [SerializeField] fields of a [Serializable]
        /// class that is not an engine object get a new instance; then Awake is sent.
        /// </summary>
        internal static void Added(Component component)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var fieldType = field.FieldType;
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && field.GetValue(component) == null
                        && fieldType.IsDefined(typeof(SerializableAttribute), false) && !fieldType.IsAbstract
                        && !typeof(Object).IsAssignableFrom(fieldType) && fieldType.GetConstructor(Type.EmptyTypes) != null)
                        field.SetValue(component, Activator.CreateInstance(fieldType));
                }
            }
            // Awake is sent as soon as the component is added, whatever the state of its
            // GameObject, unlike Unity, which holds back Awake for a component on an inactive
            // GameObject until that object is activated.
            Send(component, "Awake");
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.Destroyed)
                return;
            if (obj is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.Children.ToArray())
                    DestroyNow(child.gameObject);
                gameObject.transform.SetParent(null, false);
                foreach (var component in gameObject.Components.ToArray())
                    DestroyNow(component);
                GameObjects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                Send(component, "OnDestroy");
                component.gameObject.Components.Remove(component);
                Started.Remove(component as Behaviour);
            }
            obj.Destroyed = true;
        }

        /// <summary>
        /// Finds the message by name whatever its access; what it throws is logged, as in Unity.
        /// </summary>
        private static void Send(Component target, string message)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null)
                    continue;
                try
                {
                    method.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
    }
}
