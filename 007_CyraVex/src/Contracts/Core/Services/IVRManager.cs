namespace CyraVex.Contracts.Core.Services
{
    /// <summary>
    /// Define VR manager. 
    /// Stores states of VR provider.
    /// </summary>
    public interface IVRManager
    {
        /// <summary>
        /// VR is initialized and ready.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// VR sdk installed to the running machine. 
        /// Provides opportunity to init VR.
        /// </summary>
        bool IsReady { get; }
    }
}
