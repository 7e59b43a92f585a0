// Stand-in for 2D Toolkit's tk2dTextMesh: a text label; only its text is kept (no rendering).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}
