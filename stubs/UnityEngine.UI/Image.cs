// Stand-in for Unity UI's Image: only a component that can be enabled and disabled (no rendering).
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }
}
