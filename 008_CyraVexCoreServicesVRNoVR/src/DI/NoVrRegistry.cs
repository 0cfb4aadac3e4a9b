/*
 * Maps IVRManager to NoVrSetter, whose IsActive and IsReady both always return false.
 */
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services;

namespace CyraVex.Core.Services.VR.NoVR.DI
{
    public class NoVrRegistry : Registry
    {
        public NoVrRegistry()
        {
            this.For<IVRManager>().Use<NoVrSetter>();
        }
    }
}
