/*
 * Takes an IEnumerator through two entry points, StartCoroutine and StartIterative.
 */
using System.Collections;

namespace CyraVex.Contracts.Core.Services
{
    public interface ICoroutineStarter
    {
        void StartCoroutine(IEnumerator coroutine);
        void StartIterative(IEnumerator coroutine);
    }
}
