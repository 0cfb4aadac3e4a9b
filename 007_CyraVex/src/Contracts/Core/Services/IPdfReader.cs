/*
 * Declares reading a PDF file path into a Unity Texture, with failures passed to an Exception
 * callback.
 */
using System;
using UnityEngine;

namespace CyraVex.Contracts.Core.Services
{
    public interface IPdfReader
    {
        void Read(string pdfFile, Action<Texture> onDone, Action<Exception> onError);
    }
}
