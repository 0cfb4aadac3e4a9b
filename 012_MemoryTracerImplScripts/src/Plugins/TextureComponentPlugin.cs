/*
 * Observes the main texture of a Renderer's shared material. On the same object the material
 * plugin also matches, so both assets are tracked.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts.Plugins
{
    public class TextureComponentPlugin : IComponentPlugin
    {
        private readonly IIdCreator idCreator;
        public TextureComponentPlugin(IIdCreator idCreator)
        {
            this.idCreator = idCreator;
        }

        public IComponent GetComponentToObserve(GameObject gameObject)
        {
            var texture = gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture;
            return new LeakComponent(idCreator.Id(texture), gameObject.name, texture);
        }

        public bool HasComponent(GameObject gameObj)
        {
            var renderer = gameObj.GetComponent<Renderer>();
            // Each link of the chain is tested, and && stops at the first missing one, so the
            // chain in GetComponentToObserve meets no null.
            if (renderer != null && renderer.sharedMaterial != null && renderer.sharedMaterial.mainTexture != null)
                return true;
            return false;
        }

    }
}
