/*
 * Starts the container as the first scene does and checks the desktop class behind each contract,
 * plus a round trip through the symmetric algorithm it supplies. The second test checks that the
 * OBJ and FBX file types accept a full path or a bare extension, with or without a dot, in any
 * letter case.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CyraVex.Assets.Scripts.Core.Services;
using CyraVex.Assets.Scripts.Core.Services.FTP;
using CyraVex.Assets.Scripts.Core.Services.FTP.Fluent;
using CyraVex.Contracts.Core.Services;
using CyraVex.Contracts.Core.Services.Importer3D;
using CyraVex.Contracts.Core.Services.Importer3D.FileType;
using CyraVex.Contracts.Core.Services.Loader;
using CyraVex.Contracts.Core.Views.Gui;
using CyraVex.Core.Models.Video.Contracts.Loader;
using CyraVex.Core.Models.Video.VideoPlayer.Loader;
using CyraVex.Core.Services.Loader.Pdf.NoLoader;
using CyraVex.Core.Services.Standalone;
using CyraVex.Core.Services.VR.NoVR;
using Xunit;

namespace CyraVex.Tests
{
    public class StartTests : SceneTest
    {
        [Fact]
        public void EveryContractResolvesToItsDesktopClass()
        {
            var container = StartContainer();

            Assert.IsType<VideoPlayerVideoLoader>(container.GetInstance<IVideoLoader>());
            Assert.IsType<TrilibImplementation>(container.GetInstance<IGameObjectImporter>());
            Assert.IsType<FtpClientFluent>(container.GetInstance<IFtpClient>());
            Assert.IsType<NoVrSetter>(container.GetInstance<IVRManager>());
            Assert.IsType<NoLoader>(container.GetInstance<IPDFImageLoader>());
            Assert.IsType<StandaloneDefaultFileManageFolderService>(container.GetInstance<IDefaultFileManageFolderService>());
            Assert.IsType<ControlConstantsServiceStandalone>(container.GetInstance<IControlConstantsService>());
            Assert.IsType<StandalonePdfViewer>(container.GetInstance<IPdfViewer>());
            Assert.IsType<DefaultCanvasScaler>(container.GetInstance<ICanvasScaler>());
            var aes = container.GetInstance<SymmetricAlgorithm>();
            // "project" is 7 bytes in UTF-8. Encrypting and then decrypting with the same
            // instance's key and IV must give the text back.
            var secret = aes.CreateEncryptor().TransformFinalBlock(Encoding.UTF8.GetBytes("project"), 0, 7);
            Assert.Equal("project", Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(secret, 0, secret.Length)));
        }

        [Fact]
        public void FileTypesTakeAPathOrABareExtensionInAnyCase()
        {
            var types = StartContainer().GetInstance<IGameObjectImporter>().SupportedFileTypes;
            // Single also requires exactly one OBJ type in the list.
            var obj = types.OfType<IFileType3DOBJ>().Single();

            Assert.True(obj.IsFileType("/models/chair.obj"));
            Assert.True(obj.IsFileType("obj"));
            Assert.True(obj.IsFileType(".OBJ"));
            Assert.False(obj.IsFileType("chair.fbx"));
            Assert.True(types.OfType<IFileType3DFBX>().Single().IsFileType("Chair.FBX"));
        }
    }
}
