/*
 * Turns a Unity object into a string id that tells assets apart.
 */
namespace MemoryTracer.Impl.Scripts.Plugins
{
	public interface IIdCreator
	{
		string Id(UnityEngine.Object obj);
	}
}
