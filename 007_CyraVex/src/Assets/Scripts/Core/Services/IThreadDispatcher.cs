/*
 * Accepts an action for the implementer to run on the main thread.
 */
using System;

namespace CyraVex.Assets.Scripts.Core.Services
{
    public interface IThreadDispatcher
    {
        void InMainThread(Action actionForTheMainThread);
    }
}
