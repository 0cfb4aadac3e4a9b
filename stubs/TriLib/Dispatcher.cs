// TriLib replacement: not the TriLib library. Runs actions queued from any thread on the main thread,
// in its Update.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace TriLib
{
    public class Dispatcher : MonoBehaviour
    {
        private static readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();
        private static Dispatcher _instance;

        /// <summary>
        /// Call on the main thread: makes the dispatcher's object when there is none.
        /// </summary>
        public static void CheckInstance()
        {
            if (_instance == null)
                _instance = new GameObject("Dispatcher").AddComponent<Dispatcher>();
        }

        public static void InvokeAsync(Action action) => Queue.Enqueue(action);

        private void Update()
        {
            while (Queue.TryDequeue(out var action))
                action();
        }
    }
}
