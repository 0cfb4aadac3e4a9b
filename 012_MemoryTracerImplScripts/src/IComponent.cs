/*
 * One observed asset: its id string, its owner's name, and the asset.
 */
namespace MemoryTracer.Impl.Scripts
{
	public interface IComponent
    {
        string Name { get; }
        string ParentId { get; }
        UnityEngine.Object Object { get; }

    }
}
