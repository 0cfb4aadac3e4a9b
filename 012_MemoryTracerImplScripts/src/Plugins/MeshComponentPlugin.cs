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
        /// Observes the MeshFilter component itself, so the leak check tracks that component rather
        /// than the mesh asset.
        /// </summary>
        public IComponent GetComponentToObserve(GameObject gameObj)
        {
            var mesh = gameObj.GetComponent<MeshFilter>();
            return new LeakComponent(idCreator.Id(mesh), gameObj.name, mesh);
        }

        public bool HasComponent(GameObject gameObj)
        {
            return gameObj.GetComponent<MeshFilter>() != null;
        }
    }
}
