/*
 * Scans the scene, records destroyed object keys, and lists surviving assets in PossibleLeaks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MemoryTracer.Impl.Scripts
{
	public interface ISceneContoller
    {
        List<IComponent> PossibleLeaks{get;}
        void GameObjectDestroyed(string gameObj);
        void TryInject();
        void CheckMemory();
    }
}
