/*
 * Declares file selection and copying, each reporting its result or an Exception through callbacks
 * instead of return values.
 */
using System;

namespace CyraVex.Contracts.Core.Services
{
    public interface IHighLevelFileManager
    {
        void SelectFile(Action<string> file, Action<Exception> onError);

        void Copy(string fileA, string fileb, Action onDone, Action<Exception> onError);
    }
}
