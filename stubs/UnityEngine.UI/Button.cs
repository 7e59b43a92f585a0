// Stand-in for Unity UI's Button: only a component that can be enabled and disabled.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }
}
