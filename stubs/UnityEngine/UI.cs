// Engine stand-in: not Unity. The UI text component keeps what it is given; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public Font font { get; set; }

        public string text { get; set; }
    }
}
