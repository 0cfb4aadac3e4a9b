using System.Collections;
using System.Collections.Generic;
using CyraVex.Contracts.Core.Services;
using UnityEngine;

namespace CyraVex.Core.Services.Standalone
{
    /// <summary>
    /// StartCoroutine runs a Unity coroutine. StartIterative steps the enumerator once per frame in
    /// Update, the first step in the next frame, so nothing runs inside the call.
    /// </summary>
    public class CoroutineStarter : MonoBehaviour, ICoroutineStarter
    {
        private readonly List<IEnumerator> _iterative = new List<IEnumerator>();

        void ICoroutineStarter.StartCoroutine(IEnumerator coroutine) => StartCoroutine(coroutine);

        public void StartIterative(IEnumerator coroutine) => _iterative.Add(coroutine);

        private void Update()
        {
            foreach (var coroutine in _iterative.ToArray())
            {
                if (!coroutine.MoveNext())
                    _iterative.Remove(coroutine);
            }
        }
    }
}
