using CyraVex.Contracts.Core.Services;

namespace CyraVex.Core.Services.VR.NoVR
{
    /// <summary>
    /// No-op implementation of IVRManager for when VR is not needed or available.
    /// </summary>
    public class NoVrSetter : IVRManager
    {
        /// <summary>
        /// Both flags are constant false, so callers never see VR as active or ready.
        /// </summary>
        public bool IsActive => false;
        public bool IsReady => false;
    }
}
