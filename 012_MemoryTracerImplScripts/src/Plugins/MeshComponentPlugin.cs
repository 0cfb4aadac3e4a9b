/*
 * Observes the sharedMesh of a GameObject's MeshFilter. HasComponent requires both the filter and
 * its mesh, so GetComponentToObserve can dereference them directly.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts.Plugins
{
    public class MeshComponentPlugin : IComponentPlugin
    {
        private readonly IIdCreator idCreator;
        public MeshComponentPlugin(IIdCreator idCreator)
        {
            this.idCreator = idCreator;
        }

        /// <summary>
        /// Observes the filter's mesh asset, which can outlive the object.
        /// </summary>
        public IComponent GetComponentToObserve(GameObject gameObj)
        {
            // This needs HasComponent to have passed, because without a MeshFilter this line
            // throws.
            var mesh = gameObj.GetComponent<MeshFilter>().sharedMesh;
            return new LeakComponent(idCreator.Id(mesh), gameObj.name, mesh);
        }

        public bool HasComponent(GameObject gameObj)
        {
            var filter = gameObj.GetComponent<MeshFilter>();
            return filter != null && filter.sharedMesh != null;
        }
    }
}
