using CyraVex.Assets.Scripts.Core.Services;
using CyraVex.Contracts.Core.DI;
using CyraVex.Contracts.Core.Services;
using CyraVex.Core.Models.Video.Texture2D.DI;
using CyraVex.Core.Models.Video.VideoPlayer.DI;
using CyraVex.Core.Services.FTP.Fluent;
using CyraVex.Core.Services.Importer3D.NotImpl;
using CyraVex.Core.Services.Loader.Pdf.NoLoader;
using CyraVex.Core.Services.ProjectImportExport.Aes.DI;
using CyraVex.Core.Services.VR.NoVR.DI;
using UnityEngine;

namespace CyraVex.Core.Services.Standalone
{
    /// <summary>
    /// The start of the desktop edition: put it on a GameObject of the first scene. Its Awake loads
    /// every registry of the edition and registers the services bound to its own GameObject.
    /// </summary>
    public class StandaloneStart : MonoBehaviour
    {
        public IContainer Container { get; private set; }

        private void Awake()
        {
            var container = new Container();
            container.For<ICoroutineStarter>().Use(gameObject.AddComponent<CoroutineStarter>());
            container.For<IThreadDispatcher>().Use(gameObject.AddComponent<ThreadDispatcher>());
            container.Load(new Registry[]
            {
                new StandaloneRegistry(), new NoVrRegistry(), new VideoPlayerRegistry(), new Texture2DRegistry(), new TriLibRegistry(),
                new NotImplRegistry(), new NoLoaderRegistry(), new FluentRegistry(), new AesRegistry(), new StandaloneStartRegistry()
            });
            Container = container;
        }
    }
}
