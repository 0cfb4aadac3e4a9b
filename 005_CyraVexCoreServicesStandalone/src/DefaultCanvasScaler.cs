/*
 * Implements canvas scaling as a no-op that leaves the passed canvas unchanged.
 */
using CyraVex.Contracts.Core.Views.Gui;
using UnityEngine;

namespace CyraVex.Core.Services.Standalone
{
    public class DefaultCanvasScaler : ICanvasScaler
    {
        public void Scale(Canvas canvas)
        {
        }
    }
}
