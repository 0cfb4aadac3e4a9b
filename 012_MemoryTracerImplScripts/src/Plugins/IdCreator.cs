/*
 * Formats ids as type:name:instanceId, so a Texture2D named Wood with id 42 gives
 * Texture2D:Wood:42.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts.Plugins
{
    public class IdCreator : IIdCreator
    {
        public string Id(UnityEngine.Object obj)
        {
            return string.Format("{2}:{0}:{1}", obj.name, obj.GetInstanceID(),obj.GetType().Name);
        }
    }
}
