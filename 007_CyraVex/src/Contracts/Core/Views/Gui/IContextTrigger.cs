using System;
using UnityEngine;

namespace CyraVex.Contracts.Core.Views.Gui
{
    public interface IContextTrigger : IDisposable
    {
        /// <summary>
        /// Mouse was clicked with right-button.
        /// </summary>
        bool RightClicked { get; }

        /// <summary>
        /// Mouse was clicked with left button twice.
        /// </summary>
        bool DoubleClicked { get; }

        /// <summary>
        /// Pointer position tied to the latest click state.
        /// </summary>
        Vector2 Position { get; }
    }
}
