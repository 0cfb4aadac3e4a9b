/*
 * Declares a single operation that injects into an existing Unity GameObject.
 */
using UnityEngine;

namespace CyraVex.Contracts.Core.DI
{
    public interface IGameobjectInjector
    {
        void Inject(GameObject gameObject);
    }
}
