/*
 * Each frame scans the scene, then checks destroyed objects' assets, so sceneContoller must be
 * assigned beforehand.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts
{
    public class SceneInjector : MonoBehaviour
    {
        public ISceneContoller sceneContoller { get; set; }

        void Update()
        {
            sceneContoller.TryInject();
            sceneContoller.CheckMemory();
        }


    }
}
