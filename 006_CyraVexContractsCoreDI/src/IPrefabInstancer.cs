/*
 * Extends GameObject injection with creating an injected object from a prefab.
 */
using UnityEngine;

namespace CyraVex.Contracts.Core.DI
{
    public interface IPrefabInstancer : IGameobjectInjector
    {
        GameObject CreateAndInject(GameObject prefabGo);
    }
}
