// Stand-in for 2D Toolkit's tk2dUIItem: a touch button that, on release, sends its message to the target object.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnReleaseMethodName;

    /// <summary>
    /// Releases the button as a touch does: sends SendMessageOnReleaseMethodName to sendMessageTarget's scripts.
    /// </summary>
    public void Release()
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnReleaseMethodName))
        {
            sendMessageTarget.SendMessage(SendMessageOnReleaseMethodName);
        }
    }
}
