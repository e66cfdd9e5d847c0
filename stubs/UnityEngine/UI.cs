// Stand-in for Unity's UI: the components hold their state; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }
}
