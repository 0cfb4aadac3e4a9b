/*
 * Sends the logger's formatted messages to the Unity console. DebugFormat and LogFormat both write
 * at the plain log level, while warnings and errors use their own levels.
 */
using CyraVex.Contracts.Core.Services;
using UnityEngine;

namespace CyraVex.Core.Services.Standalone
{
    public class DebugLogger : ILoggerExt
    {
        public void DebugFormat(string formatString, params object[] args) => Debug.LogFormat(formatString, args);

        public void WarnFormat(string formatString, params object[] args) => Debug.LogWarningFormat(formatString, args);

        public void LogFormat(string formatString, params object[] args) => Debug.LogFormat(formatString, args);

        public void ErrorFormat(string formatString, params object[] args) => Debug.LogErrorFormat(formatString, args);
    }
}
