/*
 * Holds mutable string settings used by IFtpClient: an address, credentials, and two directory
 * paths.
 */
namespace CyraVex.Assets.Scripts.Core.Services
{
    public interface IFTPConnectionData
    {
        string Url { get; set; }
        string DataDir { get; set; }
        string Name { get; set; }
        string PassWord { get; set; }
        string StartDir { get; set; }
    }
}
