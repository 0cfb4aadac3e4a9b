/*
 * Declares one operation that takes a Unity Canvas to scale.
 */
using UnityEngine;

namespace CyraVex.Contracts.Core.Views.Gui
{
    public interface ICanvasScaler
    {
        void Scale(Canvas canvas);
    }
}
