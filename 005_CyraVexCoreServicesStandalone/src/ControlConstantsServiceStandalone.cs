/*
 * Supplies the control constants service with a fixed drag threshold of 0.01.
 */
using CyraVex.Contracts.Core.Services;

namespace CyraVex.Core.Services.Standalone
{
    public class ControlConstantsServiceStandalone : IControlConstantsService
    {
        public float DragThreshold => 0.01f;
    }
}
