/*
 * Every frame, turns the unscaled frame time into a whole frames-per-second figure and raises a
 * text event such as "62 FPS" for listeners.
 */
using UnityEngine;
using UnityEngine.Events;

namespace CyraVex.FpsViewer.View
{
    public class FpsViewerBehaviour : MonoBehaviour
    {
        [System.Serializable]
        public class FpsChangedEvent : UnityEvent<string> { }

        public FpsChangedEvent OnFpsChanged;

        private int _avgFrameRate;

        public void Start()
        {
        }

        public void Update()
        {
            float current = 0;
            // The int cast truncates the result, so a 0.016 s frame gives 62.5, which becomes 62.
            current = (int)(1f / Time.unscaledDeltaTime);
            string text = string.Format("{0} FPS", current);
            OnFpsChanged.Invoke(text);
        }
    }
}
