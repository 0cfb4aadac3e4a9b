/*
 * Declares creating a view GameObject from a prefab, either on its own or added to a canvas, and
 * returning it.
 */
using UnityEngine;

namespace CyraVex.Contracts.Core.Services
{
    public interface IUiPrefabInitializer
    {
        GameObject CreateViewAndAddToCanvas(GameObject prefab);

        GameObject CreateView(GameObject plan);
    }
}
