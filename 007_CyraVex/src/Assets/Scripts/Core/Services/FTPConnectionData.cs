/*
 * Holds the settings of one FTP connection as plain settable properties, with no checks.
 */
namespace CyraVex.Assets.Scripts.Core.Services
{
    public class FTPConnectionData : IFTPConnectionData
    {
        public string Url { get; set; }
        public string DataDir { get; set; }
        public string Name { get; set; }
        public string PassWord { get; set; }
        public string StartDir { get; set; }
    }
}
