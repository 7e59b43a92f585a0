// Stand-in for Unity UI's Slider: only its value is kept.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
