/*
 * Exposes the key under which an object's observed assets are stored.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts
{
	public interface IScenePlugin
    {
        string GameObjectId { get; }

    }
}
