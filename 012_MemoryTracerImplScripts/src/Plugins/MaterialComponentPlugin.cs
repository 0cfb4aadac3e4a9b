/*
 * Observes the sharedMaterial of a GameObject's Renderer. The entry is keyed by the shared
 * IdCreator's id and tagged with the object's name.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts.Plugins
{
    public class MaterialComponentPlugin : IComponentPlugin
    {
        private readonly IIdCreator idCreator;

        public MaterialComponentPlugin(IIdCreator idCreator)
        {
            this.idCreator = idCreator;
        }

        public IComponent GetComponentToObserve(GameObject gameObject)
        {
            var renderer=gameObject.GetComponent<Renderer>();
            // Reading sharedMaterial rather than material avoids creating a per-renderer copy,
            // which would then be tracked itself.
            var mat=renderer.sharedMaterial;
            return new LeakComponent(idCreator.Id(mat),renderer.transform.gameObject.name,mat);
        }

        public bool HasComponent(GameObject gameObj)
        {
            var renderer = gameObj.GetComponent<Renderer>();
            if (renderer != null && renderer.sharedMaterial != null)
                return true;
            return false;
        }

    }
}
