/*
 * HasComponent checks a GameObject before GetComponentToObserve wraps that asset kind.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts
{
	public interface IComponentPlugin
    { 
        bool HasComponent(GameObject gameObj);
        IComponent GetComponentToObserve(GameObject gameObject);
    }
}
