/*
 * Exposes a read-only float, DragThreshold, as a shared control setting.
 */
namespace CyraVex.Contracts.Core.Services
{
    public interface IControlConstantsService
    {
        float DragThreshold { get; }
    }
}
