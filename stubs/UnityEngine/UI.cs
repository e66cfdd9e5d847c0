// Stand-in for Unity's UI: the components hold their state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    /// <summary>The host calls the click handler itself, as the button's event would.</summary>
    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public bool IsInteractable() => interactable;
    }
}
