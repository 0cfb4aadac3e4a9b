/*
 * Maps four service interfaces to their standalone classes when constructed: folder paths from the
 * operating system, a 0.01 drag threshold, PDFs opened through the shell, and a canvas scaler that
 * does nothing.
 */
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services;
using CyraVex.Contracts.Core.Views.Gui;

namespace CyraVex.Core.Services.Standalone
{
    public class StandaloneRegistry : Registry
    {
        public StandaloneRegistry()
        {
            For<IDefaultFileManageFolderService>().Use<StandaloneDefaultFileManageFolderService>();
            For<IControlConstantsService>().Use<ControlConstantsServiceStandalone>();
            For<IPdfViewer>().Use<StandalonePdfViewer>();
            For<ICanvasScaler>().Use<DefaultCanvasScaler>();
        }
    }
}
