using System;
using System.Collections.Concurrent;
using CyraVex.Assets.Scripts.Core.Services;
using UnityEngine;

namespace CyraVex.Core.Services.Standalone
{
    /// <summary>
    /// InMainThread may be called from any thread; the actions run in Update, in the order given.
    /// </summary>
    public class ThreadDispatcher : MonoBehaviour, IThreadDispatcher
    {
        private readonly ConcurrentQueue<Action> _actions = new ConcurrentQueue<Action>();

        public void InMainThread(Action actionForTheMainThread) => _actions.Enqueue(actionForTheMainThread);

        private void Update()
        {
            while (_actions.TryDequeue(out var action))
                action();
        }
    }
}
