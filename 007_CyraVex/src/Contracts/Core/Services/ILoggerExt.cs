/*
 * Declares four logging levels (debug, warn, log and error), each taking a format string plus
 * params arguments to fill it.
 */
namespace CyraVex.Contracts.Core.Services
{
    public interface ILoggerExt
    {
        void DebugFormat(string formatString, params object[] args);
        void WarnFormat(string formatString, params object[] args);
        void LogFormat(string formatString, params object[] args);
        void ErrorFormat(string formatString, params object[] args);
    }
}
