/*
 * Exposes a single read-only string, HostPrefix, for implementers to supply.
 */
namespace CyraVex.Assets.Scripts.Core.Services.FileManager
{
    public interface IHostPrefixProvider
    {
        string HostPrefix { get; }
    }
}
