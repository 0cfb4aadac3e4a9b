/*
 * Holds one observed asset, fixed at construction. Plugins pass the asset's id as Name, its
 * GameObject's name as ParentId, and the asset itself as Object.
 */
using UnityEngine;

namespace MemoryTracer.Impl.Scripts
{
    public class LeakComponent : IComponent
    {
        public LeakComponent(string name, string parentId, Object gobject)
        {
            Name = name;
            ParentId = parentId;
            Object = gobject;
        }

        public string Name { get; private set; }

        public string ParentId { get; private set; }

        public Object Object { get; private set; }
    }

}
