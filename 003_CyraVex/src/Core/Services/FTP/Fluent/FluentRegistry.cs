/*
 * Binds the three layers for dependency injection: FluentFTP's client under the engine, and the
 * engine under the app-level FTP client.
 */
using CyraVex.Assets.Scripts.Core.Services.FTP;
using CyraVex.Assets.Scripts.Core.Services.FTP.Fluent;
using CyraVex.Contracts.Core.DI;
using FluentFTP;

namespace CyraVex.Core.Services.FTP.Fluent
{
	public class FluentRegistry : Registry
	{
		public FluentRegistry()
		{
			For<global::FluentFTP.IFtpClient>().Use<global::FluentFTP.FtpClient>();
			For<IFluentThreadSaveEngine>().Use<FluentThreadSaveEngine>();
			For<CyraVex.Assets.Scripts.Core.Services.FTP.IFtpClient>().Use<FtpClientFluent>();
		}
	}
}
